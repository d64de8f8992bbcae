using System;

namespace ZenneNor.Outlook
{

    /// <summary>
    /// Delegate for the <see cref="ZenneNor.Outlook.ExplorerWrapper.Closed"/> event.
    /// </summary>
    /// <param name="id">The window id.</param>
    public delegate void ExplorerWrapperClosedEventHandler(Guid id);

    /// <summary>
    /// Delegate for the <see cref="ZenneNor.Outlook.InspectorWrapper.Closed"/> event.
    /// </summary>
    /// <param name="id">The window id.</param>
    public delegate void InspectorWrapperClosedEventHandler(Guid id);

}
