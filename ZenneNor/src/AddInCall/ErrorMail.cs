/*
 * Builds an Outlook error-report mail in the given folder from an ErrorDialogCall, unless that
 * folder already holds a report with the same error ID. The constructor wraps the call's Error in
 * an ErrorWrapper, looks for a duplicate by searching each folder item for a user property named
 * after the error ID, and generates the mail only when none is found. Generation adds the item,
 * attaches zipped log files, the affected message as .msg and a text error log, then sets the body
 * and subject, tags the item with the error ID property and saves it. ErrorItem stays null when a
 * duplicate was found.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

using ZenneNor.Configuration;
using ZenneNor.Public;

using JsonFx.Json;

namespace ZenneNor.AddInCall
{
	using Outlook = Microsoft.Office.Interop.Outlook;

	public class ErrorMail
	{
		private ErrorDialogCall errorDialogCall;
		private Outlook.MailItem mailItem;
		private ErrorWrapper wrapper;
		private Outlook.MAPIFolder folder;

		/// <summary>
		/// Recomputed on each access: the folder UUID and message UUID, where present, followed by
		/// the first OX error code, so folder "f1" with code "X-1" gives "f1X-1". += on a null
		/// string treats it as empty. If neither UUID is present, the key of the first USM error
		/// plus that code is used instead, and with no USM error entries the result is null.
		/// </summary>
		private String errorID
		{
			get
			{
                String _errorId = null;
                if (errorDialogCall.Error.ErroneousFolder != null)
                {
                    _errorId += errorDialogCall.Error.ErroneousFolder.UUID;
                }
                if (errorDialogCall.Error.ErroneousMessage != null)
                {
                    _errorId += errorDialogCall.Error.ErroneousMessage.UUID;
                }

                if (_errorId == null)
                {
                    // The break limits this to the first dictionary entry.
                    foreach (KeyValuePair<String, Error.USMError> usmError in wrapper.Error.Errors)
                    {
                        _errorId += usmError.Key + wrapper.OXErrors[0].Code;
                        break;
                    }
                }
                else
                {
                    _errorId += wrapper.OXErrors[0].Code;
                }

				return _errorId;
			}
		}

		public Outlook.MailItem ErrorItem
		{
			get
			{
				return mailItem;
			}
		}

		public ErrorMail(ErrorDialogCall ErrorDialogCall, Outlook.MAPIFolder Folder)
		{
			errorDialogCall = ErrorDialogCall;
			wrapper = new ErrorWrapper(errorDialogCall.Error);
			folder = Folder;

			if (!IsErrorDuplicate())
			{
				GenerateMail();
			}
		}

		private bool IsErrorDuplicate()
		{
			foreach (Outlook.MailItem item in folder.Items)
			{
				// Find with custom=true searches user properties by name, and the Name check below
				// confirms the match before the item counts as a duplicate.
				Outlook.UserProperty prop = item.UserProperties.Find(errorID, true);
				if (prop != null)
				{
					if (prop.Name == errorID)
						return true;
				}
			}

			return false;
		}

		private void GenerateMail()
		{
			// The item is created first because every later step attaches files to mailItem or
			// sets its fields.
			mailItem = (Outlook.MailItem)folder.Items.Add(Outlook.OlItemType.olMailItem);

			// Each step except AddBody catches and logs its own exceptions, so a failed part is
			// left out and the later steps still run before Save; AddBody relies on
			// GenerateBodyText returning an empty string on failure.
			AttachLogFiles();
			GetErrorObject();
			AddErrorLog();
			AddBody();
			AddSubject();
			AddErrorID();

			mailItem.Save();
		}

		private void AddErrorID()
		{
			try
			{
				// The property's name is the error ID and its value is left unset;
				// IsErrorDuplicate finds later reports by this name.
				mailItem.UserProperties.Add(errorID, Outlook.OlUserPropertyType.olText, false, Outlook.OlUserPropertyType.olText);
			}
			catch (Exception e)
			{
				Tools.LogException(e, "Error adding ErrorID for ErrorMail");
			}
		}

        private string GenerateBodyText(Error error)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // Each section has a fallback for null: the product name, the generic error
                // resource, or an empty line for the location.
                sb.AppendLine(wrapper.SyncStateError != null ? wrapper.SyncStateError.Trim() : Settings.ProductName);
                sb.AppendLine("");
                sb.AppendLine(wrapper.ErrorMessage != null ? wrapper.ErrorMessage.Trim() : ZenneNor.Properties.Resources.GenericErrorMessage);
                sb.AppendLine("");
                sb.AppendLine(wrapper.ErrorLocation != null ? wrapper.ErrorLocation.Trim() : String.Empty);
                sb.AppendLine("");

                // The USM errors and the last USM call appear only when non-empty, each followed
                // by a blank line.
                if (!string.IsNullOrEmpty(wrapper.USMErrors))
                {
                    sb.AppendLine(wrapper.USMErrors.Trim()).AppendLine();
                }

                if (!string.IsNullOrEmpty(wrapper.LastUSMCall))
                {
                    sb.AppendLine(wrapper.LastUSMCall.Trim()).AppendLine();
                }

                return sb.ToString();
            }
            catch (Exception e)
            {
                Tools.LogException(e, "Error generating body text for ErrorMail");
                return "";
            }
        }

		private void AddBody()
		{
            mailItem.Body = GenerateBodyText(errorDialogCall.Error);
		}

		private void AddSubject()
		{
			try
			{
				// DateTime.Now.ToString() uses the current culture's format; a null SyncStateError
				// leaves the subject ending in "Error: ".
				mailItem.Subject = DateTime.Now.ToString() + " Error: " + wrapper.SyncStateError;
			}
			catch (Exception e)
			{
				Tools.LogException(e, "Error adding subject for ErrorMail");
			}
		}

		private void AddErrorLog()
		{
			try
			{
				StringBuilder logTxt = new StringBuilder();

				logTxt.Append("---- Sync State ----");
				logTxt.Append(Environment.NewLine);
                logTxt.Append(Environment.NewLine);
                logTxt.Append(wrapper.SyncStateError);
				logTxt.Append(Environment.NewLine);
                logTxt.Append(Environment.NewLine);

				logTxt.Append("---- Message ----");
				logTxt.Append(Environment.NewLine);
                logTxt.Append(Environment.NewLine);
                logTxt.Append(wrapper.ErrorMessage);
				logTxt.Append(Environment.NewLine);
                logTxt.Append(Environment.NewLine);

				logTxt.Append("---- Location ----");
				logTxt.Append(Environment.NewLine);
                logTxt.Append(Environment.NewLine);
                logTxt.Append(wrapper.ErrorLocation);
				logTxt.Append(Environment.NewLine);
                logTxt.Append(Environment.NewLine);

				logTxt.Append("---- Details ----");
				logTxt.Append(Environment.NewLine);
                logTxt.Append(Environment.NewLine);
                logTxt.Append(wrapper.ErrorDetails);
				logTxt.Append(Environment.NewLine);
                logTxt.Append(Environment.NewLine);

				logTxt.Append("---- Error Object ----");
				logTxt.Append(Environment.NewLine);
                logTxt.Append(Environment.NewLine);

                // Maximum capacity is 1,000,000 characters, and growing past it throws
                // ArgumentOutOfRangeException, which the catch below turns into a truncated dump
                // ending in "[...]".
                StringBuilder sb2 = new StringBuilder(10000, 1000000);
                JsonWriter jw = new JsonWriter(sb2);
                jw.PrettyPrint = true;
                jw.Tab = "  ";

                try
                {
                    jw.Write(wrapper.Error);
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    Tools.LogException(ex, "Error object larger too large");
                    // Appending the marker can itself exceed the cap, so its failure is ignored.
                    try
                    {
                        sb2.AppendLine().AppendLine("[...]");
                    }
                    catch { }
                }

				logTxt.Append(sb2.ToString());
				
				// The log is written to a fixed temp name, attached by value so the mail keeps its
				// own copy, and then the file is deleted.
				String logPath = Path.GetTempPath() + "Error.txt";
				File.WriteAllText(logPath, logTxt.ToString());
				mailItem.Attachments.Add(logPath, Outlook.OlAttachmentType.olByValue, 1, "Error.txt");
				File.Delete(logPath);
			}
			catch (Exception e)
			{
				Tools.LogException(e, "Error writing error log for ErrorMail");
			}
		}

		private void GetErrorObject()
		{
			const String objAttachmentName = "object.msg";
			String objAttachmentPath = Path.GetTempPath() + objAttachmentName;
			try
            {
                if (errorDialogCall.Error.ErroneousFolder != null && errorDialogCall.Error.ErroneousFolder.EntryID != "")
                {
                    // The returned folder is not used; if this lookup throws, the catch below also
                    // skips the message attachment.
                    ZenreNor.Globals.NameSpaceMAPI.GetFolderFromID(errorDialogCall.Error.ErroneousFolder.EntryID, null);
                }

                if (errorDialogCall.Error.ErroneousMessage != null && errorDialogCall.Error.ErroneousMessage.EntryID != "")
                {
                    // The cast throws when the entry is not a mail item, and the catch logs it.
                    Outlook.MailItem messageError = (Outlook.MailItem)ZenreNor.Globals.NameSpaceMAPI.GetItemFromID(errorDialogCall.Error.ErroneousMessage.EntryID, null);
                    if (objAttachmentPath != null && messageError != null)
                    {
                        messageError.SaveAs(objAttachmentPath, Outlook.OlSaveAsType.olMSG);
                        mailItem.Attachments.Add(objAttachmentPath, Outlook.OlAttachmentType.olByValue, 1, objAttachmentName);
                    }
                    // Runs even when nothing was saved; File.Delete does not throw for a missing
                    // file.
                    File.Delete(objAttachmentPath);
                }
            }
			catch (Exception e)
			{
				Tools.LogException(e, "Error attaching error object for ErrorMail");
			}
		}

		private void AttachLogFiles()
		{
			try
			{
                // Collected log paths are zipped into a temp archive, which is attached by value
                // and then deleted.
                List<String> logfilePath = ZenneNor.Outlook.LogfilesHelper.CollectLogfiles();
				const String logfileName = "LogFiles.zip";
				String logfileZipFile = Path.GetTempPath() + logfileName;
                Utils.WriteZipFile(logfilePath, logfileZipFile);

                mailItem.Attachments.Add(logfileZipFile, Outlook.OlAttachmentType.olByValue, 1, logfileName);
                File.Delete(logfileZipFile);
            }
			catch (Exception e)
			{
				Tools.LogException(e, "Error attaching logfiles for ErrorMail");
			}
		}
	}
}
