/*
 * Resolves sync errors raised while local Outlook changes are being exported to the server, by
 * showing the user a repair choice and returning an ErrorDialogResult that tells the caller how to
 * continue. Handle first checks that the failing call is in an export state, then HandleUpsyncs
 * tries its sources in order: conversion error codes, the per-item USMError map, the OXError of
 * the last reply, and an "errors" dictionary inside the last reply's data. It returns the first
 * non-null result. HandleOXError picks a handler by OX error code or, when the code is null, by
 * the hard-conflict flag or the USM error status. Handlers fetch the Outlook item or folder,
 * prompt, may delete, move, rename or clear properties, and return null when the user declines or
 * a step throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using System.Reflection;

using JsonFx.Json;
using ZenneNor.AddInCall;
using OXError = ZenneNor.AddInCall.Error.OXError;
using USMError = ZenneNor.AddInCall.Error.USMError;
using ZenneNor.Forms;
using ZenneNor.Configuration;
using ZenneNor.Properties;
using ZenneNor.Public.Ajax.Common;
using ZenneNor.Public.Ajax.Contacts;

using ZenneNor.Interop;

using ZenneNor.Public;
using System.Text.RegularExpressions;
using SYTENOR;

namespace ZenneNor.AddInUI
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// Holds no instance state apart from the delay constant, so one instance can serve any number
    /// of Handle calls in turn.
    /// </summary>
    public class UpsyncHandler : IErrorHandler
    {
        /// <summary>
        /// Delay value passed with ERRORACTION.EA_DELAY by most handlers that changed data.
        /// HandleHardConflict, HandleMSG0056, HandleMSG1013 and HandleMSG1008 pass 0 instead.
        /// </summary>
        private const Int64 DELAY_TIME = 1000;

        #region constructors and destructors

        public UpsyncHandler()
        {
        }

        #endregion

        #region properties

        /// <summary>
        /// Hard-wired to true. No field or call can change it.
        /// </summary>
        public Boolean LimitToOutlook
        {
            get { return true; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns null in two cases: the call is not in one of the export states accepted by
        /// IsUpsync, or HandleUpsyncs threw. Otherwise it passes on whatever HandleUpsyncs
        /// produced, which may also be null.
        /// </summary>
        public ErrorDialogResult Handle(ErrorDialogCall call, IWin32Window owner)
        {
            ErrorDialogResult result = null;

            // IsUpsync also proves that call and call.Error are non-null. HandleUpsyncs depends on
            // this when it reads call.Error.Errors without its own check.
            if (this.IsUpsync(call))
            {
                try
                {
                    result = this.HandleUpsyncs(call, owner);
                }
                catch (Exception ex)
                {
                    // Some handlers, such as HandleMSG1013, fetch their item outside their own try
                    // block. A failure there lands here, and the later error sources in
                    // HandleUpsyncs are then not tried for this call.
                    Tools.LogException(ex, "error handling upsync error");
                }
            }

            return result;
        }

        #endregion
     
        #region private methods

        /// <summary>
        /// Reads Subject late-bound through reflection, so the same code works for any item type
        /// that exposes a Subject property. If fetching or reading fails, the exception is logged
        /// and the entry ID is returned as the title. A Subject that is not a string gives null
        /// through the as-cast.
        /// </summary>
        private static string GetTitle(string entryID)
        {
            string title = entryID;
            object item = null;
            try
            {
                item = Utils.GetItem(entryID);
                title = (item.GetType().InvokeMember("Subject", BindingFlags.GetProperty, null, item, null) as string);
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error getting title from item");
            }
            finally
            {
                // This also runs when GetItem threw, so item may still be null at this point.
                Utils.ReleaseComObject(item);
            }

            return title;
        }

        /// <summary>
        /// Tries to solve a USMError by using the OXError in it
        /// </summary>
        /// <param name="owner">Object implementing IWin32Window to act as parent for messageboxes for example</param>
        /// <param name="uuid">Upsync identifier that can be used to access an outlook item and take action based on its state</param>
        /// <param name="oxError">Error object that contains information about the original error</param>
        /// <param name="usmError">Error object that containes the USMError</param>
        /// <param name="error">The error that contains information about the failed item</param>
        /// <returns>An ErrorDialogResult object that can be used to instruct the calling parent how to proceed. If handling the error failed for any reason this will return null.</returns>
        private ErrorDialogResult HandleOXError(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            // A hard conflict is recognized only when no code is present, and it returns before
            // any other branch. HandleUpsyncs' first loop skips empty codes, so hard conflicts
            // reach this method only from the reply-data loop.
            if (oxError.Code == null && oxError.Hard_conflict)
            {
                result = this.HandleHardConflict(owner, uuid, oxError, usmError, error);
                return result;
            }

            // The null-code test comes first. The last-reply path passes usmError as null, but it
            // only calls with a non-empty code, so usmError.ErrorStatus is never read in that
            // case. The two statuses are compared as plain numbers.
            if (oxError.Code == null && usmError.ErrorStatus == 16)
            {
                result = this.HandleUSM_PIM_ATTACHMENT_CREATION_DENIED_COUNT(owner, uuid, oxError, usmError, error);
            }
            else if (oxError.Code == null && usmError.ErrorStatus == 17)
            {
                result = this.HandleUSM_PIM_ATTACHMENT_CREATION_DENIED_SIZE(owner, uuid, oxError, usmError, error);
            }

            // A null code becomes the empty string and hits default. The result from the status
            // branches above survives that. Upper-casing makes the match case-insensitive, so
            // "fld-0077" becomes "FLD-0077" and goes to HandleFLD0077.
            switch ((oxError.Code ?? String.Empty).ToUpperInvariant())
            {
                // The cases that return directly skip the "was handled" log below. The cases that
                // break fall through to it.
                case "MSG-0056": return this.HandleMSG0056(owner, uuid, oxError, usmError, error);
                case "MSG-0042": return this.HandleMSG0042(owner, uuid, oxError, usmError, error);
                case "MSG-1013": return this.HandleMSG1013(owner, uuid, oxError, usmError, error);
                case "MSG-1008": return this.HandleMSG1008(owner, uuid, oxError, usmError, error);
                case "TSK-0034": return this.HandleTSK0034(owner, uuid, oxError, usmError, error);
                case "APP-0093": return this.HandleAPP0093(owner, uuid, oxError, usmError, error);
                case "FLD-1030": return this.HandleFLD1030(owner, uuid, oxError, usmError, error);
                case "FLD-0026": return this.HandleFLD0026(owner, uuid, oxError, usmError, error);
                case "FLD-0027": result = this.HandleFLD0027(owner, uuid, oxError, usmError, error);
                    break;
                case "FLD-0077": result = this.HandleFLD0077(owner, uuid, oxError, usmError, error);
                    break;
                case "FLD-1033": result = this.HandleFLD1033(owner, uuid, oxError, usmError, error);
                    break;
                case "IMAP-0061": result = this.HandleIMAP0061(owner, uuid, oxError, usmError, error);
                    break;
                // IMAP-2015 uses the same rename handling as IMAP-0061.
                case "IMAP-2015": result = this.HandleIMAP0061(owner, uuid, oxError, usmError, error);
                    break;
                case "QUOTA-0003": result = this.HandleQUOTA0003(owner, uuid, oxError, usmError, error);
                    break;
                default:
                    Logger.Verbose("UpsyncHandler: No handling routine for '{0}'.", oxError.Code);
                    break;
            }

            if (result != null)
            {
                Logger.Info("UpsyncHandler: {0} was handled, returning '{1}'.", oxError.Code, result.Action);
            }

            return result;
        }

        /// <summary>
        /// Tells the user about the encoding problem first, then opens the failing item modally if
        /// it is one of the four handled types. Other types are fetched but not opened. A delayed
        /// retry is returned even when nothing was opened; only an exception gives null.
        /// </summary>
        private ErrorDialogResult Handle_CVT_E_RTF_ENCODING(IWin32Window owner, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.AppointmentItem appItem = null;
            Outlook.TaskItem taskItem = null;
            Outlook.ContactItem contactItem = null;
            Outlook.MailItem mailItem = null;
            object item = null;

            try
            {
                Logger.Error("{0}: Detected using of RTF encoding.", this);

                // String.Format inserts Environment.NewLine wherever the resource text uses {0}.
                string msg = string.Format(Resources.Error_CVT_E_RTF_ENCODING, System.Environment.NewLine);
                MessageBox.Show(msg, Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                item = Utils.GetItem(error.ErroneousMessage.EntryID);
                if (item is Outlook.MailItem)
                {
                    mailItem = item as Outlook.MailItem;
                    // Display(true) opens the item modally. The method does not continue to the
                    // retry result until the user closes the window.
                    mailItem.Display(true);
                }
                else if (item is Outlook.TaskItem)
                {
                    taskItem = item as Outlook.TaskItem;
                    taskItem.Display(true);
                }
                else if (item is Outlook.ContactItem)
                {
                    contactItem = item as Outlook.ContactItem;
                    contactItem.Display(true);
                }
                else if (item is Outlook.AppointmentItem)
                {
                    appItem = item as Outlook.AppointmentItem;
                    appItem.Display(true);
                }

                result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling CVT_E_RTF_ENCODING");
            }
            finally
            {
                // Each typed reference and the untyped one are released. The typed variables that
                // were never assigned are still null.
                Utils.ReleaseComObject(appItem);
                Utils.ReleaseComObject(mailItem);
                Utils.ReleaseComObject(taskItem);
                Utils.ReleaseComObject(contactItem);
                Utils.ReleaseComObject(item);
            }

            return result;
        }

        /// <summary>
        /// Offers permanent deletion of the failing appointment. The as-cast gives null for any
        /// other item type; reading Parent then throws, and the method returns null without
        /// prompting.
        /// </summary>
        private ErrorDialogResult Handle_CVT_E_NO_PRIVATE_PARTICIPANTS(IWin32Window owner, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.AppointmentItem appItem = null;
            Outlook.MAPIFolder parent = null;

            try
            {
                Logger.Error("{0}: Detected private appointment with particitpants.", this);

                appItem = Utils.GetItem(error.ErroneousMessage.EntryID) as Outlook.AppointmentItem;

                parent = appItem.Parent as Outlook.MAPIFolder;
                if (parent == null)
                {
                    throw new ApplicationException("error getting parent folder from message object");
                }

                // Deletion goes through the OXSimpleFolder found by the parent's entry ID, not
                // through the Outlook item itself.
                OXSimpleFolder folder = Utils.GetSimpleFolder(parent.EntryID);

                string description =
                    String.Format(Resources.ErrorMovingItem, appItem.Subject) + Environment.NewLine +
                    Environment.NewLine +
                    Resources.Error_CVT_E_NO_PRIVATE_PARTICIPANTS + Environment.NewLine +
                    Environment.NewLine +
                    Resources.ErrorPermanentlyDeleteInsteadOfMove;

                // Button2 makes No the default. Choosing No leaves result null, so this error
                // counts as not handled.
                DialogResult delResult = MessageBox.Show(description, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (delResult == DialogResult.Yes)
                {
                    folder.DeleteMessage(appItem.EntryID);
                    result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling CVT_E_NO_PRIVATE_PARTICIPANTS");
            }
            finally
            {
                Utils.ReleaseComObject(parent);
                Utils.ReleaseComObject(appItem);
            }

            return result;
        }

        /// <summary>
        /// Compares error.Code with the two conversion codes. Each constant is cast through UInt64
        /// to Int64 so both sides of the comparison are 64-bit signed values. The two tests run
        /// independently, and any other conversion code returns null.
        /// </summary>
        private ErrorDialogResult HandleCTVError(IWin32Window owner, Error error)
        {
            ErrorDialogResult result = null;

            if ((Int64)(UInt64)Interop.MAPI.CVT_E_NO_PRIVATE_PARTICIPANTS == error.Code)
            {
                result = Handle_CVT_E_NO_PRIVATE_PARTICIPANTS(owner, error);
            }

            if (error.Code == (Int64)(UInt64)Interop.MAPI.CVT_E_RTF_ENCODING)
            {
                result = Handle_CVT_E_RTF_ENCODING(owner, error);
            }

            if (result != null)
            {
                Logger.Info("UpsyncHandler: {0} was handled, returning '{1}'.", error.Code, result.Action);
            }

            return result;
        }

        private ErrorDialogResult HandleUpsyncs(ErrorDialogCall call, IWin32Window owner)
        {
            #region handle CTV errors
            // Conversion errors are tried first. If their handler yields null, processing goes on
            // to the server-error sources below instead of stopping.
            if (call.Error != null && ErrorWrapper.Is_CVT_ERROR(call.Error.Code))
            {
                var result = HandleCTVError(owner, call.Error);
                if (result != null)
                {
                    Logger.Info("UpsyncHandler: {0} was handled, returning '{1}'.", call.Error.Code, result.Action);
                    return result;
                }
            }
            #endregion

            // First source: the map from item uuid to USMError. Entries whose OXError has no code
            // are skipped, so hard conflicts and status-only errors are never handled from this
            // map.
            if (call.Error.Errors != null)
            {
                foreach (KeyValuePair<String, USMError> u in call.Error.Errors)
                {
                    string uuid = u.Key;
                    // GetOXError falls back to coercing ErrorDetails when the USMError carries no
                    // typed OXError.
                    OXError oxError = GetOXError(u.Value);
                    if (oxError != null && !String.IsNullOrEmpty(oxError.Code))
                    {
                        ErrorDialogResult result = this.HandleOXError(
                            owner, uuid, oxError, u.Value, call.Error);

                        if (result != null)
                        {
                            Logger.Info("UpsyncHandler: {0} was handled, returning '{1}'.", oxError.Code, result.Action);
                            return result;
                        }
                    }
                }
            }

            // Second source: the OXError of the last reply. The reply is not tied to one item, so
            // uuid and usmError are passed as null, and handlers that need either cannot complete
            // from this path.
            if (call.Error != null && call.Error.LastUSMCall != null &&
                call.Error.LastUSMCall.Reply != null && call.Error.LastUSMCall.Reply.OXError != null &&
                !String.IsNullOrEmpty(call.Error.LastUSMCall.Reply.OXError.Code))
            {
                ErrorDialogResult result = this.HandleOXError(
                    owner, null, call.Error.LastUSMCall.Reply.OXError, null, call.Error);
                if (result != null)
                {
                    Logger.Info("UpsyncHandler: {0} was handled, returning '{1}'.",
                        call.Error.LastUSMCall.Reply.OXError.Code, result.Action);
                    return result;
                }
            }

            // Third source: the raw parsed reply data. Its "errors" entry maps uuids to untyped
            // JSON values, and each value is coerced into a USMError before use.
            if (call.Error != null && call.Error.LastUSMCall != null &&
                call.Error.LastUSMCall.Reply != null && call.Error.LastUSMCall.Reply.Data != null &&
                call.Error.LastUSMCall.Reply.Data is Dictionary<String, Object>)
            {
                Dictionary<String, Object> data = (Dictionary<String, Object>)call.Error.LastUSMCall.Reply.Data;
                if (data.ContainsKey("errors") && data["errors"] != null &&
                    data["errors"] is Dictionary<String, Object>)
                {
                    Dictionary<String, Object> errors = (Dictionary<String, Object>)data["errors"];

                    // Any exception while coercing or handling an entry ends this loop with no
                    // log. The method then falls through and returns null.
                    try
                    {
                        foreach (KeyValuePair<String, Object> kvp in errors)
                        {
                            string uuid = kvp.Key;
                            USMError usmError = JsonReader.CoerceType<USMError>(kvp.Value);
                            OXError oxError = GetOXError(usmError);
                            if (oxError != null)
                            {
                                // This filter is wider than the first source's. Besides a
                                // non-empty code, it also accepts a hard conflict or this one
                                // numeric USM error code, so code-less errors can reach
                                // HandleOXError's hard-conflict and status branches.
                                if (!String.IsNullOrEmpty(oxError.Code) || oxError.Hard_conflict ||
                                    usmError.ErrorCode == 6357313)
                                {
                                    ErrorDialogResult result = this.HandleOXError(
                                            owner, uuid, oxError, usmError, call.Error);
                                    if (result != null)
                                    {
                                        Logger.Info("UpsyncHandler: {0} was handled, returning '{1}'.",
                                            oxError.Code, result.Action);
                                        return result;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            // Null here means none of the sources produced a result.
            return null;
        }

        /// <summary>
        /// Maps the uuid to an Outlook entry ID through OXSync and opens the appointment. It
        /// collects the names of conflicting resources and shows the conflict dialog with title,
        /// creator and time range. It then opens the appointment modally so the user can change it,
        /// and returns a retry with delay 0.
        /// </summary>
        private ErrorDialogResult HandleHardConflict(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.AppointmentItem appItem = null;
            Outlook.MAPIFolder parent = null;

            try
            {
                string entryId = ZenreNor.Globals.OXSync.GetMessageEntryID(uuid);

                appItem = Utils.GetItem(entryId) as Outlook.AppointmentItem;

                parent = appItem.Parent as Outlook.MAPIFolder;

                Dictionary<string, string> conflicts = new Dictionary<string, string>();

                // Participants that cannot be coerced are skipped. Only resource and
                // resource-group participants count, and each is looked up in the global address
                // book by its numeric id.
                foreach (Object p in oxError.Participants)
                {
                    Participant participant = null;
                    try
                    {
                        participant = JsonReader.CoerceType<Participant>(p);
                    }
                    catch
                    {
                    }

                    if (participant != null)
                    {
                        if (participant.Type == ParticipantType.Resource || participant.Type == ParticipantType.ResourceGroup)
                        {
                            Outlook.AddressEntry entry = GlobalAddressBook.Instance.GetResourceEntry(Convert.ToUInt32(participant.Id));
                            // The dictionary serves as a set of names with null values. Two
                            // conflicting resources with the same display name make Add throw,
                            // which ends the method through the outer catch with null.
                            conflicts.Add(entry.Name, null);
                        }
                    }
                }

                // The creator's display name comes from a user lookup by the Created_By id.
                Contact c = HttpAPI.GetUser(oxError.Created_By);

                // A null or empty title falls back to Resources.PrivateAppointment.
                string title = String.IsNullOrEmpty(oxError.Title) ? Resources.PrivateAppointment : oxError.Title;

                OXResourceConflictDialog dlg = new OXResourceConflictDialog(title, c.DisplayName, oxError.Start_date, oxError.End_date, conflicts);

                dlg.ShowDialog();

                appItem.Display(true);

                // The parent check comes after both dialogs. A missing parent therefore still
                // shows everything to the user, but the method returns null.
                if (parent == null)
                {
                    throw new ApplicationException("error getting parent folder from message object");
                }

                result = new ErrorDialogResult(ERRORACTION.EA_DELAY, 0);

            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling hard conflict");
            }
            finally
            {
                Utils.ReleaseComObject(parent);
                Utils.ReleaseComObject(appItem);
            }

            return result;
        }

        /// <summary>
        /// Offers to delete the failing mail from its folder. The prompt is built from three
        /// resources around the subject. Yes deletes through OXSimpleFolder and returns a delayed
        /// retry; No returns null.
        /// </summary>
        private ErrorDialogResult HandleMSG0042(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.MailItem message = null;
            Outlook.MAPIFolder parent = null;

            try
            {
                message = Utils.GetItem(error.ErroneousMessage.EntryID) as Outlook.MailItem;

                parent = message.Parent as Outlook.MAPIFolder;
                if (parent == null)
                {
                     throw new ApplicationException("error getting parent folder from message object");
                }

                string sendEntryId = parent.EntryID;

                // The folder wrapper is looked up by the parent's entry ID, so the delete below
                // goes through it rather than through the Outlook item.
                OXSimpleFolder folder = Utils.GetSimpleFolder(parent.EntryID);

                string description =
                    String.Format(Resources.ErrorSendingMessage, message.Subject) + Environment.NewLine +
                    Environment.NewLine +
                    String.Format(Resources.ErrorMailSentButQuotaExceeded, message.Subject) + Environment.NewLine +
                    Environment.NewLine +
                    Resources.ErrorRemoveMailFromOutbox;

                DialogResult delResult = MessageBox.Show(owner, description, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (delResult == DialogResult.Yes)
                {
                    Logger.Verbose("UpsyncHandler: About to delete message '{0}'...", message.Subject);
                    
                    folder.DeleteMessage(message.EntryID);
                    
                    Logger.Info("UpsyncHandler: message deleted successfully.");

                    result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling MSG-0042");
            }
            finally
            {
                Utils.ReleaseComObject(parent);
                Utils.ReleaseComObject(message);
            }

            return result;
        }

        /// <summary>
        /// Needs the failing message's entry ID. A missing ID, or an item that is not mail, throws
        /// before any prompt and returns null. On Yes, the sent-related properties are cleared
        /// through an OXSimpleMessage built from OXSync's message for the same entry ID, and a
        /// retry with delay 0 is returned.
        /// </summary>
        private ErrorDialogResult HandleMSG0056(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.MailItem message = null;

            try
            {
                if (error.ErroneousMessage != null && !String.IsNullOrEmpty(error.ErroneousMessage.EntryID))
                {
                    message = Utils.GetItem(error.ErroneousMessage.EntryID) as Outlook.MailItem;
                }

                if (message == null)
                {
                    throw new ApplicationException("error getting mail item from error object");
                }

                string sender = message.SentOnBehalfOfName;
                // The sender shown defaults to SentOnBehalfOfName. A server parameter replaces it
                // only when exactly one non-null parameter is sent. With two parameters, the
                // Outlook value is kept.
                if (oxError.ErrorParams != null && 1 == oxError.ErrorParams.Length && oxError.ErrorParams[0] != null)
                {
                    sender = oxError.ErrorParams[0].ToString();
                }

                string description =
                    String.Format(Resources.ErrorSendingMessage, message.Subject) + Environment.NewLine +
                    Environment.NewLine +
                    String.Format(Resources.ErrorAddressNotCoveredByAliases, sender) + Environment.NewLine +
                    Environment.NewLine + 
                    Resources.ErrorSendWithDefaultAliasInstead;

                DialogResult delResult = MessageBox.Show(
                    owner, description, 
                    Settings.ProductName,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);

                if (delResult == DialogResult.Yes)
                {
                    Logger.Verbose("UpsyncHandler: About to remove PR_SENT_* properties from message '{0}'...", message.Subject);

                    OXSimpleMessage eder = new OXSimpleMessage(ZenreNor.Globals.OXSync.GetSimpleMessage(error.ErroneousMessage.EntryID));
                    eder.ClearSentProperties();
                    Logger.Info("UpsyncHandler: PR_SENT_* properties removed successfully.");

                    result = new ErrorDialogResult(ERRORACTION.EA_DELAY, 0);
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling MSG-0056");
            }
            finally
            {
                Utils.ReleaseComObject(message);
            }

            return result;
        }

        /// <summary>
        /// Fetching the item and reading Subject happen before the try, so a failure there goes
        /// straight up to Handle's catch. The text is "Email:" plus the quoted subject, a blank
        /// line, the resource text, a blank line, then each error parameter on its own line. After
        /// the text is shown, the mail opens modally and a retry with delay 0 is returned.
        /// </summary>
        private ErrorDialogResult HandleMSG1013(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.MailItem message = null;

            System.Text.StringBuilder msg = new System.Text.StringBuilder();

            message = Utils.GetItem(error.ErroneousMessage.EntryID) as Outlook.MailItem;
            msg.Append(String.Format("Email: \"{0}\"\r\n\r\n", message.Subject));
            msg.Append(Resources.ErrorMSG1013 + "\r\n\r\n");

            try
            {
                // A null ErrorParams throws here. The exception is logged, no message box is
                // shown, and the method returns null.
                foreach (Object o in oxError.ErrorParams)
                {
                    msg.Append(o.ToString() + "\r\n");
                }

                MessageBox.Show(msg.ToString(), Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                message.Display(true);

                result = new ErrorDialogResult(ERRORACTION.EA_DELAY, 0);
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling MSG-1013");
            }
            finally
            {
                Utils.ReleaseComObject(message);
            }

            return result;
        }

        /// <summary>
        /// Same flow as HandleMSG1013, including the item fetch before the try. Only the resource
        /// text placed after the subject differs.
        /// </summary>
        private ErrorDialogResult HandleMSG1008(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.MailItem message = null;

            System.Text.StringBuilder msg = new System.Text.StringBuilder();

            message = Utils.GetItem(error.ErroneousMessage.EntryID) as Outlook.MailItem;
            msg.Append(String.Format("Email: \"{0}\"\r\n\r\n", message.Subject));
            msg.Append(Resources.ErrorMSG1008 + "\r\n\r\n");

            try
            {
                foreach (Object o in oxError.ErrorParams)
                {
                    msg.Append(o.ToString() + "\r\n");
                }

                MessageBox.Show(msg.ToString(), Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                message.Display(true);

                result = new ErrorDialogResult(ERRORACTION.EA_DELAY, 0);
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling MSG-1008");
            }
            finally
            {
                Utils.ReleaseComObject(message);
            }

            return result;
        }

        /// <summary>
        /// Proposes a "Name (n)" title that no sibling folder uses. A trailing "(digits)" is
        /// stripped and its number is taken as the start. Example: "Projects (2)" with a sibling
        /// "Projects (3)" first tests "Projects (3)", finds it taken, then tests "Projects (4)" and
        /// returns it. A name without a suffix starts at 0 and yields "Projects (1)" if that is
        /// free.
        /// </summary>
        private string GetAlternativeName(Outlook.MAPIFolder folder)
        {
            string folderName = folder.Name;
            // The pattern matches only a parenthesised run of digits at the very end of the name.
            // "A (x)" or "A (2) b" keep their full text and start at 0.
            Match match = Regex.Match(folderName, @"\((?<number>\d+)\)\Z");
            int number = 0;
            if (match != null && match.Success && match.Groups != null && match.Groups["number"] != null)
            {
                string tmpNr = match.Groups["number"].Value;
                // If parsing fails, for digits beyond the int range, TryParse leaves number at 0.
                int.TryParse(tmpNr, out number);
                // Cutting at match.Index - 1 also drops the character just before "(", which is
                // the space in the "Name (n)" form built below.
                folderName = folderName.Substring(0, match.Index - 1);
            }

            Outlook.MAPIFolder parent = null;
            Outlook.Folders folders = null;

            try
            {
                parent = folder.Parent as Outlook.MAPIFolder;

                // Without a parent folder the sibling scan is skipped, and the first candidate is
                // returned unchecked.
                if (parent != null && parent.Items != null)
                {
                    folders = parent.Folders as Outlook.Folders;

                    bool nameInUse;
                    do
                    {
                        string testName = String.Format("{0} ({1})", folderName, number + 1);
                        nameInUse = false;
                        // Outlook collections are 1-based, hence j runs from 1 to Count. A hit
                        // bumps number and restarts the whole scan with the next candidate; a full
                        // pass without a hit ends the do loop. Names are compared by
                        // case-sensitive string equality.
                        for (int j = 1; j <= folders.Count; j++)
                        {
                            Outlook.MAPIFolder subFolder = null;
                            try
                            {
                                // we need to keep it in a MAPIFolder, because
                                // otherwise testing it for null would release it
                                // completely and result in the server error mentioned
                                // in UsyncStateProcessorOutlookMessage.Write()
                                subFolder = (folders as Outlook._Folders)[j];
                                if (subFolder != null && subFolder.Name == testName)
                                {
                                    nameInUse = true;
                                    number++;
                                    break;
                                }
                            }
                            catch
                            {
                                // ignore exceptions, not important for the loop
                            }
                            finally
                            {
                                // Each subfolder is released as soon as it has been checked,
                                // whether or not it matched.
                                Utils.ReleaseComObject(subFolder);
                            }
                        }
                    } while (nameInUse);
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error determining parent folder");
            }
            finally
            {
                Utils.ReleaseComObject(folders);
                Utils.ReleaseComObject(parent);
            }

            // Built from folderName and number even if the scan threw, so the caller always
            // receives a name.
            return String.Format("{0} ({1})", folderName, number + 1);
        }

        /// <summary>
        /// The uuid goes straight to Utils.GetFolder as the folder identifier. The alternative name
        /// is computed before asking, so the prompt can show it. Yes sets the folder's Name and
        /// returns a delayed retry. A rename failure is logged by the inner catch and leaves the
        /// result null.
        /// </summary>
        private ErrorDialogResult HandleFLD0077(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.MAPIFolder folder = null;

            try
            {
                folder = Utils.GetFolder(uuid);

                string folderTitle = GetAlternativeName(folder);

                string description =
                    String.Format(Resources.ErrorExportingFolder, folder.FullFolderPath) + Environment.NewLine +
                    Environment.NewLine +
                    String.Format(Resources.ErrorFolderNameAlreadyShared, folder.Name) + Environment.NewLine +
                    Environment.NewLine +
                    String.Format(Resources.ErrorRenameFolder, folderTitle);

                DialogResult delResult = MessageBox.Show(owner, description, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (delResult == DialogResult.Yes)
                {
                    try
                    {
                        Logger.Verbose("UpsyncHandler: About to rename folder '{0}' to '{1}'...", folder.FullFolderPath, folderTitle);
                        
                        folder.Name = folderTitle;
                        
                        Logger.Info("UpsyncHandler: folder renamed successfully.");

                        result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "error renaming folder");
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling FLD-0077");
            }
            finally
            {
                Utils.ReleaseComObject(folder);
            }

            return result;
        }

        /// <summary>
        /// Offers to move the folder back under the parent named by "folder_uuid" in usmError.Data.
        /// If no parent can be read, the method throws before prompting and returns null. That
        /// includes a null usmError from the last-reply path.
        /// </summary>
        private ErrorDialogResult HandleFLD0026(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.MAPIFolder folder = null;
            Outlook.MAPIFolder parent = null;

            try
            {
                folder = Utils.GetFolder(uuid);
                parent = GetParentFolder(usmError.Data);
                if (parent == null)
                {
                    throw new ApplicationException("unable to get parent folder from json data");
                }

                string description =
                    String.Format(Resources.ErrorMovingItem, folder.FullFolderPath) + Environment.NewLine +
                    Environment.NewLine +
                    Resources.ErrorNoMoveOfPrivateFolder + Environment.NewLine +
                    Environment.NewLine +
                    String.Format(Resources.ErrorRevertMove, parent.FullFolderPath);

                DialogResult delResult = MessageBox.Show(owner, description, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (delResult == DialogResult.Yes)
                {
                    try
                    {
                        Logger.Verbose("InteractiveHandler: About to move folder '{0}' back to '{1}'...", folder.FullFolderPath, parent.FullFolderPath);
                        
                        // MoveTo takes the Outlook parent folder itself, not its entry ID. A
                        // failed move is logged by the inner catch and gives null.
                        folder.MoveTo(parent);
                        
                        Logger.Info("InteractiveHandler: folder moved successfully.");
                        
                        result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "error moving folder");
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling FLD-0026");
            }
            finally
            {
                Utils.ReleaseComObject(folder);
                Utils.ReleaseComObject(parent);
            }

            return result;
        }

        /// <summary>
        /// Branches on Utils.IsTrashFolder for the folder itself. When it is true, the method
        /// offers permanent deletion of the folder. Otherwise it offers to move the folder back
        /// under the parent from the JSON data, as HandleFLD0026 does, but with the public-folder
        /// explanation text.
        /// </summary>
        private ErrorDialogResult HandleFLD0027(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.MAPIFolder folder = null;
            Outlook.MAPIFolder parent = null;

            try
            {
                folder = Utils.GetFolder(uuid);
                if (Utils.IsTrashFolder(folder))
                {
                    string description =
                        String.Format(Resources.ErrorMovingItem, folder.FullFolderPath) + Environment.NewLine +
                        Environment.NewLine +
                        Resources.ErrorNoMoveOfPublicFolder + Environment.NewLine +
                        Environment.NewLine +
                        Resources.ErrorPermanentlyDeleteInsteadOfMove;

                    DialogResult delResult = MessageBox.Show(owner, description, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (delResult == DialogResult.Yes)
                    {
                        try
                        {
                            Logger.Verbose("UpsyncHandler: About to delete folder '{0}'...", folder.FullFolderPath);
                            
                            folder.Delete();
                            
                            Logger.Info("UpsyncHandler: folder deleted successfully.");

                            result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                        }
                        catch (Exception ex)
                        {
                            Tools.LogException(ex, "error deleting folder");
                        }
                    }
                }
                else
                {
                    // The parent is read only in the non-trash branch, so a trash folder never
                    // needs "folder_uuid" in the data.
                    parent = GetParentFolder(usmError.Data);
                    if (parent == null)
                    {
                        throw new ApplicationException("unable to get parent folder from json data");
                    }

                    string description =
                        String.Format(Resources.ErrorMovingItem, folder.FullFolderPath) + Environment.NewLine +
                        Environment.NewLine +
                        Resources.ErrorNoMoveOfPublicFolder + Environment.NewLine +
                        Environment.NewLine +
                        String.Format(Resources.ErrorRevertMove, parent.FullFolderPath);

                    DialogResult delResult = MessageBox.Show(owner, description, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (delResult == DialogResult.Yes)
                    {
                        try
                        {
                            Logger.Verbose("UpsyncHandler: About to move folder '{0}' back to '{1}'...", folder.FullFolderPath, parent.FullFolderPath);
                            
                            folder.MoveTo(parent);
                            
                            Logger.Info("UpsyncHandler: folder moved successfully.");
                            
                            result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                        }
                        catch (Exception ex)
                        {
                            Tools.LogException(ex, "error moving folder");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling FLD-0027");
            }
            finally
            {
                Utils.ReleaseComObject(folder);
                Utils.ReleaseComObject(parent);
            }

            return result;
        }

        /// <summary>
        /// Reads "folder_uuid" from the JSON object sent with the USM error and opens that folder.
        /// Every failure gives null after logging: null or non-dictionary data, a missing key (the
        /// indexer throws), or a non-string or empty value. Callers therefore need only a null
        /// check. Example: {"folder_uuid": "abc"} leads to Utils.GetFolder("abc").
        /// </summary>
        private Outlook.MAPIFolder GetParentFolder(Object jsonData)
        {
            Outlook.MAPIFolder parent = null;
            try
            {
                if (jsonData == null || !(jsonData is Dictionary<string, object>))
                {
                    throw new ArgumentException("invalid json data");
                }

                Dictionary<string, object> dict = jsonData as Dictionary<string, object>;
                string parentEntryID = dict["folder_uuid"] as string;
                if (String.IsNullOrEmpty(parentEntryID))
                {
                    throw new ApplicationException("unable to get field folder_uuid from json");
                }

                return Utils.GetFolder(parentEntryID);
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error getting parent folder from json data");
            }

            // Reached only after an exception. parent is never assigned, so this returns null.
            return parent;
        }

        /// <summary>
        /// Chooses between reverting and deleting. When the JSON names a parent that differs from
        /// the folder's current parent, the method offers a move back there. When no parent can be
        /// read, or it is already the current parent, it offers deletion instead.
        /// </summary>
        private ErrorDialogResult HandleFLD1030(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.MAPIFolder folder = null;
            Outlook.MAPIFolder parent = null;

            try
            {
                folder = Utils.GetFolder(uuid);
                
                parent = GetParentFolder(usmError.Data);
                
                // A null parent short-circuits the test before folder.Parent is read and cast.
                if (parent != null && parent.EntryID != ((Outlook.MAPIFolder)folder.Parent).EntryID)
                {
                    string description =
                        String.Format(Resources.ErrorMovingItem, folder.FullFolderPath) + Environment.NewLine +
                        Environment.NewLine +
                        Resources.ErrorNoMailBelowPublicFolders + Environment.NewLine +
                        Environment.NewLine +
                        String.Format(Resources.ErrorRevertMove, parent.FullFolderPath);

                    DialogResult delResult = MessageBox.Show(owner, description, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (delResult == DialogResult.Yes)
                    {
                        try
                        {
                            Logger.Verbose("InteractiveHandler: About to move folder '{0}' back to '{1}'...", folder.FullFolderPath, parent.FullFolderPath);
                            
                            folder.MoveTo(parent);
                            
                            Logger.Info("InteractiveHandler: folder moved successfully.");

                            result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                        }
                        catch (Exception ex)
                        {
                            Tools.LogException(ex, "error moving folder");
                        }
                    }
                }
                else
                {
                    string description =
                        String.Format(Resources.ErrorExportingFolder, folder.FullFolderPath) + Environment.NewLine +
                        Environment.NewLine +
                        Resources.ErrorNoMailBelowPublicFolders + Environment.NewLine +
                        Environment.NewLine +
                        String.Format(Resources.ErrorMoveFolderToTrash, folder.Name);

                    DialogResult delResult = MessageBox.Show(owner, description, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (delResult == DialogResult.Yes)
                    {
                        try
                        {
                            Logger.Verbose("UpsyncHandler: About to delete folder '{0}'...", folder.FullFolderPath);
                            
                            folder.Delete();
                            
                            Logger.Info("UpsyncHandler: folder deleted successfully.");

                            result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                        }
                        catch (Exception ex)
                        {
                            Tools.LogException(ex, "error deleting folder");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling FLD-0026");
            }
            finally
            {
                Utils.ReleaseComObject(folder);
                Utils.ReleaseComObject(parent);
            }

            return result;
        }

        /// <summary>
        /// Delete-only variant of the FLD-1030 handling. It always offers deletion of the folder
        /// and has no revert branch or JSON lookup.
        /// </summary>
        private ErrorDialogResult HandleFLD1030_OLD(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.MAPIFolder folder = null;

            try
            {
                folder = Utils.GetFolder(uuid);

                string description =
                    String.Format(Resources.ErrorExportingFolder, folder.FullFolderPath) + Environment.NewLine +
                    Environment.NewLine +
                    Resources.ErrorNoMailBelowPublicFolders + Environment.NewLine +
                    Environment.NewLine +
                    String.Format(Resources.ErrorMoveFolderToTrash, folder.Name);

                DialogResult delResult = MessageBox.Show(owner, description, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (delResult == DialogResult.Yes)
                {
                    try
                    {
                        Logger.Verbose("UpsyncHandler: About to delete folder '{0}'...", folder.FullFolderPath);
                        
                        folder.Delete();
                        
                        Logger.Info("UpsyncHandler: folder deleted successfully.");

                        result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "error deleting folder");
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling FLD-1030");
            }
            finally
            {
                Utils.ReleaseComObject(folder);
            }

            return result;
        }

        /// <summary>
        /// Shows the rename dialog with the reserved-name text and the first error parameter. A
        /// null or empty ErrorParams throws before the dialog and returns null. The folder is
        /// fetched only after OK, then renamed to the user's input. Cancel returns null.
        /// </summary>
        private ErrorDialogResult HandleFLD1033(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.MAPIFolder folder = null;

            try
            {
                ErrorWrapper wrapper = new ErrorWrapper(error);

                OXFolderRenameDialog dlg = new OXFolderRenameDialog(
                    Resources.ErrorFolderNameReserved, oxError.ErrorParams[0].ToString());

                if (dlg.ShowDialog(owner) == DialogResult.OK)
                {
                    try
                    {
                        folder = Utils.GetFolder(uuid);

                        folder.Name = dlg.GetNewFoldername();

                        result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "error renaming folder");
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling FLD-1033");
            }

            return result;
        }

        /// <summary>
        /// Locates the item by uuid and the destination folder by the error's FolderDestination. If
        /// the destination is a trash folder, the method offers deletion instead of the move.
        /// Otherwise it offers to move the item back to ErroneousFolder. If either lookup gives
        /// null, no prompt is shown and the result is null.
        /// </summary>
        private ErrorDialogResult HandleTSK0034(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            try
            {
                string messageEntryID = ZenreNor.Globals.OXSync.GetMessageEntryID(uuid);
                OXSimpleFolder simpleFolder = Utils.GetSimpleFolder(error.FolderDestination.EntryID);
                if (simpleFolder != null && messageEntryID != null)
                {
                    if (simpleFolder.IsTrashFolder)
                    {
                        result = this.HandleByDelete(
                            messageEntryID, simpleFolder, owner, 
                            Resources.ErrorNoMoveFromSharedFolder);
                    }
                    else
                    {
                        OXSimpleFolder origin = Utils.GetSimpleFolder(error.ErroneousFolder.EntryID);
                        // The destination is passed as 'from' and the erroneous folder as 'to', so
                        // the item returns to the folder it left.
                        result = this.HandleByMove(messageEntryID, simpleFolder, origin, owner, 
                            Resources.ErrorNoMoveFromSharedFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling TSK-0034");
            }

            return result;
        }

        /// <summary>
        /// Same flow as HandleTSK0034, with the recurring-appointment explanation in place of the
        /// shared-folder one.
        /// </summary>
        private ErrorDialogResult HandleAPP0093(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            try
            {
                string messageEntryID = ZenreNor.Globals.OXSync.GetMessageEntryID(uuid);
                OXSimpleFolder simpleFolder = Utils.GetSimpleFolder(error.FolderDestination.EntryID);
                if (simpleFolder != null && messageEntryID != null)
                {
                    if (simpleFolder.IsTrashFolder)
                    {
                        result = this.HandleByDelete(messageEntryID, simpleFolder,
                            owner, Resources.ErrorNoMoveRecurringAppointments);
                    }
                    else
                    {
                        OXSimpleFolder origin = Utils.GetSimpleFolder(error.ErroneousFolder.EntryID);
                        result = this.HandleByMove(messageEntryID, simpleFolder, origin,
                            owner, Resources.ErrorNoMoveRecurringAppointments);
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling APP-0093");
            }

            return result;
        }

        /// <summary>
        /// Also serves IMAP-2015. OK renames the folder to the user's input. Cancel does not
        /// decline: the current name is sanitized automatically through ReplaceInvalidChars and a
        /// delayed retry is still returned. Failures in the cancel branch reach the outer catch.
        /// </summary>
        private ErrorDialogResult HandleIMAP0061(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            Outlook.MAPIFolder folder = null;

            try
            {
                ErrorWrapper wrapper = new ErrorWrapper(error);

                // ErrorParams[0] must exist; a null or empty array throws here and the method
                // returns null before any dialog.
                OXFolderRenameDialog dlg = new OXFolderRenameDialog(
                    Resources.ErrorFolderNameInvalidCharacter, oxError.ErrorParams[0].ToString());

                if (dlg.ShowDialog(owner) == DialogResult.OK)
                {
                    try
                    {
                        folder = Utils.GetFolder(uuid);
                        folder.Name = dlg.GetNewFoldername();

                        result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "error deleting folder");
                    }
                }
                else
                {
                    folder = Utils.GetFolder(uuid);
                    folder.Name = ReplaceInvalidChars(folder.Name);
                    result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling IMAP-0061");
            }

            return result;
        }

        /// <summary>
        /// Shows the quota message without asking anything, then deletes the item if it is an
        /// appointment, contact or task. Any other item type is left in place. A failed delete is
        /// logged per type and does not change the outcome: EA_STOP is returned whenever the item
        /// lookup and the message box succeeded.
        /// </summary>
        private ErrorDialogResult HandleQUOTA0003(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            object item = null;
            Outlook.MAPIFolder parent = null;
            Outlook.AppointmentItem appItem = null;
            Outlook.ContactItem cItem = null;
            Outlook.TaskItem tItem = null;

            try
            {
                string messageEntryId = ZenreNor.Globals.OXSync.GetMessageEntryID(uuid);

                item = Utils.GetItem(messageEntryId);
                
                // The message is shown before the item type is tested, so it appears even for
                // items this method does not delete.
                MessageBox.Show(Resources.ErrorQUOTA0003, Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                if (item is Outlook.AppointmentItem)
                {
                    try
                    {
                        appItem = item as Outlook.AppointmentItem;

                        parent = appItem.Parent as Outlook.MAPIFolder;

                        Interop.OXSimpleFolder folder = Utils.GetSimpleFolder(parent.EntryID);
                        // Deletion goes through the OXSimpleFolder of the item's parent. The same
                        // pattern repeats for contacts and tasks below.
                        folder.DeleteMessage(appItem.EntryID);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "QUOTA-0003 Error deleting appointment");
                    }
                }
                else if (item is Outlook.ContactItem)
                {
                    try
                    {
                        cItem = item as Outlook.ContactItem;

                        parent = cItem.Parent as Outlook.MAPIFolder;

                        Interop.OXSimpleFolder folder = Utils.GetSimpleFolder(parent.EntryID);
                        folder.DeleteMessage(cItem.EntryID);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "QUOTA-0003 Error deleting contact");
                    }
                }
                else if (item is Outlook.TaskItem)
                {
                    try
                    {
                        tItem = item as Outlook.TaskItem;

                        parent = tItem.Parent as Outlook.MAPIFolder;

                        Interop.OXSimpleFolder folder = Utils.GetSimpleFolder(parent.EntryID);
                        folder.DeleteMessage(tItem.EntryID);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "QUOTA-0003 Error deleting task");
                    }
                }

                // Unlike the other handlers, this returns EA_STOP with no delay argument.
                result = new ErrorDialogResult(ERRORACTION.EA_STOP);
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling QUOTA-0003");
            }
            finally
            {
                Utils.ReleaseComObject(item);
                Utils.ReleaseComObject(appItem);
                Utils.ReleaseComObject(cItem);
                Utils.ReleaseComObject(tItem);
                Utils.ReleaseComObject(parent);
            }

            return result;
        }

        /// <summary>
        /// Reads "exception_message" from ErrorDetails, which must be a dictionary with that key,
        /// or the method throws and returns null. The digits ending that text are shown in the
        /// message. The item is then opened modally if it is an appointment, contact or task, and a
        /// delayed retry is returned.
        /// </summary>
        private ErrorDialogResult HandleUSM_PIM_ATTACHMENT_CREATION_DENIED_COUNT(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            object item = null;
            Outlook.MAPIFolder parent = null;
            Outlook.AppointmentItem appItem = null;
            Outlook.ContactItem cItem = null;
            Outlook.TaskItem tItem = null;

            try
            {
                string messageEntryId = ZenreNor.Globals.OXSync.GetMessageEntryID(uuid);

                item = Utils.GetItem(messageEntryId);

                // The leftmost match of \d*$ is the run of digits that ends the text: "limit 10"
                // yields "10". Text without trailing digits still matches, with an empty value, so
                // the message then shows an empty number.
                Match match = Regex.Match(((Dictionary<String, Object>)usmError.ErrorDetails)["exception_message"].ToString(), @"\d*$");

                MessageBox.Show(String.Format(Resources.ErrorUSM_PIM_ATTACHMENT_CREATION_DENIED_COUNT, match.Value), Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (item is Outlook.AppointmentItem)
                {
                    try
                    {
                        appItem = item as Outlook.AppointmentItem;
                        appItem.Display(true);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "Error USM_PIM_ATTACHMENT_CREATION_DENIED_COUNT Error showing appointment");
                    }
                }
                else if (item is Outlook.ContactItem)
                {
                    try
                    {
                        cItem = item as Outlook.ContactItem;
                        cItem.Display(true);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "Error USM_PIM_ATTACHMENT_CREATION_DENIED_COUNT Error showing contact");
                    }
                }
                else if (item is Outlook.TaskItem)
                {
                    try
                    {
                        tItem = item as Outlook.TaskItem;
                        tItem.Display(true);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "Error USM_PIM_ATTACHMENT_CREATION_DENIED_COUNT Error showing task");
                    }
                }

                result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling USM_PIM_ATTACHMENT_CREATION_DENIED_COUNT");
            }
            finally
            {
                Utils.ReleaseComObject(item);
                Utils.ReleaseComObject(appItem);
                Utils.ReleaseComObject(cItem);
                Utils.ReleaseComObject(tItem);
                Utils.ReleaseComObject(parent);
            }

            return result;
        }

        /// <summary>
        /// Same flow as the count handler, but the trailing number is divided by 1024 twice and
        /// rounded to two decimals before it is shown.
        /// </summary>
        private ErrorDialogResult HandleUSM_PIM_ATTACHMENT_CREATION_DENIED_SIZE(IWin32Window owner, string uuid, OXError oxError, USMError usmError, Error error)
        {
            ErrorDialogResult result = null;

            object item = null;
            Outlook.MAPIFolder parent = null;
            Outlook.AppointmentItem appItem = null;
            Outlook.ContactItem cItem = null;
            Outlook.TaskItem tItem = null;

            try
            {
                string messageEntryId = ZenreNor.Globals.OXSync.GetMessageEntryID(uuid);

                item = Utils.GetItem(messageEntryId);

                Match match = Regex.Match(((Dictionary<String, Object>)usmError.ErrorDetails)["exception_message"].ToString(), @"\d*$");

                string size = Math.Round(Convert.ToDouble(match.Value) / 1024 / 1024, 2).ToString();

                MessageBox.Show(String.Format(Resources.ErrorUSM_PIM_ATTACHMENT_CREATION_DENIED_SIZE, size), Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (item is Outlook.AppointmentItem)
                {
                    try
                    {
                        appItem = item as Outlook.AppointmentItem;
                        appItem.Display(true);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "Error USM_PIM_ATTACHMENT_CREATION_DENIED_SIZE Error showing appointment");
                    }
                }
                else if (item is Outlook.ContactItem)
                {
                    try
                    {
                        cItem = item as Outlook.ContactItem;
                        cItem.Display(true);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "Error USM_PIM_ATTACHMENT_CREATION_DENIED_SIZE Error showing contact");
                    }
                }
                else if (item is Outlook.TaskItem)
                {
                    try
                    {
                        tItem = item as Outlook.TaskItem;
                        tItem.Display(true);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "Error USM_PIM_ATTACHMENT_CREATION_DENIED_SIZE Error showing task");
                    }
                }

                result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling USM_PIM_ATTACHMENT_CREATION_DENIED_SIZE");
            }
            finally
            {
                Utils.ReleaseComObject(item);
                Utils.ReleaseComObject(appItem);
                Utils.ReleaseComObject(cItem);
                Utils.ReleaseComObject(tItem);
                Utils.ReleaseComObject(parent);
            }

            return result;
        }

        /// <summary>
        /// Prefers the typed OXError. Otherwise it coerces ErrorDetails into an OXError and returns
        /// null if the coercion throws. usmError itself must be non-null, because its properties
        /// are read directly.
        /// </summary>
        private static OXError GetOXError(USMError usmError)
        {
            OXError result = usmError.OXError;
            if (result == null)
            {
                try
                {
                    result = JsonReader.CoerceType<OXError>(usmError.ErrorDetails);
                }
                catch
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the prompt around the item title from GetTitle, which falls back to the entry ID
        /// if the subject cannot be read. No is the default button. Yes deletes through the given
        /// folder wrapper and returns a delayed retry. No, or a failed delete, gives null.
        /// </summary>
        private ErrorDialogResult HandleByDelete(string messageEntryID, OXSimpleFolder folder, IWin32Window owner, string errorDescription)
        {
            ErrorDialogResult result = null;

            string description =
                String.Format(Resources.ErrorMovingItem, GetTitle(messageEntryID)) + Environment.NewLine +
                Environment.NewLine +
                errorDescription + Environment.NewLine +
                Environment.NewLine +
                Resources.ErrorPermanentlyDeleteInsteadOfMove;

            DialogResult delResult = MessageBox.Show(owner, description, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (delResult == DialogResult.Yes)
            {
                try
                {
                    Logger.Verbose("UpsyncHandler: About to delete item '{0}'...", messageEntryID);
                    
                    folder.DeleteMessage(messageEntryID);
                    
                    Logger.Info("UpsyncHandler: item deleted successfully.");
                    
                    result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                }
                catch (Exception ex)
                {
                    Tools.LogException(ex, "error deleting item");
                }
            }

            return result;
        }

        /// <summary>
        /// The prompt names the target by to.DisplayName. On Yes the item is moved by entry ID out
        /// of 'from' into the folder with to.EntryId. A failed move is logged and gives null.
        /// </summary>
        private ErrorDialogResult HandleByMove(string messageEntryID, OXSimpleFolder from, OXSimpleFolder to, IWin32Window owner, string errorDescription)
        {
            ErrorDialogResult result = null;

            string description =
                String.Format(Resources.ErrorMovingItem, GetTitle(messageEntryID)) + Environment.NewLine +
                Environment.NewLine +
                errorDescription + Environment.NewLine +
                Environment.NewLine +
                String.Format(Resources.ErrorRevertMove, to.DisplayName);

            DialogResult delResult = MessageBox.Show(owner, description, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (delResult == DialogResult.Yes)
            {
                object tmp = null;
                try
                {
                    Logger.Verbose("UpsyncHandler: About to move item '{0}' back to '{1}'...", messageEntryID, to.DisplayName);
                    from.MoveMessage(messageEntryID, to.EntryId);
                    Logger.Info("UpsyncHandler: item moved successfully.");
                    
                    result = new ErrorDialogResult(ERRORACTION.EA_DELAY, DELAY_TIME);
                }
                catch (Exception ex)
                {
                    Tools.LogException(ex, "error moving object");
                }
                finally
                {
                    Utils.ReleaseComObject(tmp);
                }
            }

            return result;
        }

        /// <summary>
        /// True only for the outgoing state and the six export states listed. Any other state, a
        /// null call or a null Error gives false. An exception while reading State is logged and
        /// also gives false.
        /// </summary>
        private Boolean IsUpsync(ErrorDialogCall call)
        {
            try
            {
                if (call != null && call.Error != null)
                {
                    return
                        (SYTENOR.SYNCSTATE.SST_OUTGOING == call.Error.State ||
                        SYTENOR.SYNCSTATE.SST_FOLDER_EXPORT == call.Error.State ||
                        SYTENOR.SYNCSTATE.SST_FOLDERCONTENTS_EXPORT == call.Error.State ||
                        SYTENOR.SYNCSTATE.SST_FOLDERCREATES_EXPORT == call.Error.State ||
                        SYTENOR.SYNCSTATE.SST_FOLDERHIERARCHY_EXPORT == call.Error.State ||
                        SYTENOR.SYNCSTATE.SST_MESSAGE_EXPORT == call.Error.State ||
                        SYTENOR.SYNCSTATE.SST_MESSAGEMOVES_EXPORT == call.Error.State);
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error determining upsync state");
            }

            return false;
        }

        /// <summary>
        /// Replaces each listed character with '_' and checks the result against every folder name
        /// in all stores. While the name is taken, it appends "_" plus a counter and checks again.
        /// Suffixes pile up on the already suffixed name: "a.b" becomes "a_b", then "a_b_1", then
        /// "a_b_1_2". Digits and '_' are not in the list, so the replacement pass leaves them
        /// alone.
        /// </summary>
        private static string ReplaceInvalidChars(string folderName)
        {
            Char[] invalidChars = new Char[] 
                { '(', ')', '[', ']', '{', '}', '\\', '/', '$', '!', '?', '%', ';', '*', '\'', '<', '>', '^', '´', '`', '.', '#', '|' };

            Char replacementChar = '_';

            int j = -1;
            do
            {
                j++;
                if (j > 0)
                    folderName += '_' + j.ToString();
                foreach (Char c in invalidChars)
                {
                    folderName = folderName.Replace(c, replacementChar);
                }
            } while (IsFolderNameInUse(folderName));

            return folderName;
        }

        /// <summary>
        /// Iterator walking the folder tree depth-first, each folder yielded before its descendants
        /// through recursion into its Folders collection. Folders are visited only as far as the
        /// caller enumerates.
        /// </summary>
        private static IEnumerable<Outlook.MAPIFolder> GetAllFolders(Outlook.Folders folders)
        {
            foreach (Outlook.MAPIFolder folder in folders)
            {
                Outlook.MAPIFolder current = folder;

                yield return current;

                foreach (Outlook.MAPIFolder childFolder in GetAllFolders(current.Folders))
                {
                    Outlook.MAPIFolder subFolder = childFolder;
                    yield return subFolder;
                }
            }
        }

        /// <summary>
        /// Walks every folder of every store in the MAPI namespace and stops at the first exact,
        /// case-sensitive Name match. Because the walk is lazy, an early hit skips the rest of the
        /// tree. An empty tree gives false.
        /// </summary>
        private static Boolean IsFolderNameInUse(string FolderName)
        {
            IEnumerable<Outlook.MAPIFolder> allFolders = GetAllFolders(ZenreNor.Globals.NameSpaceMAPI.Folders);
            IEnumerator<Outlook.MAPIFolder> f = allFolders.GetEnumerator();

            if (f.MoveNext())
            {
                Boolean doIt = false;

                do
                {
                    Outlook.MAPIFolder folder = f.Current;
                    if (folder.Name == FolderName)
                        return true;
                    doIt = f.MoveNext();
                } while (doIt);
            }
            return false;
        }
        #endregion
    }
}
