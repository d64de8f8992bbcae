/*
 * Wraps an Outlook task inspector and refuses to save tasks with settings it rejects. The
 * constructor subscribes to the task's Write event. Item_Write skips tasks in folders that are not
 * syncable, and skips everything when integrity checks are disabled. Otherwise it runs three
 * checks in order: an each-weekday recurrence, a regenerating recurrence, and a private flag with
 * participants. It stops at the first hit, cancels the save and shows an error dialog. Each check
 * logs any exception and reports false, so a failing check lets the save go through.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using ZenreNor;
using ZenneNor;
using ZenneNor.Forms;
using ZenneNor.Properties;
using SYTENOR;
using ZenneNor.Public;
using Settings = ZenneNor.Configuration.Settings;

namespace ZenneNor.Outlook
{
    public class TaskInspectorWrapper : InspectorWrapper
    {
        /// <summary>
        /// The task cast once in the constructor. Every check reads this property rather than the
        /// inspector.
        /// </summary>
        public TaskItem Item
        {
            get;
            private set;
        }

        /// <summary>
        /// Kept as a field so the Closed handler can dispose it and stop the item events.
        /// </summary>
        private ItemEvents_10_EventProviderEx itemEventProvider;

        public TaskInspectorWrapper(Inspector inspector) : base(inspector)
        {
            // The hard cast throws InvalidCastException if the inspector shows something other
            // than a task, so this wrapper suits task inspectors only.
            Item = (TaskItem)inspector.CurrentItem;
            itemEventProvider = new ItemEvents_10_EventProviderEx(Item);
            itemEventProvider.Write += Item_Write;
            // Unadvises on close (see InspectorWrapper.Closed).
            Closed += id => itemEventProvider.Dispose();
        }

        /// <summary>
        /// Setting Cancel to true stops Outlook from saving the task. The checks are chained with
        /// else-if, so each save shows at most one dialog.
        /// </summary>
        private void Item_Write(ref bool Cancel)
        {
            // Declared before the try so the finally can release it. It stays null when the checks
            // are skipped.
            MAPIFolder parentFolder = null;

            try
            {
                // With DisableIntegrityChecks set, every save passes without any check.
                if ((null != Item) && (!Settings.DisableIntegrityChecks))
                {
                    // The as cast gives null when the parent is not a MAPIFolder, and IsSyncable
                    // then receives null.
                    parentFolder = Item.Parent as MAPIFolder;

                    // Returning here still runs the finally, so the folder reference is released.
                    if (!IsSyncable(parentFolder))
                    {
                        // no further checks for this subfolder
                        return;
                    }


                    // check
                    // each weekday recurrence - will case exception while item save
                    if (IsEachWeekday())
                    {
                        Logger.Error("TaskInspector: Detected series 'each weekday', cancelling task write event.");
                        // Cancel is set before the dialog, so the save is refused whichever way
                        // the dialog is closed.
                        Cancel = true;

                        // get task subject and use for error dialog
                        string subject = (null != Item) && (null != Item.Subject) ? Item.Subject : string.Empty;

                        // display error message dialog
                        string message = string.Format("{0}{1}{2}{1}{1}{3}",
                            string.Format(Resources.ErrorSavingItem, subject),
                            Environment.NewLine,
                            Resources.Error_CVT_E_NO_WEEKDAYS,
                            Resources.ErrorPleaseCorrectAndTryAgain);


                        // The format puts the subject line, a line break, the reason, two line
                        // breaks, then the correction prompt, because {1} (NewLine) appears once
                        // and then twice.
                        System.Windows.Forms.MessageBox.Show(message, Settings.ProductName,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                    }

                    // check
                    // task with regenerating recurrence - will case exception while item save
                    else if (IsRegeneratingRecurrence())
                    {
                        // Reached only when the each-weekday check returned false.
                        Logger.Error("TaskInspector: Detected regenerating recurrence, cancelling task write event.");
                        Cancel = true;

                        // get task subject and use for error dialog
                        string subject = (null != Item) && (null != Item.Subject) ? Item.Subject : string.Empty;

                        // display error message dialog
                        string message = string.Format("{0}{1}{2}{1}{1}{3}",
                            string.Format(Resources.ErrorSavingItem, subject),
                            Environment.NewLine,
                            Resources.Error_CVT_E_NO_SLIDING_TASK,
                            Resources.ErrorPleaseCorrectAndTryAgain);


                        System.Windows.Forms.MessageBox.Show(message, Settings.ProductName,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                    }

                    // check
                    // private flag together with participants - will lead to participants being associated as 'internal'
                    else if( IsPrivateWithParticipants() && !Globals.ServerVersionBiggerOrEqual7Dot4)
                    {
                        // Checked only while Globals.ServerVersionBiggerOrEqual7Dot4 is false.
                        // Otherwise private tasks with participants are saved.
                        Logger.Error("TaskInspector: Detected private flag with recipients, cancelling task write event.");
                        Cancel = true;

                        // get subject
                        string subject = (null != Item) && (null != Item.Subject) ? Item.Subject : string.Empty;

                        // message
                        string message = string.Format("{0}{1}{2}{1}{1}{3}", 
                            string.Format(Resources.ErrorSavingItem, subject),
                            Environment.NewLine, 
                            Resources.Error_CVT_E_NO_PRIVATE_PARTICIPANTS, 
                            Resources.ErrorPleaseCorrectAndTryAgain);

                        // error message dialog
                        System.Windows.Forms.MessageBox.Show(message, Settings.ProductName,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged and swallowed, and Cancel keeps the value it had. If the
                // error comes before a check sets Cancel, the save goes ahead.
                Tools.LogException(ex, "error handling item write event");
            }
            finally
            {
                Utils.ReleaseComObject(parentFolder);
            }
        }

        /// <summary>
        /// True only when the task recurs and its pattern has Regenerate set, meaning the next
        /// occurrence is based on when the task is completed.
        /// </summary>
        private bool IsRegeneratingRecurrence()
        {
            bool retVal = false;

            try
            {
                if((null != Item) && Item.IsRecurring)
                {
                    // Item recurring
                    Microsoft.Office.Interop.Outlook.RecurrencePattern recPattern = Item.GetRecurrencePattern();

                    if( null != recPattern)
                    {
                        // Non-null recurring pattern
                        if( recPattern.Regenerate)
                        {
                            // Regenerate true, detected our special case
                            retVal = true;
                        }

                        Utils.ReleaseComObject(recPattern);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // On an exception the method reports false, so the save is not blocked by this
                // check.
                Tools.LogException(ex, "error checking for regenerating recurrence");
            }

            return retVal;
        }
        /// <summary>
        /// check for each weekday recurrence
        /// </summary>
        /// <returns></returns>
        private bool IsEachWeekday()
        {
            // Matches only a weekly pattern with Interval 0 and a day mask of exactly Monday to
            // Friday.
            bool retVal = false;

            try
            {
                if( (null != Item) && Item.IsRecurring)
                {
                    RecurrencePattern recPattern = Item.GetRecurrencePattern();

                    if (null != recPattern)
                    {
                        // For example, a mask of Mon–Fri with Interval 0 matches. Adding Saturday,
                        // or using Interval 1, does not match, so such a task is saved.
                        if( (OlRecurrenceType.olRecursWeekly == recPattern.RecurrenceType) &&
                            (0==recPattern.Interval) && 
                            ((OlDaysOfWeek.olMonday | OlDaysOfWeek.olTuesday | OlDaysOfWeek.olWednesday | OlDaysOfWeek.olThursday | OlDaysOfWeek.olFriday) == recPattern.DayOfWeekMask))
                        {
                            // For some reason, we get here in the each-weekday case
                            retVal = true;
                        }

                        Utils.ReleaseComObject(recPattern);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Tools.LogException(ex, "error checking for series 'each weekday'");
            }

            return retVal;
        }

        /// <summary>
        /// check if private flag is set and there are recipients other than yourself
        /// </summary>
        /// <returns></returns>
        private bool IsPrivateWithParticipants()
        {
            // Becomes true at the first recipient who is not the current user. A task with no
            // recipients stays false.
            bool bPrivateWithParticipants = false;
            try
            {
                if (null != this.Item)
                {
                    if (OlSensitivity.olPrivate == this.Item.Sensitivity)
                    {
                        // Recipients are read only for private tasks. Tasks with normal
                        // sensitivity skip this COM access entirely.
                        Recipients recipients = this.Item.Recipients;

                        if (null != recipients)
                        {
                            if (0 < recipients.Count)
                            {
                                // Outlook collections are 1-based, so the index runs from 1 to
                                // Count.
                                for (int i = 1; i <= recipients.Count; i++)
                                {
                                    Recipient recipient = recipients[i];

                                    try
                                    {
                                        SYTENOR.OXABEIDTYPE dwType;
                                        uint userId;

                                        // Splits the recipient's entry id into an entry type and a
                                        // numeric user id, used for the comparison below.
                                        ZenreNor.Globals.OXSync.ExtractOXID(recipient.EntryID, out dwType, out userId);

                                        // A recipient counts as another participant if it is not
                                        // an OX user entry, or if its id differs from
                                        // Settings.UserID. The ids are compared as strings, so a
                                        // userId of 42 matches "42".
                                        if(SYTENOR.OXABEIDTYPE.OXABEID_USER != dwType || Settings.UserID != userId.ToString())
                                        {
                                            // assume 'PrivateWithParticipants'
                                            Logger.Verbose("TaskInspector: task contains other recipients, assuming 'PrivateWithParticipants'.");
                                            bPrivateWithParticipants = true;
                                            // Leaving at the first match still runs the inner
                                            // finally, which releases the current recipient.
                                            break;
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        // A recipient whose id cannot be read is logged and
                                        // skipped, and is not counted as a participant.
                                        Tools.LogException(ex, "error idetifying recipient");
                                    }
                                    finally
                                    {
                                        Utils.ReleaseComObject(recipient);
                                    }
                                }
                            }

                            // Released after the loop, including when the loop left early through
                            // break.
                            Utils.ReleaseComObject(recipients);

                        } // null != recipients

                    } // OlSensitivity.olPrivate == this.Item.Sensitivity

                } // null != this.Item

            } // try
            catch (System.Exception ex)
            {
                Tools.LogException(ex, "error checking for private flag and participants");
            }

            // False unless a foreign recipient was found. Errors anywhere also give false.
            return bPrivateWithParticipants;
        }
    }
}
