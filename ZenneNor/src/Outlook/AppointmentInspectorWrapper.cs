/*
 * Guards saves of appointments opened in an Outlook inspector. The wrapper listens to the item's
 * Write event and, for items in folders synchronized with the OX server, cancels the save and
 * shows an error box when a rule is broken. The rules are tested in a fixed else-if order: a
 * series recurring every weekday, a private item with other participants, a private item in a
 * shared folder, and a private item in a public folder. Only the first matching branch runs, so at
 * most one message appears per save. Each check catches its own errors and then reports false, so
 * an error counts as the rule not being broken.
 */
using System;
using System.Linq;
using Tools = ZenneNor.Public.Tools;
using ZenneNor.Properties;
using Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using Exception = System.Exception;

namespace ZenneNor.Outlook
{
    /// <summary>
    /// Binds one appointment inspector to its item's Write event for as long as the inspector is
    /// open.
    /// </summary>
    public class AppointmentInspectorWrapper : InspectorWrapper
    {
        /// <summary>
        /// Sink for the item's Write event; disposing it ends the subscription.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.ItemEvents_10_EventProviderEx itemEventProvider = null;

        public AppointmentItem Item { get; private set; }

        /// <summary>
        /// The item is taken once from CurrentItem, so the checks always look at the item that was
        /// open when the wrapper was made; the cast throws if that item is not an appointment.
        /// </summary>
        public AppointmentInspectorWrapper(Inspector inspector) : base(inspector)
        {
            this.Item = (AppointmentItem)inspector.CurrentItem;
            this.itemEventProvider = new ItemEvents_10_EventProviderEx(this.Item);
            this.itemEventProvider.Write += Item_Write;
            // Unadvises on close (see InspectorWrapper.Closed).
            this.Closed += id => this.itemEventProvider.Dispose();
        }

        /// <summary>
        /// Setting Cancel to true stops Outlook from saving the item. No check runs when integrity
        /// checks are disabled in settings or the base class's IsSyncable rejects the parent
        /// folder. With ServerVersionBiggerOrEqual7Dot4 true, only the weekday and public-folder
        /// rules can cancel.
        /// </summary>
        private void Item_Write(ref bool Cancel)
        {
            MAPIFolder folder = null;

            try
            {
                if (null != this.Item && false == Configuration.Settings.DisableIntegrityChecks)
                {
                    // The as cast gives null when Parent is not a MAPIFolder, and that null is
                    // what IsSyncable receives.
                    folder = this.Item.Parent as MAPIFolder;

                    if (false == this.IsSyncable(folder))
                    {
                        // sorry, this folder is not synchronized with the OX middleware
                        // so don't apply this check
                        return;
                    }

                    if (this.IsEachWeekday())
                    {
                        Logger.Error("AppointmentInspector: Detected series 'each weekday', cancelling appointment write event.");
                        Cancel = true;

                        string itemName = (null != this.Item && null != this.Item.Subject) ? this.Item.Subject : String.Empty;
                        // The message has four parts: the ErrorSavingItem line formatted with the
                        // subject, a line break, the rule-specific text, a blank line, then the
                        // request to correct and retry. An item without subject is named with an
                        // empty string.
                        string errorText = String.Format("{1}{0}{2}{0}{0}{3}",
                            System.Environment.NewLine,
                            String.Format(Resources.ErrorSavingItem, itemName),
                            Resources.Error_CVT_E_NO_WEEKDAYS,
                            Resources.ErrorPleaseCorrectAndTryAgain);
                        MessageBox.Show(errorText, Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (!ZenreNor.Globals.ServerVersionBiggerOrEqual7Dot4 && this.IsPrivateWithParticipants())
                    {
                        if (!ZenreNor.Globals.ServerVersionBiggerOrEqual7Dot4)
                        {
                            Logger.Error("AppointmentInspector: Detected private flag with participants, cancelling appointment write event.");
                            Cancel = true;

                            string itemName = (null != this.Item && null != this.Item.Subject) ? this.Item.Subject : String.Empty;
                            string errorText = String.Format("{1}{0}{2}{0}{0}{3}",
                                System.Environment.NewLine,
                                String.Format(Resources.ErrorSavingItem, itemName),
                                Resources.Error_CVT_E_NO_PRIVATE_PARTICIPANTS,
                                Resources.ErrorPleaseCorrectAndTryAgain);
                            MessageBox.Show(errorText, Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (this.IsPrivateInSharedFolder())
                    {
                        if (!ZenreNor.Globals.ServerVersionBiggerOrEqual7Dot4)
                        {
                            Logger.Error("AppointmentInspector: Detected private flag in shared folder, cancelling appointment write event.");
                            Cancel = true;

                            string itemName = (null != this.Item && null != this.Item.Subject) ? this.Item.Subject : String.Empty;
                            string errorText = String.Format("{1}{0}{2}{0}{0}{3}",
                                System.Environment.NewLine,
                                String.Format(Resources.ErrorSavingItem, itemName),
                                Resources.ErrorNoPrivateInSharedFolder,
                                Resources.ErrorPleaseCorrectAndTryAgain);
                            MessageBox.Show(errorText, Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (this.IsPrivateInPublicFolder())
                    {
                        Logger.Error("AppointmentInspector: Detected private flag in public folder, cancelling appointment write event.");
                        Cancel = true;

                        string itemName = (null != this.Item && null != this.Item.Subject) ? this.Item.Subject : String.Empty;
                        string errorText = String.Format("{1}{0}{2}{0}{0}{3}",
                            System.Environment.NewLine,
                            String.Format(Resources.ErrorSavingItem, itemName),
                            Resources.ErrorNoPrivateInPublicFolder,
                            Resources.ErrorPleaseCorrectAndTryAgain);
                        MessageBox.Show(errorText, Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "error handling item write event");
            }
            finally
            {
                // Runs on every way out of the try, including the early return for folders that
                // are not synchronized.
                Utils.ReleaseComObject(folder); folder = null;
            }
        }

        /// <summary>
        /// Checks if the current item contains as 'each weekday' recurrence pattern.
        /// </summary>
        private bool IsEachWeekday()
        {
            // Only the master item of a recurring series is inspected; single items, and any
            // error, give false.
            bool rc = false;
            try
            {
                // check for series
                if (null != this.Item && this.Item.IsRecurring &&
                    OlRecurrenceState.olApptMaster == this.Item.RecurrenceState)
                {
                    RecurrencePattern pattern = this.Item.GetRecurrencePattern();

                    if (null != pattern)
                    {
                        // check for series 'every weekday'
                        if (OlRecurrenceType.olRecursWeekly == pattern.RecurrenceType &&
                            0 == pattern.Interval &&
                            (OlDaysOfWeek.olMonday | OlDaysOfWeek.olTuesday | OlDaysOfWeek.olWednesday |
                             OlDaysOfWeek.olThursday | OlDaysOfWeek.olFriday) == pattern.DayOfWeekMask)
                        {
                            rc = true;
                        }

                        // The pattern is released as soon as the test is done, since the answer is
                        // already held in rc.
                        Utils.ReleaseComObject(pattern); pattern = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "error checking for series 'each weekday'");
            }

            return rc;
        }


        /// <summary>
        /// Checks if the current item is private and contains other recipients
        /// then this user.
        /// </summary>
        private bool IsPrivateWithParticipants()
        {
            // Only private items are examined; the first recipient that is not the current user
            // makes the result true, and an empty recipient list gives false.
            bool rc = false;

            try
            {
                // check if private & participants
                if (null != this.Item &&
                    OlSensitivity.olPrivate == this.Item.Sensitivity)
                {
                    Recipients recs = this.Item.Recipients;
                    if (null != recs)
                    {
                        if (0 < recs.Count)
                        {
                            // Recipients is a 1-based COM collection, hence the range 1 to Count.
                            for (int i = 1; i <= recs.Count; i++)
                            {
                                Recipient rec = recs[i];
                                try
                                {
                                    try
                                    {
                                        SYTENOR.OXABEIDTYPE type;
                                        uint oxid;
                                        ZenreNor.Globals.OXSync.ExtractOXID(rec.EntryID, out type, out oxid);
                                        // A recipient counts as the user only if its entry ID
                                        // decodes to the user type with an OX ID whose decimal
                                        // text equals Configuration.Settings.UserID. With UserID
                                        // '42', a recipient decoding to user 42 is passed over,
                                        // while user 43, a group or a resource marks the item as
                                        // having participants.
                                        if (SYTENOR.OXABEIDTYPE.OXABEID_USER != type ||
                                            ZenneNor.Configuration.Settings.UserID != oxid.ToString())
                                        {
                                            Logger.Verbose("AppointmentInspector: appointment contains other recipients, assuming 'PrivateWithParticipants'.");
                                            rc = true;
                                            break;
                                        }
                                    }
                                    catch (Exception exIdentify)
                                    {
                                        // Workaround for problem with group memberships,
                                        // we assume any unrecognized member to be external
                                        Logger.Verbose("Error identifying recipient: {0}. Assuming external recipient.", exIdentify.Message);
                                        Logger.Verbose("AppointmentInspector: appointment contains other recipients, assuming 'PrivateWithParticipants'.");
                                        rc = true;
                                        break;
                                    }
                                }
                                finally
                                {
                                    // This finally releases each recipient, so the break paths
                                    // above also release it before leaving the loop.
                                    Utils.ReleaseComObject(rec); rec = null;
                                }
                            }
                        }

                        Utils.ReleaseComObject(recs); recs = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // An error reaching here is logged, and rc is returned as it stands: false unless
                // an outside recipient was already found.
                ZenneNor.Public.Tools.LogException(ex, "error checking for private flag and participants");
            }

            return rc;
        }

        /// <summary>
        /// Checks if the current item is private and resides in a shared folder.
        /// </summary>
        private bool IsPrivateInSharedFolder()
        {
            // Reads the OX folder type stored as a MAPI long property on the parent folder and
            // compares it with FolderType.Shared; a non-private item, a null parent or a read
            // error gives false.
            bool rc = false;

            try
            {
                // check if private & in shared folder
                if (null != this.Item &&
                    OlSensitivity.olPrivate == this.Item.Sensitivity)
                {
                    // A direct cast, so a parent that is not a MAPIFolder throws, is caught below
                    // and gives false.
                    MAPIFolder folder = (MAPIFolder)this.Item.Parent;
                    if (null != folder)
                    {
                        try
                        {
                            Public.Ajax.Folders.FolderType folderType = (Public.Ajax.Folders.FolderType)Interop.MAPI.GetPropertyLong(folder, Interop.MAPI.PR_OXFOLDER_TYPE);
                            if (Public.Ajax.Folders.FolderType.Shared == folderType)
                            {
                                rc = true;
                            }
                        }
                        finally
                        {
                            // The parent folder is released whether or not the property read
                            // succeeds.
                            Utils.ReleaseComObject(folder); folder = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "error checking for private flag in shared folder");
            }

            return rc;
        }

        /// <summary>
        /// Checks if the current item is private and resides in a public folder.
        /// </summary>
        private bool IsPrivateInPublicFolder()
        {
            // Same steps as IsPrivateInSharedFolder but matching FolderType.Public; Item_Write
            // gives this case its own message and cancels it whatever the server flag says.
            bool rc = false;

            try
            {
                // check if private & in public folder
                if (null != this.Item &&
                    OlSensitivity.olPrivate == this.Item.Sensitivity)
                {
                    MAPIFolder folder = (MAPIFolder)this.Item.Parent;
                    if (null != folder)
                    {
                        try
                        {
                            Public.Ajax.Folders.FolderType folderType = (Public.Ajax.Folders.FolderType)Interop.MAPI.GetPropertyLong(folder, Interop.MAPI.PR_OXFOLDER_TYPE);
                            if (Public.Ajax.Folders.FolderType.Public == folderType)
                            {
                                rc = true;
                            }
                        }
                        finally
                        {
                            // Released on every path, as in the shared-folder check.
                            Utils.ReleaseComObject(folder); folder = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "error checking for private flag in public folder");
            }

            return rc;
        }
    }
}
