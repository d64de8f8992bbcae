using System;
using _Outlook = Microsoft.Office.Interop.Outlook;
using ZenreNor;

namespace ZenneNor.Outlook
{
    /// <summary>
    /// Base of the inspector wrappers: gives the inspector an id and raises Closed when it closes.
    /// </summary>
    public abstract class InspectorWrapper
    {
        public Guid Id { get; private set; }
        /// <summary>
        /// Raised when the inspector closes. The wrappers then dispose their item event provider,
        /// which unadvises all its sinks at once: removing the handlers one by one would end in
        /// Marshal.ReleaseComObject, which throws for a connection point that is not a COM object.
        /// </summary>
        public event InspectorWrapperClosedEventHandler Closed;
        public _Outlook.Inspector Inspector { get; private set; }

        protected InspectorWrapper(_Outlook.Inspector inspector)
        {
            this.Id = Guid.NewGuid();
            this.Inspector = inspector;
            ((_Outlook.InspectorEvents_10_Event)inspector).Close += Inspector_Close;
        }

        /// <summary>
        /// Wraps a new inspector in the wrapper for its item's type; other items are not wrapped.
        /// The wrapper lives as long as the inspector's events hold it.
        /// </summary>
        public static void Wrap(_Outlook.Inspector inspector)
        {
            try
            {
                object item = inspector.CurrentItem;
                if (item is _Outlook.AppointmentItem) new AppointmentInspectorWrapper(inspector);
                else if (item is _Outlook.TaskItem) new TaskInspectorWrapper(inspector);
                else if (item is _Outlook.MailItem) new MailInspectorWrapper(inspector);
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "error wrapping new inspector");
            }
        }

        private void Inspector_Close()
        {
            if (null != Closed)
            {
                Closed(this.Id);
            }
        }

        /// <summary>
        /// Whether the folder is synchronized with the server, so its items need the checks.
        /// </summary>
        protected bool IsSyncable(_Outlook.MAPIFolder folder)
        {
            return null != Globals.OXSync && Globals.OXSync.IsSyncable(folder);
        }
    }
}
