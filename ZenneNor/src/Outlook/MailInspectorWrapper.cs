/*
 * Watches an open mail item's property changes and turns DeleteAfterSubmit back off whenever it is
 * set, warning the user that the option is not supported. The item's event provider is disposed
 * when the inspector closes, removing all its handlers at once.
 */
using System;

using Microsoft.Office.Interop.Outlook;
using _Outlook = Microsoft.Office.Interop.Outlook;

namespace ZenneNor.Outlook
{
    #region InspectorWrapper

    #region mail inspector

    public class MailInspectorWrapper : InspectorWrapper
    {
        #region state

        public _Outlook.MailItem Item { get; private set; }

        private Microsoft.Office.Interop.Outlook.ItemEvents_10_EventProviderEx itemEventProvider;

        #endregion

        #region constructor
        public MailInspectorWrapper(_Outlook.Inspector inspector) : base(inspector)
        {
            this.Item = (_Outlook.MailItem)inspector.CurrentItem;
            // Handlers are attached through the provider so that its Dispose on close removes them
            // together.
            this.itemEventProvider = new ItemEvents_10_EventProviderEx(this.Item);
            this.itemEventProvider.PropertyChange += Item_PropertyChange;
            this.itemEventProvider.Write += Item_Write;
            // Unadvises on close (see InspectorWrapper.Closed).
            this.Closed += id => this.itemEventProvider.Dispose();
        }
        #endregion

        #region Events

        #region Item_PropertyChange
        private void Item_PropertyChange(String Name)
        {
            // The property name is compared case-insensitively by lower-casing it; if clearing the
            // flag raises PropertyChange again, the DeleteAfterSubmit check stops a second
            // warning.
            if (Name.ToLower() == "deleteaftersubmit" && Item.DeleteAfterSubmit)
            {
                Item.DeleteAfterSubmit = false;
                System.Windows.Forms.MessageBox.Show(ZenneNor.Properties.Resources.OptionNotSupported, ZenneNor.Configuration.Settings.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Item_Write
        private void Item_Write(ref Boolean Cancel)
        {
        }
        #endregion

        #endregion
    }
    #endregion
    #endregion
}
