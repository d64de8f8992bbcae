// Stand-in for the Office core type library (Microsoft.Office.Core): command bars, the COM
// add-ins list, language settings and the ribbon interfaces with the members the add-in calls.
// Enum values are the real ones. Model.cs implements the interfaces in memory.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public interface CommandBars : IEnumerable
    {
        CommandBar ActiveMenuBar { get; }
        CommandBar Add([Optional] object Name, [Optional] object Position, [Optional] object MenuBar, [Optional] object Temporary);
    }
    public interface CommandBar
    {
        int Id { get; }
        string Name { get; }
        bool Visible { get; set; }
        MsoBarPosition Position { get; set; }
        int RowIndex { get; set; }
        int Left { get; set; }
        int Top { get; set; }
        CommandBarControls Controls { get; }
        CommandBarControl FindControl([Optional] object Type, [Optional] object Id, [Optional] object Tag, [Optional] object Visible, [Optional] object Recursive);
    }
    public interface CommandBarControls : IEnumerable
    {
        int Count { get; }
        CommandBarControl Add([Optional] object Type, [Optional] object Id, [Optional] object Parameter, [Optional] object Before, [Optional] object Temporary);
    }
    public interface CommandBarControl
    {
        object Application { get; }
        string Caption { get; set; }
        string Tag { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        bool BeginGroup { get; set; }
        void Delete([Optional] object Temporary);
    }
    public interface CommandBarPopup : CommandBarControl { CommandBarControls Controls { get; } }
    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);
    public interface _CommandBarButtonEvents_Event { event _CommandBarButtonEvents_ClickEventHandler Click; }
    public interface _CommandBarButton : CommandBarControl
    {
        MsoButtonStyle Style { get; set; }
        int FaceId { get; set; }
        stdole.IPictureDisp Picture { get; set; }
        stdole.IPictureDisp Mask { get; set; }
    }
    public interface CommandBarButton : _CommandBarButton, _CommandBarButtonEvents_Event { }

    public interface COMAddIns : IEnumerable { int Count { get; } COMAddIn Item(ref object Index); }
    public interface COMAddIn { string Guid { get; } string ProgId { get; } bool Connect { get; } object Object { get; set; } }
    public interface LanguageSettings { int get_LanguageID(MsoAppLanguageID Id); }

    public interface IRibbonExtensibility { string GetCustomUI(string RibbonID); }
    public interface IRibbonControl { string Id { get; } }
    public interface IRibbonUI { void Invalidate(); }

    /// <summary>
    /// Each enum declares only some of the Office members, so any other Office value has no name
    /// here.
    /// </summary>
    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }
    public enum MsoButtonStyle { msoButtonAutomatic = 0, msoButtonIcon = 1, msoButtonCaption = 2, msoButtonIconAndCaption = 3 }
    public enum MsoAppLanguageID { msoLanguageIDInstall = 1, msoLanguageIDUI = 2 }
    public enum MsoBarPosition
    {
        msoBarLeft = 0,
        msoBarTop = 1,
        msoBarRight = 2,
        msoBarBottom = 3,
        msoBarFloating = 4,
        msoBarPopup = 5,
        msoBarMenuBar = 6
    }
}
