/*
 * Turns an Error sent from the middle tier into localized, readable texts for display in Outlook
 * and for logging. Each public property builds its text on first read through a private Get...
 * method and caches it in the matching field, where null means not computed yet. The display
 * message tries sources in order: a single parsed OX error, then code-specific texts, then a
 * generic message with the hex code. The technical details combine the per-item USM errors, the
 * last USM call, and HTTP or service notes. Outlook items and folders are looked up only to label
 * where an error happened, and COM items fetched this way are released afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using ZenneNor.Interop;
using ZenneNor.Public;
using SYTENOR;

namespace ZenneNor.AddInCall {
    /// <summary>
    /// Holds a <see cref="Error"/> object send from the middletier to display in Outlook.
    /// </summary>
    public partial class ErrorWrapper {

        #region private fields

        /// <summary>
        /// The wrapped error passed to the constructor. Every lazy getter reads from it, and
        /// nothing in this class replaces it.
        /// </summary>
        private Error error;

        /// <summary>
        /// Cache for ErrorMessage. This and the string and list fields below use null as "not
        /// computed", so a builder that returned null would be called again on every read.
        /// </summary>
        private string errorMessage;

        private string syncStateError;

        private string errorLocation;

        private string usmErrors;

        private string lastUSMCall;

        private List<Error.OXError> oxErrors;

        private string errorDetails;

        private string cvtError;

        /// <summary>
        /// Nullable so that "not computed yet" can be told apart from a cached false.
        /// </summary>
        private bool? hasNoResolutions;

        #endregion

        #region public properties

        /// <summary>
        /// Gets the wrapped errors
        /// </summary>
        public Error Error {
            get { return error; }
        }

        /// <summary>
        /// Gets a localized error message if present in the underlying data.
        /// </summary>
        public string ErrorMessage {
            get {
                if (errorMessage == null) {
                    // GetMessage ends with the generic resource text when every other source is
                    // empty, so this normally runs only once.
                    errorMessage = GetMessage();
                }
                return errorMessage;
            }
        }

        /// <summary>
        /// Gets a localized error message for the sync state the error occured at
        /// </summary>
        public string SyncStateError {
            get {
                if (syncStateError == null) {
                    syncStateError = GetSyncStateError();
                }
                return syncStateError;
            }
        }

        /// <summary>
        /// Gets a string denoting the the location of the error, if available.
        /// <example>
        ///     Folder: Contacts
        ///     Folder (Destination): "Internet Calendar Subscriptions/Holidays"
        ///     Message: Meeting request
        ///     Message (Date): 22. Juli 2009
        ///     Message (Subject): Meeting request
        /// </example>
        /// </summary>
        /// <returns>A localized string showing the location of the error</returns>
        public string ErrorLocation {
            get {
                if (errorLocation == null) {
                    // GetErrorLocation returns an empty string rather than null when no location
                    // is known, so that result is cached as well.
                    errorLocation =  GetErrorLocation();
                }
                return errorLocation;
            }
           
        }

        /// <summary>
        /// Gets an additional string of usd errors, localized if possible.
        /// </summary>
        public string USMErrors {
            get {
                if (usmErrors == null) {
                    // One block per entry of Error.Errors, each titled with the item's subject,
                    // its folder's name or the raw key.
                    usmErrors =  GetUSMErrors();
                }
                return usmErrors;
            }
        }

        /// <summary>
        /// Gets an additional string of the last made USM call which lead to the error
        /// </summary>
        public string LastUSMCall {
            get {
                if (lastUSMCall == null) {
                    // Holds an empty string when there is no last USM call or formatting it
                    // failed.
                    lastUSMCall = GetLastUSMCall();
                }
                return lastUSMCall;
            }
        }

        /// <summary>
        /// Gets a parsed list of OXErrors if available
        /// </summary>
        public List<Error.OXError> OXErrors {
            get {
                if (oxErrors == null) {
                    // ExtractOXErrors always returns a list, possibly empty, so extraction and
                    // duplicate removal run once per wrapper.
                    oxErrors =  ExtractOXErrors();
                }
                return oxErrors;
            }
        }


        /// <summary>
        /// Gets a string of technical error details for logging
        /// </summary>
        public string ErrorDetails {
            get {
                if (errorDetails == null) {
                    // GetErrorDetails reads USMErrors and LastUSMCall, so reading this property
                    // also fills those two caches.
                    errorDetails = GetErrorDetails();
                }
                return errorDetails;
            }
        }

        /// <summary>
        /// Gets a string of cvt error details for logging
        /// </summary>
        public string CVTError {
            get {
                // Computed only when the code passes the CVT mask test. For other codes, or with
                // no error, this stays null and the check repeats on each read.
                if (cvtError == null && Error != null && Is_CVT_ERROR(Error.Code)) {
                    cvtError = GetCVTError(Error.Code);
                }
                return cvtError;
            }
        }
        
        /// <summary>
        /// Gets whether the code is <value>SVC_NO_ADD_FROM_OUTLOOK</value>
        /// </summary>
        public bool HasNoResolutions {
            get {
                if (!hasNoResolutions.HasValue) {
                    // False when there is no error; otherwise true only for the exact
                    // SVC_NO_ADD_FROM_OUTLOOK code.
                    hasNoResolutions = null != Error && MAPI.SVC_NO_ADD_FROM_OUTLOOK == Error.Code;
                }
                
                return hasNoResolutions.Value;
            }

        }
        #endregion

        #region construction

        /// <summary>
        /// Stores the error as given and builds no text, so construction does no Outlook lookup or
        /// JSON work.
        /// </summary>
        public ErrorWrapper(Error error) {
            this.error = error;
        }

        #endregion

        #region ErrorDetails

        /// <summary>
        /// Returns a string containing technical error details.
        /// </summary>
        private string GetErrorDetails() {
            // Assembles log details as paragraphs separated by blank lines: USM errors, the last
            // USM call, the HTTP status text, then one code-specific description. Unlike the
            // properties, it reads error.CodeHex without a null check, so it expects a wrapper
            // built with a non-null Error.
            StringBuilder errorDetails = new StringBuilder();

            // append USM errors
            if (!String.IsNullOrEmpty(USMErrors)) {
                errorDetails.AppendLine(USMErrors.Trim()).AppendLine();
            }
            // append last usm call
            if (!string.IsNullOrEmpty(LastUSMCall)) {
                errorDetails.AppendLine(LastUSMCall.Trim()).AppendLine();
            }

            // append http status
            if (!string.IsNullOrEmpty(error.CodeHex) && Is_USM_E_HTTPSTATUS(error.Code)) {
                try {
                    // Uses the last three characters of the hex code as the HTTP status key. For
                    // an 8-character CodeHex these are the characters at indexes 5 to 7. A string
                    // shorter than three characters throws, and the exception is only logged.
                    string httpCode = error.CodeHex.Substring(error.CodeHex.Length - 3);
                    string httpMessage = I18nStrings.GetResourceString("Error_USM_E_HTTPSTATUS_" + httpCode);
                    // If the resource lookup yields null or empty text, no HTTP paragraph is
                    // added.
                    if (!String.IsNullOrEmpty(httpMessage)) {
                        errorDetails.AppendLine(httpMessage.Trim()).AppendLine();
                    }
                } catch (Exception ex) {
                    Tools.LogException(ex, "error getting http error");
                }
            } 

            // no private calendar
            if (MAPI.CVT_E_NO_PRIVATE_PARTICIPANTS == Error.Code ) {
                errorDetails.AppendLine(ZenneNor.Properties.Resources.Error_CVT_E_NO_PRIVATE_PARTICIPANTS_Description);
            } else if (MAPI.SVC_NO_ADD_FROM_OUTLOOK == error.Code) {
                errorDetails.AppendLine(ZenneNor.Properties.Resources.Error_SVC_NO_ADD_FROM_OUTLOOK);
            }

            // Trim drops the blank line left after the last paragraph.
            return errorDetails.ToString().Trim();
        }

        #endregion


        /// <summary>
        /// Examines the Reply to extract a localized message for the given encoded exceptions.
        /// </summary>
        private string GetMessage() {
            // Sources are tried until one yields non-empty text: the only OX error, a
            // code-specific text, the USM code table, the code description or generic text with
            // the hex code, and finally the bare generic message.
            string message = string.Empty;
            // Reading OXErrors triggers the extraction. The OX text is used only when exactly one
            // error was found; with none or several, the code-based texts below apply.
            if (OXErrors != null && 1 == OXErrors.Count) {
                message = GetOXErrorMessage(OXErrors[0], false);
            }
            // A zero code skips every code-specific branch. The CVT test runs first, so a code
            // that passes both masks, such as 0x800F8001, gets the CVT text rather than the HTTP
            // text.
            if (String.IsNullOrEmpty(message) && 0 != error.Code) {
                if (Is_CVT_ERROR(error.Code)) {
                    message = GetCVTError(error.Code);
            } else if (Is_USM_E_HTTPSTATUS( error.Code ) && !string.IsNullOrEmpty(error.CodeHex)) {
                try {
                    // The HTTP case shows "HTTP" plus the last three hex characters. A too-short
                    // CodeHex is logged and leaves the message empty for the later fallbacks.
                    string httpCode = error.CodeHex.Substring(error.CodeHex.Length - 3);                    
                    message = String.Format("HTTP {0}", httpCode );
                } catch ( Exception ex ) {
                    Tools.LogException( ex, "Error getting http status" );
                }
                } else if (MAPI.SVC_NO_ADD_FROM_OUTLOOK == error.Code) {
                        message = String.Format("{0} ({1})", ZenneNor.Properties.Resources.ErrorAddingService, error.CodeHex);
                }
            }
            if (String.IsNullOrEmpty(message)) {
                try {
                    // Cast to uint to match the USM constants in Get_USM_E. An unknown code yields
                    // null there, and the message stays empty.
                    uint code = (uint) error.Code;
                
                    string errorMessage = Get_USM_E(code);
                    if ( !string.IsNullOrEmpty( errorMessage ) ) {
                        message = String.Format("{0} ({1})", errorMessage.Trim(), error.CodeHex );
                    }
                } catch (Exception ex) {
                    Tools.LogException(ex, "error getting USM message from errorcode");
                }
            }
            if (String.IsNullOrEmpty(message) && !string.IsNullOrEmpty(error.CodeHex)) {
                // A CodeDescription from the error is preferred over the generic text. Both get
                // the hex code in parentheses.
                if (error.CodeDescription != null) {
                    message = String.Format("{0} ({1})", error.CodeDescription.Trim(), error.CodeHex );
                } else {
                    message = String.Format("{0} ({1})", Properties.Resources.GenericErrorMessage, error.CodeHex );
                }
            }

            if (!String.IsNullOrEmpty(message)) {
                return message;
            }

            // Reached when no source produced text, for example when the code is unknown and
            // CodeHex is empty.
            return Properties.Resources.GenericErrorMessage;
        }

        #region Static Helpers

        /// <summary>
        /// Maps a known USM result code to its localized text. Any other code gives null, which
        /// GetMessage treats as no match.
        /// </summary>
        private static string Get_USM_E(uint code) {
            switch (code) {
            case USM.USM_E_OXSERVER: 
                return ZenneNor.Properties.Resources.Error_USM_E_OXSERVER;
            case USM.USM_E_DATABASE:
                return ZenneNor.Properties.Resources.Error_USM_E_DATABASE;
            case USM.USM_E_INTERNAL:
                return ZenneNor.Properties.Resources.Error_USM_E_INTERNAL;
            case USM.USM_E_ACCESS:
                return ZenneNor.Properties.Resources.Error_USM_E_ACCESS;
            case USM.USM_E_BADSESSIONID:
                return ZenneNor.Properties.Resources.Error_USM_E_BADSESSIONID;
            case USM.USM_E_BADUUID:
                return ZenneNor.Properties.Resources.Error_USM_E_BADUUID;
            case USM.USM_E_BADARGS:
                return ZenneNor.Properties.Resources.Error_USM_E_BADARGS;
            case USM.USM_E_SYNCFAILED:
                return ZenneNor.Properties.Resources.Error_USM_E_SYNCFAILED;
            case USM.USM_E_BADREQUEST:
                return ZenneNor.Properties.Resources.Error_USM_E_BADREQUEST;
            case USM.USM_E_BADSYNCID:
                return ZenneNor.Properties.Resources.Error_USM_E_BADSYNCID;
            case USM.USM_E_BADVERSION:
                return ZenneNor.Properties.Resources.Error_USM_E_BADVERSION;
            case USM.USM_E_FOLDERDELETED:
                return ZenneNor.Properties.Resources.Error_USM_E_FOLDERDELETED;
            case USM.USM_E_BADUID:
                return ZenneNor.Properties.Resources.Error_USM_E_BADUID;
            case USM.USM_E_BADTIME:
                return ZenneNor.Properties.Resources.Error_USM_E_BADTIME;
            case USM.USM_E_BADREPLY: 
                return ZenneNor.Properties.Resources.Error_USM_E_BADREPLY; 
            case USM.USM_E_HADERRORS:
                return ZenneNor.Properties.Resources.Error_USM_E_HADERRORS;
            case USM.USM_E_EMPTYREPLY:
                return ZenneNor.Properties.Resources.Error_USM_E_EMPTYREPLY;
            }
            

            return null;
        }

        #endregion

        #region Extract Errors

        /// <summary>
        /// Returns a List of parsed <see cref="Error.OXError"/>s from the given Reply
        /// </summary>
        private List<Error.OXError> ExtractOXErrors() {
            // Collects OX errors from every USM error entry and from the last call's reply. Each
            // is either embedded directly or parsed from the ErrorDetails JSON. Duplicates are
            // then removed by ErrorId, keeping the first occurrence.
            List<Error.OXError> oxErrors = new List<Error.OXError>();

            try {
                Dictionary<string, Error.USMError> usmErrors = error.Errors;
                
                if (usmErrors != null && 0 < usmErrors.Count) {

                    foreach (var usmError in usmErrors) {
                        // Only OX errors that carry error text are kept; one whose Error is null
                        // is ignored.
                        if (usmError.Value.OXError != null && usmError.Value.OXError.Error != null) {
                            oxErrors.Add(usmError.Value.OXError);
                        }
                        if (usmError.Value.ErrorDetails != null) {
                            Error.OXError oxError = null;
                            try {
                                // ErrorDetails may hold other JSON, such as a Java exception. A
                                // failed conversion is dropped silently, and a result without
                                // Error text is not added.
                                oxError = JsonFx.Json.JsonReader.CoerceType<Error.OXError>(usmError.Value.ErrorDetails);
                            } catch {
                                // silent
                            }
                            if (oxError != null && oxError.Error != null) {
                                oxErrors.Add(oxError);
                            }
                        }
                    }
                }

                // The last call's reply is searched as well, so the same OX error can appear here
                // and in an entry. The duplicate pass below removes the second copy.
                if (error.LastUSMCall != null && error.LastUSMCall.Reply != null) {

                    var reply = error.LastUSMCall.Reply;
                    if (reply.OXError != null && reply.OXError.Error != null) {
                        oxErrors.Add(reply.OXError);
                    }
                    if (reply.ErrorDetails != null) {
                        Error.OXError oxError = null;
                        try {
                            oxError = JsonFx.Json.JsonReader.CoerceType<Error.OXError>(reply.ErrorDetails);
                        } catch {
                            // silent
                        }
                        if (oxError != null && oxError.Error != null) {
                            oxErrors.Add(oxError);
                        }
                    }
                }
            } catch (Exception ex) {
                // An exception here is only logged. Errors gathered before it are still
                // deduplicated and returned.
                Tools.LogException(ex, "error extracting OX errors");
            }

            { // remove duplicates
                // Quadratic pass that keeps the first error for each ErrorId, compared with ==, so
                // collection order decides which copy survives.
                List<Error.OXError> realOxErrors = new List<Error.OXError>();
                foreach (var oxError in oxErrors) {
                    var isDuplicate = false;

                    foreach (var realOxError in realOxErrors) {
                        if (oxError.ErrorId == realOxError.ErrorId) {
                            isDuplicate = true;
                            break;
                        }
                    }

                    if (!isDuplicate) {
                        realOxErrors.Add(oxError);
                    }
                }

                return realOxErrors;
            }
        }

        /// <summary>
        /// Verifies the given uuid denotes either a 
        /// folder or a message and formats a textual representation of it.
        /// </summary>
        private static string GetMessageTitle(string uuid) {
            // Looks up the Outlook item and reads its Subject through late-bound reflection, so
            // any item type with that property works. A failed lookup or read is logged and yields
            // null, which GetUSMErrors takes as "not a message".
            string title = null;
            object item = null;
            try {
                // verify item exists and get some info about the message
                item = Utils.GetItem( uuid );
                title = item.GetType().InvokeMember("Subject", System.Reflection.BindingFlags.GetProperty, null, item, null) as string;                                    	
            } catch (Exception ex) {
                Tools.LogException(ex, "error getting title from uuid");
            } finally {
                // Released in finally so the COM reference is freed even when reading the subject
                // throws.
                Utils.ReleaseComObject(item);
            }
            
            return title;
        }

        /// <summary>
        /// Resolves the uuid as a folder and returns its display name. If the lookup fails, the
        /// error is logged and null is returned.
        /// </summary>
        private static string GetFolderTitle(string uuid) {
            string title = null;
            OXSimpleFolder simpleFolder = null;
            try {
                // verify item exists and get some info about the message
                simpleFolder = Utils.GetSimpleFolder( uuid );
                title = simpleFolder.DisplayName;                                    	
            } catch (Exception ex) {
                Tools.LogException(ex, "error getting title from uuid");
            } finally {
                simpleFolder = null;
            }

            return title;
        }

        /// <summary>
        /// Returns a formatted string containing the OX error message, code and errorId
        /// </summary>
        /// <param name="oxError"></param>
        /// <param name="appendCodeAndID">Whether code and Id should be apended</param>
        private static string GetOXErrorMessage(Error.OXError oxError, bool appendCodeAndID) {
            // With appendCodeAndID the text becomes "message (code, id)"; without it, only the
            // message with its parameters filled in. If filling in parameters throws, the raw
            // Error text is returned. A null error, or null error text, gives an empty string.
            if ( oxError != null && oxError.Error != null) {
                try {
                    if (appendCodeAndID) {
                        return string.Format("{0} ({1}, {2})", OXException.ReplaceParams(oxError.Error, oxError.ErrorParams), oxError.Code, oxError.ErrorId);
                    } else {
                        return OXException.ReplaceParams(oxError.Error, oxError.ErrorParams);
                    }
                } catch (Exception ex) {
                    Tools.LogException(ex, "error extracting ox error message");
                }
                return oxError.Error;
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts the given <see cref="Error.USMError"/>
        /// </summary>
        private static string GetUSMError(Error.USMError usmError) {
            
            // Builds one item's text in up to four parts: a localized status line, the USM message
            // with its code, the OX error, and decoded details not already contained in the text.
            // A null USM error gives an empty string.
            StringBuilder errorMessage = new StringBuilder();
            if (usmError != null) {

                // Only positive statuses are looked up, and a status not listed adds nothing. When
                // details exist, the status line ends in " - " and a line break; otherwise it ends
                // in just a line break.
                if (0 < usmError.ErrorStatus) {
                    switch (usmError.ErrorStatus) {
                        case USM.STATUS_DEST_FOLDER_NOT_EXISTS:
                            errorMessage.Append(ZenneNor.Properties.Resources.Error_USM_STATUS_DEST_FOLDER_NOT_EXISTS);
                            errorMessage.AppendLine(usmError.ErrorDetails != null ? " - " : string.Empty);
                            break;
                        case USM.STATUS_NO_DELETE_RIGHTS:
                            errorMessage.Append(ZenneNor.Properties.Resources.Error_USM_STATUS_NO_DELETE_RIGHTS);
                            errorMessage.AppendLine(usmError.ErrorDetails != null ? " - " : string.Empty);
                            break;
                        case USM.STATUS_NO_OWN_DELETE_RIGHTS:
                            errorMessage.Append(ZenneNor.Properties.Resources.Error_USM_STATUS_NO_OWN_DELETE_RIGHTS);
                            errorMessage.AppendLine(usmError.ErrorDetails != null ? " - " : string.Empty);
                            break;
                        case USM.STATUS_NO_WRITE_ACCESS_RIGHTS:
                            errorMessage.Append(ZenneNor.Properties.Resources.Error_USM_STATUS_NO_WRITE_ACCESS_RIGHTS);
                            errorMessage.AppendLine(usmError.ErrorDetails != null ? " - " : string.Empty);
                            break;
                        case USM.STATUS_SOURCE_FOLDER_NOT_EXISTS:
                            errorMessage.Append(ZenneNor.Properties.Resources.Error_USM_STATUS_SOURCE_FOLDER_NOT_EXISTS);
                            errorMessage.AppendLine(usmError.ErrorDetails != null ? " - " : string.Empty);
                            break;
                        case USM.STATUS_UNKNOWN_UUID:
                            errorMessage.Append(ZenneNor.Properties.Resources.Error_USM_STATUS_UNKNOWN_UUID);
                            errorMessage.AppendLine(usmError.ErrorDetails != null ? " - " : string.Empty);
                            break;
                        case USM.STATUS_NO_CREATE_PERMISSION:
                            errorMessage.Append(ZenneNor.Properties.Resources.Error_USM_STATUS_NO_CREATE_PERMISSION);
                            errorMessage.AppendLine(usmError.ErrorDetails != null ? " - " : string.Empty);
                            break;
                        case USM.STATUS_NO_CHANGE_PERMISSION:
                            errorMessage.Append(ZenneNor.Properties.Resources.Error_USM_STATUS_NO_CHANGE_PERMISSION);
                            errorMessage.AppendLine(usmError.ErrorDetails != null ? " - " : string.Empty);
                            break;
                        case USM.STATUS_NO_DELETE_PERMISSION:
                            errorMessage.Append(ZenneNor.Properties.Resources.Error_USM_STATUS_NO_DELETE_PERMISSION);
                            errorMessage.AppendLine(usmError.ErrorDetails != null ? " - " : string.Empty);
                            break;
                        case USM.STATUS_PIM_ATTACHMENT_CREATION_FAILED:
                            errorMessage.Append(ZenneNor.Properties.Resources.Error_USM_STATUS_PIM_ATTACHMENT_CREATION_FAILED);
                            errorMessage.AppendLine(usmError.ErrorDetails != null ? " - " : string.Empty);
                            break;
                    }
                }
                if (!string.IsNullOrEmpty(usmError.ErrorMessage)) {
                    // The code is shown as eight upper-case hex digits, so 26 becomes 0x0000001A.
                    // A colon joins it to the OX error that follows.
                    errorMessage.AppendFormat("{0} (0x{1})", usmError.ErrorMessage, usmError.ErrorCode.ToString("X8"));
                    if (usmError.OXError != null) {
                        errorMessage.Append(": ");
                    }
                }
                if (usmError.OXError != null) {
                    try {
                        // If filling in the OX parameters throws, the raw OX error text is
                        // appended instead.
                        errorMessage.AppendFormat("{0} ({1}, {2})", OXException.ReplaceParams(usmError.OXError.Error, usmError.OXError.ErrorParams), usmError.OXError.Code, usmError.OXError.ErrorId).AppendLine();
                    } catch(Exception ex) {
                        Tools.LogException(ex, "Error constructing error message");
                        errorMessage.Append(usmError.OXError.Error).AppendLine();
                    }
                }


                // The decoded details are skipped when DecodeErrorDetails returns an empty string,
                // because every string contains the empty string. They are also skipped when the
                // same text was already added, for example as the OX error above.
                if (usmError.ErrorDetails != null) {
                    // try to decode java exception if present 
                    string details = DecodeErrorDetails(usmError.ErrorDetails);
                    
                    // only append when not already included
                    if (details != null && !errorMessage.ToString().Contains(details)) {
                        errorMessage.AppendLine(details.Trim());
                    }
                }
            }

            // Trim removes the trailing line break of the last part.
            return errorMessage.ToString().Trim();
        }

        #endregion

        #region helpers

        /// <summary>
        /// Maps the sync phase in which the error happened to a localized text. Any state not
        /// listed falls back to the SST_NOTHING text.
        /// </summary>
        public static string GetSyncStateError(SYTENOR.SYNCSTATE state) {
            switch (state) {
                case SYTENOR.SYNCSTATE.SST_BEGINCYCLE:
                    return ZenneNor.Properties.Resources.Error_SST_BEGINCYCLE;
                case SYTENOR.SYNCSTATE.SST_CONNECTING:
                    return ZenneNor.Properties.Resources.Error_SST_CONNECTING;
                case SYTENOR.SYNCSTATE.SST_FOLDER_EXPORT:
                    return ZenneNor.Properties.Resources.Error_SST_FOLDER_EXPORT;
                case SYTENOR.SYNCSTATE.SST_FOLDER_IMPORT:
                    return ZenneNor.Properties.Resources.Error_SST_FOLDER_IMPORT;
                case SYTENOR.SYNCSTATE.SST_FOLDERCONTENTS_EXPORT:
                    return ZenneNor.Properties.Resources.Error_SST_FOLDERCONTENTS_EXPORT;
                case SYTENOR.SYNCSTATE.SST_FOLDERCONTENTS_IMPORT:
                    return ZenneNor.Properties.Resources.Error_SST_FOLDERCONTENTS_IMPORT;
                case SYTENOR.SYNCSTATE.SST_FOLDERCREATES_EXPORT:
                    return ZenneNor.Properties.Resources.Error_SST_FOLDERCREATES_EXPORT;
                case SYTENOR.SYNCSTATE.SST_FOLDERHIERARCHY_EXPORT:
                    return ZenneNor.Properties.Resources.Error_SST_FOLDERHIERARCHY_EXPORT;
                case SYTENOR.SYNCSTATE.SST_FOLDERHIERARCHY_IMPORT:
                    return ZenneNor.Properties.Resources.Error_SST_FOLDERHIERARCHY_IMPORT;
                case SYTENOR.SYNCSTATE.SST_GROUPS_IMPORT:
                    return ZenneNor.Properties.Resources.Error_SST_GROUPS_IMPORT;
                case SYTENOR.SYNCSTATE.SST_INITIAL_IMPORT:
                    return ZenneNor.Properties.Resources.Error_SST_INITIAL_IMPORT;
                case SYTENOR.SYNCSTATE.SST_LOGIN:
                    return ZenneNor.Properties.Resources.Error_SST_LOGIN;
                case SYTENOR.SYNCSTATE.SST_MESSAGE_EXPORT:
                    return ZenneNor.Properties.Resources.Error_SST_MESSAGE_EXPORT;
                case SYTENOR.SYNCSTATE.SST_MESSAGE_IMPORT:
                    return ZenneNor.Properties.Resources.Error_SST_MESSAGE_IMPORT;
                case SYTENOR.SYNCSTATE.SST_MESSAGEMOVES_EXPORT:
                    return ZenneNor.Properties.Resources.Error_SST_MESSAGEMOVES_EXPORT;
                case SYTENOR.SYNCSTATE.SST_NOTHING:
                    return ZenneNor.Properties.Resources.Error_SST_NOTHING;
                case SYTENOR.SYNCSTATE.SST_OUTGOING:
                    return ZenneNor.Properties.Resources.Error_SST_OUTGOING;
                case SYTENOR.SYNCSTATE.SST_POLL:
                    return ZenneNor.Properties.Resources.Error_SST_POLL;
                case SYTENOR.SYNCSTATE.SST_RESOURCES_IMPORT:
                    return ZenneNor.Properties.Resources.Error_SST_RESOURCES_IMPORT;
                default:
                    return ZenneNor.Properties.Resources.Error_SST_NOTHING;
            }
        }

        public static bool Is_CVT_ERROR( long errorCode ) {
            // True only if every bit of the mask is set. For example, 0x800F1234 & 0x800F0000
            // equals the mask and passes, while 0x80070000 lacks bits and fails. Codes with extra
            // bits set also pass.
            return 0x800F0000L == ( errorCode & 0x800F0000L );
        }

        private static string GetCVTError( long errorCode ) {
            // Unknown CVT codes fall through to a formatted text with the code in lower-case hex,
            // so 0x800F1234 appears as "800f1234".
            uint code = (uint)errorCode;
            if (MAPI.CVT_E_CAL_NOT_SUPPORTED == code) {
                return ZenneNor.Properties.Resources.Error_CVT_E_CAL_NOT_SUPPORTED;
            }
            if (MAPI.CVT_E_CRASH == code) {
                return ZenneNor.Properties.Resources.Error_CVT_E_CRASH;
            }
            if (MAPI.CVT_E_NO_PRIVATE_PARTICIPANTS == code) {
                return ZenneNor.Properties.Resources.Error_CVT_E_NO_PRIVATE_PARTICIPANTS;
            }
            if (MAPI.CVT_E_NO_SLIDING_TASK == code) {
                return ZenneNor.Properties.Resources.Error_CVT_E_NO_SLIDING_TASK;
            }
            if (MAPI.CVT_E_NO_WEEKDAYS == code) {
                return ZenneNor.Properties.Resources.Error_CVT_E_NO_WEEKDAYS;
            }
            if (MAPI.CVT_E_PROFILE_CONFIG_FAIL == code) {
                return ZenneNor.Properties.Resources.Error_CVT_E_PROFILE_CONFIG_FAIL;
            }
            return string.Format(ZenneNor.Properties.Resources.Error_CVT_UNKNOWN, code.ToString( "x"));
        }

        public static bool Is_USM_E_HTTPSTATUS( long errorCode ) {
            // Same all-bits test as Is_CVT_ERROR with a different mask; for example, 0x800D8123
            // passes. Callers then read the HTTP status from the last three hex characters of
            // CodeHex.
            return 0x800D8000L == ( errorCode & 0x800D8000L );
        }

        /// <summary>
        /// Formats the reply of a USM call as a status text, optionally followed by details on a
        /// new line. A null call or reply, or an OK status, gives an empty string.
        /// </summary>
        private static string GetUSMCall( Error.USMCall usmCall ) {
            if ( usmCall != null && usmCall.Reply != null ) {

                // check last usm call for http code 
                if ( 0x0018000B == usmCall.Reply.ErrorCode && !string.IsNullOrEmpty( usmCall.Reply.ErrorMessage ) ) {

                    try {
                        // check error message
                        string httpStatus = System.Text.RegularExpressions.Regex.Match( usmCall.Reply.ErrorMessage, @"http status code (\d+) received" ).Groups[1].Value;

                        if ( !string.IsNullOrEmpty( httpStatus ) ) {

                            string strResource = "Error_USM_E_HTTPSTATUS_" + httpStatus;

                            string strMessage = I18nStrings.GetResourceString( strResource );

                            if ( !string.IsNullOrEmpty( strMessage ) ) {
                                return strMessage;
                            }
                        }

                    } catch ( Exception ex ) {
                        Tools.LogException( ex, "Error getting http status code" );
                    }
                }

                // Default text for statuses not in the switch, formatted with the raw status. The
                // reply's error message serves as details unless the OX server case replaces it.
                string strError = string.Format( ZenneNor.Properties.Resources.Error_USM_UNKNOWN_STATUS, usmCall.Reply.Status );
                string strErrorDetails = usmCall.Reply.ErrorMessage;

                switch ( usmCall.Reply.Status ) {
                    case USM.STATUS_ACCESS:
                    strError = ZenneNor.Properties.Resources.Error_USM_E_ACCESS;
                    break;
                    case USM.STATUS_BADREQUEST:
                    strError = ZenneNor.Properties.Resources.Error_USM_E_BADREQUEST;
                    break;
                    case USM.STATUS_DATABASE:
                    strError = ZenneNor.Properties.Resources.Error_USM_E_DATABASE;
                    break;
                    case USM.STATUS_INTERNAL:
                    strError = ZenneNor.Properties.Resources.Error_USM_E_INTERNAL;
                    break;
                    case USM.STATUS_OXSERVER:
                    strError = ZenneNor.Properties.Resources.Error_USM_E_OXSERVER;
                    // For OX server failures, the details become the OX error with its code and
                    // id, or the decoded ErrorDetails when no OX error is attached. If formatting
                    // throws, the reply's own message stays as the details.
                    if ( usmCall.Reply.OXError != null ) {
                        try {
                            strErrorDetails = String.Format( "{0} ({1}, {2})", OXException.ReplaceParams( usmCall.Reply.OXError.Error, usmCall.Reply.OXError.ErrorParams ), usmCall.Reply.OXError.Code, usmCall.Reply.OXError.ErrorId );
                        } catch ( Exception ex ) {
                            Tools.LogException( ex, "Error constructing error message" );
                        }
                    } else if ( usmCall.Reply.ErrorDetails != null ) {
                        string errorDetails = DecodeErrorDetails( usmCall.Reply.ErrorDetails );
                        if ( !string.IsNullOrEmpty( errorDetails ) ) {
                            strErrorDetails = errorDetails;
                        }
                    } 
                    break;
                    case USM.STATUS_OK:
                        return string.Empty;
                    case USM.STATUS_SYNCFAILED:
                        strError = ZenneNor.Properties.Resources.Error_USM_E_SYNCFAILED;
                    break;
                    case USM.STATUS_BADSESSION:
                        strError = ZenneNor.Properties.Resources.Error_USM_E_BADSESSIONID;
                    break;
                    case USM.STATUS_NOSYNCID:
                        strError = ZenneNor.Properties.Resources.Error_USM_E_BADSYNCID;
                    break;
                    case USM.STATUS_BADUUID:
                        strError = ZenneNor.Properties.Resources.Error_USM_E_BADUUID;
                    break;
                    case USM.STATUS_NOSYNC:
                        strError = ZenneNor.Properties.Resources.Error_USM_E_BADVERSION;
                    break;
                    case USM.STATUS_BADARGS:
                        strError = ZenneNor.Properties.Resources.Error_USM_E_BADARGS;
                    break;
                    case USM.STATUS_FOLDER:
                        strError = ZenneNor.Properties.Resources.Error_USM_E_FOLDERDELETED;
                    break;
                    case USM.STATUS_BADUID:
                        strError = ZenneNor.Properties.Resources.Error_USM_E_BADUID;
                    break;
                    case USM.STATUS_BADTIME:
                        strError = ZenneNor.Properties.Resources.Error_USM_E_BADTIME;
                    break;
                    case USM.STATUS_TRUNC:
                        strError = ZenneNor.Properties.Resources.Error_USM_E_SUCCESS_TRUNC;
                    break;
                }

                // Details are appended whenever they are non-null, so an empty message still adds
                // a line break after the status text.
                if ( strErrorDetails != null ){
                    return string.Format( "{0}{1}{2}", strError, Environment.NewLine, strErrorDetails );
                }

                return strError;
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Tries the details first as an OX error, accepted only when it has a Code. Otherwise it
        /// tries them as a Java exception and walks its Cause chain, writing one line per level
        /// from the message or, failing that, the exception object. Anything undecodable gives an
        /// empty string, never null.
        /// </summary>
        private static string DecodeErrorDetails( object errorDetails ) {
            StringBuilder undecodedText = new StringBuilder();

            try {
                Error.OXError oxError = null;
                try {
                    oxError = JsonFx.Json.JsonReader.CoerceType<Error.OXError>( errorDetails );
                } catch { // silent
                }

                if ( oxError != null && oxError.Code != null ) {
                    undecodedText.AppendFormat( "{0} ({1}, {2})", OXException.ReplaceParams( oxError.Error, oxError.ErrorParams ), oxError.Code, oxError.ErrorId );
                } else {
                    Error.JavaException exception = null;
                    try {
                        exception = JsonFx.Json.JsonReader.CoerceType<Error.JavaException>( errorDetails );
                    } catch { // silent
                    }

                    if ( exception != null ) {
                        do {
                            if ( !string.IsNullOrEmpty( exception.ExceptionMessage ) ) {
                                undecodedText.AppendLine( exception.ExceptionMessage );
                            } else if ( exception.Exception != null ) {
                                undecodedText.AppendLine( exception.Exception.ToString() );
                            }
                            exception = exception.Cause;
                        } while( exception != null );
                    }
                }
            } catch ( Exception ex ) {
                Tools.LogException(ex, "Error constructing error message from errorDetails field");
            }
            return undecodedText.ToString();
        }

        #endregion

        #region helpers

        /// <summary>
        /// Reading error.State is guarded, so any failure, including a null error, falls back to
        /// SST_NOTHING.
        /// </summary>
        private string GetSyncStateError() {
            SYTENOR.SYNCSTATE state = SYTENOR.SYNCSTATE.SST_NOTHING;
            try {
                state = error.State;
            } catch (Exception ex) {
                Tools.LogException(ex, "error getting sync state");
            }

            return GetSyncStateError(state);
        }

        /// <summary>
        /// Joins up to three entries in this order: the source folder path, the destination folder
        /// path and the message location, with a blank line after the message. With no location
        /// data the result is an empty string.
        /// </summary>
        private string GetErrorLocation() {
            var sb = new StringBuilder();
            
            if (error.ErroneousFolder != null) {
                sb.Append(ZenneNor.Properties.Resources.ErrorLocationFolder).Append(" ").Append(error.ErroneousFolder.Path);
                sb.AppendLine();
            }
            if (error.FolderDestination != null) {
                sb.Append(ZenneNor.Properties.Resources.ErrorLocationDestinationFolder).Append(" ").Append(error.FolderDestination.Path);
                sb.AppendLine();
            }
            if (error.ErroneousMessage != null) {
                sb.AppendLine(GetErrorLocation(error.ErroneousMessage));
                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// "Appointment/Meeting/Contact/Task/Mail/Message" and the message's path; the kind comes
        /// from the Outlook item, found by entry id or UUID.
        /// </summary>
        public static string GetErrorLocation(Error.Message message) {
            string prefix = ZenneNor.Properties.Resources.ErrorLocationMessage;
            object item = null;
            try {
                // Looks the item up by entry id when one is present, otherwise by UUID.
                item = Utils.GetItem(!string.IsNullOrEmpty(message.EntryID) ? message.EntryID : message.UUID);
                if (item is Microsoft.Office.Interop.Outlook.AppointmentItem) {
                    // An appointment that is not a meeting gets the appointment label; any other
                    // meeting status counts as a meeting.
                    prefix = Microsoft.Office.Interop.Outlook.OlMeetingStatus.olNonMeeting == ((Microsoft.Office.Interop.Outlook.AppointmentItem)item).MeetingStatus
                        ? ZenneNor.Properties.Resources.ErrorLocationAppointment : ZenneNor.Properties.Resources.ErrorLocationMeeting;
                } else if (item is Microsoft.Office.Interop.Outlook.ContactItem) {
                    prefix = ZenneNor.Properties.Resources.ErrorLocationContact;
                } else if (item is Microsoft.Office.Interop.Outlook.TaskItem) {
                    prefix = ZenneNor.Properties.Resources.ErrorLocationTask;
                } else if (item is Microsoft.Office.Interop.Outlook.MailItem) {
                    prefix = ZenneNor.Properties.Resources.ErrorLocationMail;
                }
            } catch (Exception ex) {
                // On a failed lookup, or for other item types, the generic message label is kept,
                // so a label plus the message path is always returned.
                Tools.LogException(ex, "error getting the erroneous item");
            } finally {
                Utils.ReleaseComObject(item);
            }
            return string.Format("{0} {1}", prefix, message.Path);
        }

        private string GetLastUSMCall() {
            string lastUSMCall = string.Empty;
            if (error.LastUSMCall != null) {
                try {
                    // Any exception from GetUSMCall is logged and leaves the empty string.
                    lastUSMCall = GetUSMCall(error.LastUSMCall);
                } catch (Exception ex) {
                    Tools.LogException(ex, "error getting last usm call");
                }
            }
            return lastUSMCall;
        }

        private string GetUSMErrors() {

            var usmErrors = new StringBuilder();
            
            Dictionary<string, Error.USMError> errors = error.Errors;

            if (errors != null && 0 < errors.Count) {

                foreach (var usmerror in errors) {

                    // Each key is tried first as a message id, then as a folder id, and is finally
                    // shown as is.
                    var title = GetMessageTitle(usmerror.Key);
                    if (string.IsNullOrEmpty(title)) {
                        // resolve folder
                        title = GetFolderTitle(usmerror.Key);
                    }
                    if (string.IsNullOrEmpty(title)) {
                        title = usmerror.Key;
                    }
                    usmErrors.Append(title).AppendLine(":");
                    // Each entry becomes its title with a colon, its formatted text and a blank
                    // line. The final Trim removes the trailing blank line.
                    usmErrors.AppendLine(GetUSMError(usmerror.Value)).AppendLine();
                }
            }
            return usmErrors.ToString().Trim();
        }

        #endregion
    }
}
