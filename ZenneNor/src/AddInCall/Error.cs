using System;
using System.Collections.Generic;
using JsonFx.Json;

namespace ZenneNor.AddInCall
{
    /// <summary>
    /// Details of a sync error as sent from the script side; null fields with DefaultValue(null)
    /// are left out of the JSON.
    /// </summary>
    public class Error
    {
        [JsonName("code")]
        public long Code { get; set; }

        [JsonName("code_hex"), System.ComponentModel.DefaultValue(null)]
        public string CodeHex { get; set; }

        [JsonName("code_description"), System.ComponentModel.DefaultValue(null)]
        public string CodeDescription { get; set; }

        /// <summary>
        /// The raw number carries the state in JSON; State is the typed view of it.
        /// </summary>
        [JsonName("state")]
        public long JsonState { get; set; }

        [JsonIgnore]
        public SYTENOR.SYNCSTATE State
        {
            get
            {
                // The cast does not check the value, so unknown numbers come back as undefined
                // SYNCSTATE values.
                return (SYTENOR.SYNCSTATE)this.JsonState;
            }
            set
            {
                // Narrowed to int first, so states must fit in an int.
                this.JsonState = (int)value;
            }
        }

        [JsonName("state_description"), System.ComponentModel.DefaultValue(null)]
        public string StateDescription { get; set; }

        [JsonName("folder"), System.ComponentModel.DefaultValue(null)]
        public Folder ErroneousFolder { get; set; }

        [JsonName("folder_destination"), System.ComponentModel.DefaultValue(null)]
        public Folder FolderDestination { get; set; }

        [JsonName("message"), System.ComponentModel.DefaultValue(null)]
        public Message ErroneousMessage { get; set; }

        /// <summary>
        /// Keyed by a string the sender chooses; ErrorMail builds its duplicate id from the first
        /// key.
        /// </summary>
        [JsonName("errors"), System.ComponentModel.DefaultValue(null)]
        public Dictionary<string, USMError> Errors { get; set; }

        [JsonName("last_usm_call"), System.ComponentModel.DefaultValue(null)]
        public USMCall LastUSMCall { get; set; }

        #region inner class definitions

        #region JavaException

        /// <summary>
        /// Java exception chain; Cause nests the next exception and is null at the end.
        /// </summary>
        public class JavaException
        {
            [JsonName("cause")]
            public JavaException Cause { get; set; }

            [JsonName("exception")]
            public object Exception { get; set; }

            [JsonName("exception_message")]
            public string ExceptionMessage { get; set; }
        }

        #endregion

        #region OXError

        /// <summary>
        /// Error reported by the server; snake_case names follow the JSON keys.
        /// </summary>
        public class OXError
        {
            [JsonName("error")]
            public string Error { get; set; }

            [JsonName("error_params")]
            public object[] ErrorParams { get; set; }

            [JsonName("error_id")]
            public string ErrorId { get; set; }

            [JsonName("code")]
            public string Code { get; set; }

            [JsonName("category")]
            public int Category { get; set; }

            [JsonName("hard_conflict")]
            public bool Hard_conflict { get; set; }

            [JsonName("participants")]
            public object[] Participants { get; set; }

            [JsonName("confirmations")]
            public object[] Confirmations { get; set; }

            [JsonName("id")]
            public string Id { get; set; }

            [JsonName("folder_id")]
            public string Folder_id { get; set; }

            [JsonName("start_date")]
            public string Start_date { get; set; }

            [JsonName("end_date")]
            public string End_date { get; set; }

            [JsonName("title")]
            public string Title { get; set; }

            [JsonName("created_by")]
            public string Created_By { get; set; }
        }

        #endregion

        #region USMError

        /// <summary>
        /// Status codes for ErrorStatus, as sent by the server; 12 to 15 are not defined here.
        /// </summary>
        public class USMError
        {
            public const int STATUS_DEST_FOLDER_NOT_EXISTS = 1;
            public const int STATUS_SOURCE_FOLDER_NOT_EXISTS = 2;
            public const int STATUS_NO_WRITE_ACCESS_RIGHTS = 3;
            public const int STATUS_NO_DELETE_RIGHTS = 4;
            public const int STATUS_NO_OWN_DELETE_RIGHTS = 5;
            public const int STATUS_OTHER = 6;
            public const int STATUS_UNKNOWN_UUID = 7;
            public const int STATUS_NO_CREATE_PERMISSION = 8;
            public const int STATUS_NO_CHANGE_PERMISSION = 9;
            public const int STATUS_NO_DELETE_PERMISSION = 10;
            public const int STATUS_PIM_ATTACHMENT_CREATION_FAILED = 11;
            /// <summary>
            /// The jump from 11 to 16 is part of the protocol, so keep these numbers as they are.
            /// </summary>
            public const int STATUS_PIM_ATTACHMENT_CREATION_DENIED_COUNT = 16;
            public const int STATUS_PIM_ATTACHMENT_CREATION_DENIED_SIZE = 17;

            [JsonName("oxError")]
            public OXError OXError { get; set; }

            [JsonName("data")]
            public object Data { get; set; }

            [JsonName("errorMessage")]
            public string ErrorMessage { get; set; }

            [JsonName("errorCode")]
            public int ErrorCode { get; set; }

            [JsonName("errorStatus")]
            public int ErrorStatus { get; set; }

            [JsonName("errorDetails")]
            public object ErrorDetails { get; set; }
        }

        #endregion

        #region Folder

        /// <summary>
        /// Folder is found by entry id in Outlook and by UUID on the server; ErrorMail uses the
        /// UUID for its id.
        /// </summary>
        public class Folder
        {
            [JsonName("path"), System.ComponentModel.DefaultValue(null)]
            public string Path { get; set; }

            [JsonName("entryid"), System.ComponentModel.DefaultValue(null)]
            public string EntryID { get; set; }

            [JsonName("uuid"), System.ComponentModel.DefaultValue(null)]
            public string UUID { get; set; }
        }

        #endregion

        #region Message

        /// <summary>
        /// Same shape as Folder, but for the single faulty message.
        /// </summary>
        public class Message
        {
            [JsonName("path"), System.ComponentModel.DefaultValue(null)]
            public string Path { get; set; }

            [JsonName("entryid"), System.ComponentModel.DefaultValue(null)]
            public string EntryID { get; set; }

            [JsonName("uuid"), System.ComponentModel.DefaultValue(null)]
            public string UUID { get; set; }
        }

        #endregion

        #region USMCall

        /// <summary>
        /// The last server call made before the error, kept to help debugging.
        /// </summary>
        public class USMCall
        {
            [JsonName("func"), System.ComponentModel.DefaultValue(null)]
            public string Func { get; set; }

            [JsonName("argument"), System.ComponentModel.DefaultValue(null)]
            public object Argument { get; set; }

            /// <summary>
            /// Reply holds the parsed answer and ReplyString the raw text, so either may be null.
            /// </summary>
            [JsonName("reply"), System.ComponentModel.DefaultValue(null)]
            public USMResponse Reply { get; set; }

            [JsonName("reply_string"), System.ComponentModel.DefaultValue(null)]
            public string ReplyString { get; set; }
        }

        #endregion

        #region USMResponse

        public class USMResponse
        {
            /// <summary>
            /// Success STATUS
            /// </summary>
            public const int STATUS_SUCCESS = 1;

            /// <summary>
            /// An OX specific server error has occured
            /// </summary>
            public const int STATUS_OX_SERVER_ERROR = 2;

            /// <summary>
            /// A database error has occured
            /// </summary>
            public const int STATUS_DATABASE_ERROR = 3;

            /// <summary>
            /// Indicate an error in OX code's logic
            /// </summary>
            public const int STATUS_INTERNAL_ERROR = 4;

            /// <summary>
            /// Insufficient rights
            /// </summary>
            public const int STATUS_ACCESS_DENIED = 5;

            /// <summary>
            /// An unknown session identifier has been submitted in a login call
            /// </summary>
            public const int STATUS_UNKNOWN_SESSION = 6;

            /// <summary>
            /// The submitted uuid is not known, because e.g. the message has been removed by a concurrent client
            /// </summary>
            public const int STATUS_UNKNOWN_UUID = 7;

            /// <summary>
            /// A required parameter is missing or wrong.
            /// </summary>
            public const int STATUS_WRONG_OR_MISSING_PARAMETERS = 8;

            /// <summary>
            /// The requestd <see cref="SyncInit"/>/<see cref="SyncExit"/> pair has failed
            /// </summary>
            public const int STATUS_SYNC_FAILED = 9;

            /// <summary>
            /// The submitted request is bad, because straight contradictions could be detected, e.g. <see cref="SyncInit"/> with
            /// USMChangeFilter different to <see cref="USMChangeFilter.CHANGEFILTER_NONE"/> but state parameter set to
            /// <see cref="SYTENOR.SYNCSTATE_EMPTY"/>
            /// </summary>
            public const int STATUS_BAD_REQUEST = 10;

            /// <summary>
            /// An unknown sync id has been submitted in a <see cref="SYTENOR.FLAGSETGET"/>/<see cref="SYTENOR.SYNCSTATE_SETSTATUS"/>
            /// call.
            /// </summary>
            public const int STATUS_UNKNOWN_SYNCID = 11;

            /// <summary>
            /// The native Client does not support your sync version number
            /// </summary>
            public const int STATUS_UNSUPPORTED_VERSION = 12;

            /// <summary>
            /// A call was targeted at an unknown folder. Also sent, if a folder has vanished for some other reason (e.g. deleted).
            /// </summary>
            public const int STATUS_UNKNOWN_FOLDER = 13;

            /// <summary>
            /// A call was targeted at an unknown message. Also sent, if a message has vanished for some other reason (e.g. deleted)
            /// or if an existing message has been moved to a different place.
            /// </summary>
            public const int STATUS_UNKNOWN_UID = 14;

            /// <summary>
            /// The server couldn't process the call because the client sent a strange time
            /// </summary>
            public const int STATUS_BADTIME = 15;

            /// <summary>
            /// Temporary failure that might disappear within the next few seconds
            /// </summary>
            public const int STATUS_TRYAGAIN = 16;

            /// <summary>
            /// An output list has been truncated to cut its size down to some limit.
            /// </summary>
            public const int STATUS_SUCCESS_TRUNC = 17;

            /// <summary>
            /// Holds one of the STATUS_ constants above.
            /// </summary>
            [JsonName("status")]
            public int Status { get; set; }

            [JsonName("data")]
            public object Data { get; set; }

            [JsonName("errorCode")]
            public int ErrorCode { get; set; }

            [JsonName("errorMessage")]
            public string ErrorMessage { get; set; }

            [JsonName("errorDetails")]
            public object ErrorDetails { get; set; }

            [JsonName("oxError")]
            public OXError OXError { get; set; }
        }

        #endregion

        #endregion
    }
}
