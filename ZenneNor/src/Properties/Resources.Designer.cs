namespace ZenneNor.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZenneNor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

		internal static string AccessRightsForFolder
		{
			get
			{
				return ResourceManager.GetString("AccessRightsForFolder", resourceCulture);
			}
		}

		internal static System.Drawing.Icon active
		{
			get
			{
				object obj = ResourceManager.GetObject("active", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static string AdminHelpNeeded
		{
			get
			{
				return ResourceManager.GetString("AdminHelpNeeded", resourceCulture);
			}
		}

		internal static System.Drawing.Icon app
		{
			get
			{
				object obj = ResourceManager.GetObject("app", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static string ButtonTextAbort
		{
			get
			{
				return ResourceManager.GetString("ButtonTextAbort", resourceCulture);
			}
		}

		internal static string ButtonTextCancel
		{
			get
			{
				return ResourceManager.GetString("ButtonTextCancel", resourceCulture);
			}
		}

		internal static string ButtonTextDelay
		{
			get
			{
				return ResourceManager.GetString("ButtonTextDelay", resourceCulture);
			}
		}

		internal static string ButtonTextIgnore
		{
			get
			{
				return ResourceManager.GetString("ButtonTextIgnore", resourceCulture);
			}
		}

		internal static string ButtonTextNo
		{
			get
			{
				return ResourceManager.GetString("ButtonTextNo", resourceCulture);
			}
		}

		internal static string ButtonTextOK
		{
			get
			{
				return ResourceManager.GetString("ButtonTextOK", resourceCulture);
			}
		}

		internal static string ButtonTextRestore
		{
			get
			{
				return ResourceManager.GetString("ButtonTextRestore", resourceCulture);
			}
		}

		internal static string ButtonTextRetry
		{
			get
			{
				return ResourceManager.GetString("ButtonTextRetry", resourceCulture);
			}
		}

		internal static string ButtonTextStop
		{
			get
			{
				return ResourceManager.GetString("ButtonTextStop", resourceCulture);
			}
		}

		internal static string ButtonTextYes
		{
			get
			{
				return ResourceManager.GetString("ButtonTextYes", resourceCulture);
			}
		}

		internal static string ChangeNotifierDetected
		{
			get
			{
				return ResourceManager.GetString("ChangeNotifierDetected", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap changepassword16
		{
			get
			{
				object obj = ResourceManager.GetObject("changepassword16", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string ChangeRightsAdmin
		{
			get
			{
				return ResourceManager.GetString("ChangeRightsAdmin", resourceCulture);
			}
		}

		internal static string ChangeRightsNoPermission
		{
			get
			{
				return ResourceManager.GetString("ChangeRightsNoPermission", resourceCulture);
			}
		}

		internal static string ClientUpdateAvailable
		{
			get
			{
				return ResourceManager.GetString("ClientUpdateAvailable", resourceCulture);
			}
		}

		internal static string ConfirmationStatusAccepted
		{
			get
			{
				return ResourceManager.GetString("ConfirmationStatusAccepted", resourceCulture);
			}
		}

		internal static string ConfirmationStatusDeclined
		{
			get
			{
				return ResourceManager.GetString("ConfirmationStatusDeclined", resourceCulture);
			}
		}

		internal static string ConfirmationStatusNone
		{
			get
			{
				return ResourceManager.GetString("ConfirmationStatusNone", resourceCulture);
			}
		}

		internal static string ConfirmationStatusTentative
		{
			get
			{
				return ResourceManager.GetString("ConfirmationStatusTentative", resourceCulture);
			}
		}

		internal static string ConflictsAppointment
		{
			get
			{
				return ResourceManager.GetString("ConflictsAppointment", resourceCulture);
			}
		}

		internal static string ConflictsCreatedBy
		{
			get
			{
				return ResourceManager.GetString("ConflictsCreatedBy", resourceCulture);
			}
		}

		internal static string ConflictsDetected
		{
			get
			{
				return ResourceManager.GetString("ConflictsDetected", resourceCulture);
			}
		}

		internal static string ConflictsEnd
		{
			get
			{
				return ResourceManager.GetString("ConflictsEnd", resourceCulture);
			}
		}

		internal static string ConflictsHeadline
		{
			get
			{
				return ResourceManager.GetString("ConflictsHeadline", resourceCulture);
			}
		}

		internal static string ConflictsStart
		{
			get
			{
				return ResourceManager.GetString("ConflictsStart", resourceCulture);
			}
		}

		internal static string ConflictsSuggestion
		{
			get
			{
				return ResourceManager.GetString("ConflictsSuggestion", resourceCulture);
			}
		}

		internal static string ContactAdministrator
		{
			get
			{
				return ResourceManager.GetString("ContactAdministrator", resourceCulture);
			}
		}

		internal static string ContactAdministratorForUpdate
		{
			get
			{
				return ResourceManager.GetString("ContactAdministratorForUpdate", resourceCulture);
			}
		}

		internal static string ContextMenuCopyFullPath
		{
			get
			{
				return ResourceManager.GetString("ContextMenuCopyFullPath", resourceCulture);
			}
		}

		internal static string ContextMenuOpen
		{
			get
			{
				return ResourceManager.GetString("ContextMenuOpen", resourceCulture);
			}
		}

		internal static string ContextMenuOpenContainingFolder
		{
			get
			{
				return ResourceManager.GetString("ContextMenuOpenContainingFolder", resourceCulture);
			}
		}

		internal static string CROSSCHECK_CAPTION
		{
			get
			{
				return ResourceManager.GetString("CROSSCHECK_CAPTION", resourceCulture);
			}
		}

		internal static string CROSSCHECK_WARNING
		{
			get
			{
				return ResourceManager.GetString("CROSSCHECK_WARNING", resourceCulture);
			}
		}

		internal static string DeleteRightsAdmin
		{
			get
			{
				return ResourceManager.GetString("DeleteRightsAdmin", resourceCulture);
			}
		}

		internal static string DeleteRightsAllObjects
		{
			get
			{
				return ResourceManager.GetString("DeleteRightsAllObjects", resourceCulture);
			}
		}

		internal static string DeleteRightsNone
		{
			get
			{
				return ResourceManager.GetString("DeleteRightsNone", resourceCulture);
			}
		}

		internal static string DeleteRightsOwnObjects
		{
			get
			{
				return ResourceManager.GetString("DeleteRightsOwnObjects", resourceCulture);
			}
		}

		internal static string DELIVERY_REPORT1
		{
			get
			{
				return ResourceManager.GetString("DELIVERY_REPORT1", resourceCulture);
			}
		}

		internal static string DisableAddinNow
		{
			get
			{
				return ResourceManager.GetString("DisableAddinNow", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap document
		{
			get
			{
				object obj = ResourceManager.GetObject("document", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string DoNotShowAgain
		{
			get
			{
				return ResourceManager.GetString("DoNotShowAgain", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap dummypicture
		{
			get
			{
				object obj = ResourceManager.GetObject("dummypicture", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Icon error
		{
			get
			{
				object obj = ResourceManager.GetObject("error", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static string Error_CVT
		{
			get
			{
				return ResourceManager.GetString("Error_CVT", resourceCulture);
			}
		}

		internal static string Error_CVT_E_CAL_NOT_SUPPORTED
		{
			get
			{
				return ResourceManager.GetString("Error_CVT_E_CAL_NOT_SUPPORTED", resourceCulture);
			}
		}

		internal static string Error_CVT_E_CRASH
		{
			get
			{
				return ResourceManager.GetString("Error_CVT_E_CRASH", resourceCulture);
			}
		}

		internal static string Error_CVT_E_NO_PRIVATE_PARTICIPANTS
		{
			get
			{
				return ResourceManager.GetString("Error_CVT_E_NO_PRIVATE_PARTICIPANTS", resourceCulture);
			}
		}

		internal static string Error_CVT_E_NO_PRIVATE_PARTICIPANTS_Description
		{
			get
			{
				return ResourceManager.GetString("Error_CVT_E_NO_PRIVATE_PARTICIPANTS_Description", resourceCulture);
			}
		}

		internal static string Error_CVT_E_NO_SLIDING_TASK
		{
			get
			{
				return ResourceManager.GetString("Error_CVT_E_NO_SLIDING_TASK", resourceCulture);
			}
		}

		internal static string Error_CVT_E_NO_WEEKDAYS
		{
			get
			{
				return ResourceManager.GetString("Error_CVT_E_NO_WEEKDAYS", resourceCulture);
			}
		}

		internal static string Error_CVT_E_PROFILE_CONFIG_FAIL
		{
			get
			{
				return ResourceManager.GetString("Error_CVT_E_PROFILE_CONFIG_FAIL", resourceCulture);
			}
		}

		internal static string Error_CVT_E_RTF_ENCODING
		{
			get
			{
				return ResourceManager.GetString("Error_CVT_E_RTF_ENCODING", resourceCulture);
			}
		}

		internal static string Error_CVT_UNKNOWN
		{
			get
			{
				return ResourceManager.GetString("Error_CVT_UNKNOWN", resourceCulture);
			}
		}

		internal static string Error_Folder_Resync
		{
			get
			{
				return ResourceManager.GetString("Error_Folder_Resync", resourceCulture);
			}
		}

		internal static string Error_SST_BEGINCYCLE
		{
			get
			{
				return ResourceManager.GetString("Error_SST_BEGINCYCLE", resourceCulture);
			}
		}

		internal static string Error_SST_CONNECTING
		{
			get
			{
				return ResourceManager.GetString("Error_SST_CONNECTING", resourceCulture);
			}
		}

		internal static string Error_SST_FOLDER_EXPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_FOLDER_EXPORT", resourceCulture);
			}
		}

		internal static string Error_SST_FOLDER_IMPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_FOLDER_IMPORT", resourceCulture);
			}
		}

		internal static string Error_SST_FOLDERCONTENTS_EXPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_FOLDERCONTENTS_EXPORT", resourceCulture);
			}
		}

		internal static string Error_SST_FOLDERCONTENTS_IMPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_FOLDERCONTENTS_IMPORT", resourceCulture);
			}
		}

		internal static string Error_SST_FOLDERCREATES_EXPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_FOLDERCREATES_EXPORT", resourceCulture);
			}
		}

		internal static string Error_SST_FOLDERHIERARCHY_EXPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_FOLDERHIERARCHY_EXPORT", resourceCulture);
			}
		}

		internal static string Error_SST_FOLDERHIERARCHY_IMPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_FOLDERHIERARCHY_IMPORT", resourceCulture);
			}
		}

		internal static string Error_SST_GROUPS_IMPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_GROUPS_IMPORT", resourceCulture);
			}
		}

		internal static string Error_SST_INITIAL_IMPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_INITIAL_IMPORT", resourceCulture);
			}
		}

		internal static string Error_SST_LOGIN
		{
			get
			{
				return ResourceManager.GetString("Error_SST_LOGIN", resourceCulture);
			}
		}

		internal static string Error_SST_MESSAGE_EXPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_MESSAGE_EXPORT", resourceCulture);
			}
		}

		internal static string Error_SST_MESSAGE_IMPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_MESSAGE_IMPORT", resourceCulture);
			}
		}

		internal static string Error_SST_MESSAGEMOVES_EXPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_MESSAGEMOVES_EXPORT", resourceCulture);
			}
		}

		internal static string Error_SST_NOTHING
		{
			get
			{
				return ResourceManager.GetString("Error_SST_NOTHING", resourceCulture);
			}
		}

		internal static string Error_SST_OUTGOING
		{
			get
			{
				return ResourceManager.GetString("Error_SST_OUTGOING", resourceCulture);
			}
		}

		internal static string Error_SST_POLL
		{
			get
			{
				return ResourceManager.GetString("Error_SST_POLL", resourceCulture);
			}
		}

		internal static string Error_SST_RESOURCES_IMPORT
		{
			get
			{
				return ResourceManager.GetString("Error_SST_RESOURCES_IMPORT", resourceCulture);
			}
		}

		internal static string Error_SVC_NO_ADD_FROM_OUTLOOK
		{
			get
			{
				return ResourceManager.GetString("Error_SVC_NO_ADD_FROM_OUTLOOK", resourceCulture);
			}
		}

		internal static string Error_UNKNOWN_SESSION
		{
			get
			{
				return ResourceManager.GetString("Error_UNKNOWN_SESSION", resourceCulture);
			}
		}

		internal static string Error_USM_E_ACCESS
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_ACCESS", resourceCulture);
			}
		}

		internal static string Error_USM_E_BADARGS
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_BADARGS", resourceCulture);
			}
		}

		internal static string Error_USM_E_BADREPLY
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_BADREPLY", resourceCulture);
			}
		}

		internal static string Error_USM_E_BADREQUEST
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_BADREQUEST", resourceCulture);
			}
		}

		internal static string Error_USM_E_BADSESSIONID
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_BADSESSIONID", resourceCulture);
			}
		}

		internal static string Error_USM_E_BADSYNCID
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_BADSYNCID", resourceCulture);
			}
		}

		internal static string Error_USM_E_BADSYNCID_DETAIL
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_BADSYNCID_DETAIL", resourceCulture);
			}
		}

		internal static string Error_USM_E_BADTIME
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_BADTIME", resourceCulture);
			}
		}

		internal static string Error_USM_E_BADUID
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_BADUID", resourceCulture);
			}
		}

		internal static string Error_USM_E_BADUUID
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_BADUUID", resourceCulture);
			}
		}

		internal static string Error_USM_E_BADVERSION
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_BADVERSION", resourceCulture);
			}
		}

		internal static string Error_USM_E_DATABASE
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_DATABASE", resourceCulture);
			}
		}

		internal static string Error_USM_E_EMPTYREPLY
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_EMPTYREPLY", resourceCulture);
			}
		}

		internal static string Error_USM_E_FOLDERDELETED
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_FOLDERDELETED", resourceCulture);
			}
		}

		internal static string Error_USM_E_HADERRORS
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HADERRORS", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_400
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_400", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_401
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_401", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_402
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_402", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_403
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_403", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_404
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_404", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_405
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_405", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_406
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_406", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_407
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_407", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_408
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_408", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_409
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_409", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_410
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_410", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_411
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_411", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_412
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_412", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_413
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_413", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_414
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_414", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_415
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_415", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_416
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_416", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_417
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_417", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_500
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_500", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_501
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_501", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_502
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_502", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_503
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_503", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_504
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_504", resourceCulture);
			}
		}

		internal static string Error_USM_E_HTTPSTATUS_505
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_HTTPSTATUS_505", resourceCulture);
			}
		}

		internal static string Error_USM_E_INTERNAL
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_INTERNAL", resourceCulture);
			}
		}

		internal static string Error_USM_E_OXSERVER
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_OXSERVER", resourceCulture);
			}
		}

		internal static string Error_USM_E_SUCCESS_TRUNC
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_SUCCESS_TRUNC", resourceCulture);
			}
		}

		internal static string Error_USM_E_SYNCFAILED
		{
			get
			{
				return ResourceManager.GetString("Error_USM_E_SYNCFAILED", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_DEST_FOLDER_NOT_EXISTS
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_DEST_FOLDER_NOT_EXISTS", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_NO_CHANGE_PERMISSION
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_NO_CHANGE_PERMISSION", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_NO_CREATE_PERMISSION
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_NO_CREATE_PERMISSION", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_NO_DELETE_PERMISSION
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_NO_DELETE_PERMISSION", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_NO_DELETE_RIGHTS
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_NO_DELETE_RIGHTS", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_NO_OWN_DELETE_RIGHTS
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_NO_OWN_DELETE_RIGHTS", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_NO_WRITE_ACCESS_RIGHTS
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_NO_WRITE_ACCESS_RIGHTS", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_OTHER
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_OTHER", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_PIM_ATTACHMENT_CREATION_FAILED
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_PIM_ATTACHMENT_CREATION_FAILED", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_SOURCE_FOLDER_NOT_EXISTS
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_SOURCE_FOLDER_NOT_EXISTS", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_SUCCESS
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_SUCCESS", resourceCulture);
			}
		}

		internal static string Error_USM_STATUS_UNKNOWN_UUID
		{
			get
			{
				return ResourceManager.GetString("Error_USM_STATUS_UNKNOWN_UUID", resourceCulture);
			}
		}

		internal static string Error_USM_UNKNOWN_STATUS
		{
			get
			{
				return ResourceManager.GetString("Error_USM_UNKNOWN_STATUS", resourceCulture);
			}
		}

		internal static string ErrorAddingService
		{
			get
			{
				return ResourceManager.GetString("ErrorAddingService", resourceCulture);
			}
		}

		internal static string ErrorAddressNotCoveredByAliases
		{
			get
			{
				return ResourceManager.GetString("ErrorAddressNotCoveredByAliases", resourceCulture);
			}
		}

		internal static string ErrorCertificateAuthenticationTips
		{
			get
			{
				return ResourceManager.GetString("ErrorCertificateAuthenticationTips", resourceCulture);
			}
		}

		internal static string ErrorContactAdministrator
		{
			get
			{
				return ResourceManager.GetString("ErrorContactAdministrator", resourceCulture);
			}
		}

		internal static string ErrorDeleteCollectedAddresses
		{
			get
			{
				return ResourceManager.GetString("ErrorDeleteCollectedAddresses", resourceCulture);
			}
		}

		internal static string ErrorDeletingItem
		{
			get
			{
				return ResourceManager.GetString("ErrorDeletingItem", resourceCulture);
			}
		}

		internal static string ErrorDialogErrorDetails
		{
			get
			{
				return ResourceManager.GetString("ErrorDialogErrorDetails", resourceCulture);
			}
		}

		internal static string ErrorDialogTooltipDelay
		{
			get
			{
				return ResourceManager.GetString("ErrorDialogTooltipDelay", resourceCulture);
			}
		}

		internal static string ErrorDialogTooltipIgnore
		{
			get
			{
				return ResourceManager.GetString("ErrorDialogTooltipIgnore", resourceCulture);
			}
		}

		internal static string ErrorDialogTooltipStop
		{
			get
			{
				return ResourceManager.GetString("ErrorDialogTooltipStop", resourceCulture);
			}
		}

		internal static string ErrorExceptionDetailsLogfile
		{
			get
			{
				return ResourceManager.GetString("ErrorExceptionDetailsLogfile", resourceCulture);
			}
		}

		internal static string ErrorExportingFolder
		{
			get
			{
				return ResourceManager.GetString("ErrorExportingFolder", resourceCulture);
			}
		}

		internal static string ErrorFolderNameAlreadyShared
		{
			get
			{
				return ResourceManager.GetString("ErrorFolderNameAlreadyShared", resourceCulture);
			}
		}

		internal static string ErrorFolderNameInvalidCharacter
		{
			get
			{
				return ResourceManager.GetString("ErrorFolderNameInvalidCharacter", resourceCulture);
			}
		}

		internal static string ErrorFolderNameReserved
		{
			get
			{
				return ResourceManager.GetString("ErrorFolderNameReserved", resourceCulture);
			}
		}

		internal static string ErrorGettingAvailableModules
		{
			get
			{
				return ResourceManager.GetString("ErrorGettingAvailableModules", resourceCulture);
			}
		}

		internal static string ErrorLoadingMailFolderCapabilities
		{
			get
			{
				return ResourceManager.GetString("ErrorLoadingMailFolderCapabilities", resourceCulture);
			}
		}

		internal static string ErrorLocationAppointment
		{
			get
			{
				return ResourceManager.GetString("ErrorLocationAppointment", resourceCulture);
			}
		}

		internal static string ErrorLocationContact
		{
			get
			{
				return ResourceManager.GetString("ErrorLocationContact", resourceCulture);
			}
		}

		internal static string ErrorLocationDestinationFolder
		{
			get
			{
				return ResourceManager.GetString("ErrorLocationDestinationFolder", resourceCulture);
			}
		}

		internal static string ErrorLocationFolder
		{
			get
			{
				return ResourceManager.GetString("ErrorLocationFolder", resourceCulture);
			}
		}

		internal static string ErrorLocationMail
		{
			get
			{
				return ResourceManager.GetString("ErrorLocationMail", resourceCulture);
			}
		}

		internal static string ErrorLocationMeeting
		{
			get
			{
				return ResourceManager.GetString("ErrorLocationMeeting", resourceCulture);
			}
		}

		internal static string ErrorLocationMessage
		{
			get
			{
				return ResourceManager.GetString("ErrorLocationMessage", resourceCulture);
			}
		}

		internal static string ErrorLocationTask
		{
			get
			{
				return ResourceManager.GetString("ErrorLocationTask", resourceCulture);
			}
		}

		internal static string ErrorMailSentButQuotaExceeded
		{
			get
			{
				return ResourceManager.GetString("ErrorMailSentButQuotaExceeded", resourceCulture);
			}
		}

		internal static string ErrorMoveFolderToTrash
		{
			get
			{
				return ResourceManager.GetString("ErrorMoveFolderToTrash", resourceCulture);
			}
		}

		internal static string ErrorMovingItem
		{
			get
			{
				return ResourceManager.GetString("ErrorMovingItem", resourceCulture);
			}
		}

		internal static string ErrorMSG1008
		{
			get
			{
				return ResourceManager.GetString("ErrorMSG1008", resourceCulture);
			}
		}

		internal static string ErrorMSG1013
		{
			get
			{
				return ResourceManager.GetString("ErrorMSG1013", resourceCulture);
			}
		}

		internal static string ErrorNoAdminPrivileges
		{
			get
			{
				return ResourceManager.GetString("ErrorNoAdminPrivileges", resourceCulture);
			}
		}

		internal static string ErrorNoMailBelowPublicFolders
		{
			get
			{
				return ResourceManager.GetString("ErrorNoMailBelowPublicFolders", resourceCulture);
			}
		}

		internal static string ErrorNoMoveAppointmentsWithResourcesToTrash
		{
			get
			{
				return ResourceManager.GetString("ErrorNoMoveAppointmentsWithResourcesToTrash", resourceCulture);
			}
		}

		internal static string ErrorNoMoveFromPublicFolder
		{
			get
			{
				return ResourceManager.GetString("ErrorNoMoveFromPublicFolder", resourceCulture);
			}
		}

		internal static string ErrorNoMoveFromSharedFolder
		{
			get
			{
				return ResourceManager.GetString("ErrorNoMoveFromSharedFolder", resourceCulture);
			}
		}

		internal static string ErrorNoMoveOfPrivateFolder
		{
			get
			{
				return ResourceManager.GetString("ErrorNoMoveOfPrivateFolder", resourceCulture);
			}
		}

		internal static string ErrorNoMoveOfPublicFolder
		{
			get
			{
				return ResourceManager.GetString("ErrorNoMoveOfPublicFolder", resourceCulture);
			}
		}

		internal static string ErrorNoMoveOfSystemFolders
		{
			get
			{
				return ResourceManager.GetString("ErrorNoMoveOfSystemFolders", resourceCulture);
			}
		}

		internal static string ErrorNoMoveRecurringAppointments
		{
			get
			{
				return ResourceManager.GetString("ErrorNoMoveRecurringAppointments", resourceCulture);
			}
		}

		internal static string ErrorNoPrivateInPublicFolder
		{
			get
			{
				return ResourceManager.GetString("ErrorNoPrivateInPublicFolder", resourceCulture);
			}
		}

		internal static string ErrorNoPrivateInSharedFolder
		{
			get
			{
				return ResourceManager.GetString("ErrorNoPrivateInSharedFolder", resourceCulture);
			}
		}

		internal static string ErrorPermanentlyDeleteInsteadOfMove
		{
			get
			{
				return ResourceManager.GetString("ErrorPermanentlyDeleteInsteadOfMove", resourceCulture);
			}
		}

		internal static string ErrorPleaseCorrectAndTryAgain
		{
			get
			{
				return ResourceManager.GetString("ErrorPleaseCorrectAndTryAgain", resourceCulture);
			}
		}

		internal static string ErrorQUOTA0003
		{
			get
			{
				return ResourceManager.GetString("ErrorQUOTA0003", resourceCulture);
			}
		}

		internal static string ErrorRemoveMailFromOutbox
		{
			get
			{
				return ResourceManager.GetString("ErrorRemoveMailFromOutbox", resourceCulture);
			}
		}

		internal static string ErrorRenameFolder
		{
			get
			{
				return ResourceManager.GetString("ErrorRenameFolder", resourceCulture);
			}
		}

		internal static string ErrorRevertMove
		{
			get
			{
				return ResourceManager.GetString("ErrorRevertMove", resourceCulture);
			}
		}

		internal static string ErrorRTFEncoding
		{
			get
			{
				return ResourceManager.GetString("ErrorRTFEncoding", resourceCulture);
			}
		}

		internal static string ErrorSavingItem
		{
			get
			{
				return ResourceManager.GetString("ErrorSavingItem", resourceCulture);
			}
		}

		internal static string ErrorSendingMessage
		{
			get
			{
				return ResourceManager.GetString("ErrorSendingMessage", resourceCulture);
			}
		}

		internal static string ErrorSendWithDefaultAliasInstead
		{
			get
			{
				return ResourceManager.GetString("ErrorSendWithDefaultAliasInstead", resourceCulture);
			}
		}

		internal static string ErrorSettingPassword
		{
			get
			{
				return ResourceManager.GetString("ErrorSettingPassword", resourceCulture);
			}
		}

		internal static string ErrorStoringFolderType
		{
			get
			{
				return ResourceManager.GetString("ErrorStoringFolderType", resourceCulture);
			}
		}

		internal static string ErrorStoringPermissions
		{
			get
			{
				return ResourceManager.GetString("ErrorStoringPermissions", resourceCulture);
			}
		}

		internal static string ErrorUnhandledException
		{
			get
			{
				return ResourceManager.GetString("ErrorUnhandledException", resourceCulture);
			}
		}

		internal static string ErrorUnsupportedMailFilterRule
		{
			get
			{
				return ResourceManager.GetString("ErrorUnsupportedMailFilterRule", resourceCulture);
			}
		}

		internal static string ErrorUSM_PIM_ATTACHMENT_CREATION_DENIED_COUNT
		{
			get
			{
				return ResourceManager.GetString("ErrorUSM_PIM_ATTACHMENT_CREATION_DENIED_COUNT", resourceCulture);
			}
		}

		internal static string ErrorUSM_PIM_ATTACHMENT_CREATION_DENIED_SIZE
		{
			get
			{
				return ResourceManager.GetString("ErrorUSM_PIM_ATTACHMENT_CREATION_DENIED_SIZE", resourceCulture);
			}
		}

		internal static string FatalErrorStartup
		{
			get
			{
				return ResourceManager.GetString("FatalErrorStartup", resourceCulture);
			}
		}

		internal static string FeedbackExplanation
		{
			get
			{
				return ResourceManager.GetString("FeedbackExplanation", resourceCulture);
			}
		}

		internal static string FetchingData
		{
			get
			{
				return ResourceManager.GetString("FetchingData", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap folder_closed
		{
			get
			{
				object obj = ResourceManager.GetObject("folder_closed", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap folder_closed_dis
		{
			get
			{
				object obj = ResourceManager.GetObject("folder_closed_dis", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap folder_opened
		{
			get
			{
				object obj = ResourceManager.GetObject("folder_opened", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap folder_opened_dis
		{
			get
			{
				object obj = ResourceManager.GetObject("folder_opened_dis", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string FolderRightsAdmin
		{
			get
			{
				return ResourceManager.GetString("FolderRightsAdmin", resourceCulture);
			}
		}

		internal static string FolderRightsCreateObjects
		{
			get
			{
				return ResourceManager.GetString("FolderRightsCreateObjects", resourceCulture);
			}
		}

		internal static string FolderRightsCreateSubfolders
		{
			get
			{
				return ResourceManager.GetString("FolderRightsCreateSubfolders", resourceCulture);
			}
		}

		internal static string FolderRightsFolderVisible
		{
			get
			{
				return ResourceManager.GetString("FolderRightsFolderVisible", resourceCulture);
			}
		}

		internal static string FolderRightsNone
		{
			get
			{
				return ResourceManager.GetString("FolderRightsNone", resourceCulture);
			}
		}

		internal static string GenericErrorMessage
		{
			get
			{
				return ResourceManager.GetString("GenericErrorMessage", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap group
		{
			get
			{
				object obj = ResourceManager.GetObject("group", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string HardLimitFailedServer
		{
			get
			{
				return ResourceManager.GetString("HardLimitFailedServer", resourceCulture);
			}
		}

		internal static string HardLimitFailedUSM
		{
			get
			{
				return ResourceManager.GetString("HardLimitFailedUSM", resourceCulture);
			}
		}

		internal static string IDC_CONFLICTRESOLUTION
		{
			get
			{
				return ResourceManager.GetString("IDC_CONFLICTRESOLUTION", resourceCulture);
			}
		}

		internal static string IDC_DISPLAYNAME
		{
			get
			{
				return ResourceManager.GetString("IDC_DISPLAYNAME", resourceCulture);
			}
		}

		internal static string IDC_INTADR
		{
			get
			{
				return ResourceManager.GetString("IDC_INTADR", resourceCulture);
			}
		}

		internal static string IDC_PASSWD
		{
			get
			{
				return ResourceManager.GetString("IDC_PASSWD", resourceCulture);
			}
		}

		internal static string IDC_RADIO_CLIENTWINS
		{
			get
			{
				return ResourceManager.GetString("IDC_RADIO_CLIENTWINS", resourceCulture);
			}
		}

		internal static string IDC_RADIO_SERVERWINS
		{
			get
			{
				return ResourceManager.GetString("IDC_RADIO_SERVERWINS", resourceCulture);
			}
		}

		internal static string IDC_URL
		{
			get
			{
				return ResourceManager.GetString("IDC_URL", resourceCulture);
			}
		}

		internal static string IDC_USER
		{
			get
			{
				return ResourceManager.GetString("IDC_USER", resourceCulture);
			}
		}

		internal static string IDCANCEL
		{
			get
			{
				return ResourceManager.GetString("IDCANCEL", resourceCulture);
			}
		}

		internal static string IDD_ABDETAIL
		{
			get
			{
				return ResourceManager.GetString("IDD_ABDETAIL", resourceCulture);
			}
		}

		internal static string IDD_LOGIN
		{
			get
			{
				return ResourceManager.GetString("IDD_LOGIN", resourceCulture);
			}
		}

		internal static System.Drawing.Icon idle
		{
			get
			{
				object obj = ResourceManager.GetObject("idle", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static string IDOK
		{
			get
			{
				return ResourceManager.GetString("IDOK", resourceCulture);
			}
		}

		internal static string InitialSyncInformation
		{
			get
			{
				return ResourceManager.GetString("InitialSyncInformation", resourceCulture);
			}
		}

		internal static string InvalidCredentialsPleaseEnterPassword
		{
			get
			{
				return ResourceManager.GetString("InvalidCredentialsPleaseEnterPassword", resourceCulture);
			}
		}

		internal static string LabelMailfilter
		{
			get
			{
				return ResourceManager.GetString("LabelMailfilter", resourceCulture);
			}
		}

		internal static string LabelOptions
		{
			get
			{
				return ResourceManager.GetString("LabelOptions", resourceCulture);
			}
		}

		internal static string LabelPasswordChange
		{
			get
			{
				return ResourceManager.GetString("LabelPasswordChange", resourceCulture);
			}
		}

		internal static string LabelPersonalData
		{
			get
			{
				return ResourceManager.GetString("LabelPersonalData", resourceCulture);
			}
		}

		internal static string LabelPSTInfo
		{
			get
			{
				return ResourceManager.GetString("LabelPSTInfo", resourceCulture);
			}
		}

		internal static string LabelSubscriptionsAccount
		{
			get
			{
				return ResourceManager.GetString("LabelSubscriptionsAccount", resourceCulture);
			}
		}

		internal static string LabelSubscriptionsInfoMessage
		{
			get
			{
				return ResourceManager.GetString("LabelSubscriptionsInfoMessage", resourceCulture);
			}
		}

		internal static string LabelVacationNotice
		{
			get
			{
				return ResourceManager.GetString("LabelVacationNotice", resourceCulture);
			}
		}

		internal static string ListViewGroupGroups
		{
			get
			{
				return ResourceManager.GetString("ListViewGroupGroups", resourceCulture);
			}
		}

		internal static string ListViewGroupUsers
		{
			get
			{
				return ResourceManager.GetString("ListViewGroupUsers", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap logotop
		{
			get
			{
				object obj = ResourceManager.GetObject("logotop", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap mailfilter16
		{
			get
			{
				object obj = ResourceManager.GetObject("mailfilter16", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string MailFilterActionDiscard
		{
			get
			{
				return ResourceManager.GetString("MailFilterActionDiscard", resourceCulture);
			}
		}

		internal static string MailFilterActionFlagMailWith
		{
			get
			{
				return ResourceManager.GetString("MailFilterActionFlagMailWith", resourceCulture);
			}
		}

		internal static string MailFilterActionKeep
		{
			get
			{
				return ResourceManager.GetString("MailFilterActionKeep", resourceCulture);
			}
		}

		internal static string MailFilterActionMarkAs
		{
			get
			{
				return ResourceManager.GetString("MailFilterActionMarkAs", resourceCulture);
			}
		}

		internal static string MailFilterActionMove
		{
			get
			{
				return ResourceManager.GetString("MailFilterActionMove", resourceCulture);
			}
		}

		internal static string MailFilterActionNotify
		{
			get
			{
				return ResourceManager.GetString("MailFilterActionNotify", resourceCulture);
			}
		}

		internal static string MailfilterActionNotifyFAX
		{
			get
			{
				return ResourceManager.GetString("MailfilterActionNotifyFAX", resourceCulture);
			}
		}

		internal static string MailfilterActionNotifySMS
		{
			get
			{
				return ResourceManager.GetString("MailfilterActionNotifySMS", resourceCulture);
			}
		}

		internal static string MailFilterActionRedirect
		{
			get
			{
				return ResourceManager.GetString("MailFilterActionRedirect", resourceCulture);
			}
		}

		internal static string MailFilterActionReject
		{
			get
			{
				return ResourceManager.GetString("MailFilterActionReject", resourceCulture);
			}
		}

		internal static string MailFilterActionTagMailWith
		{
			get
			{
				return ResourceManager.GetString("MailFilterActionTagMailWith", resourceCulture);
			}
		}

		internal static string MailFilterAddActionButtonToolTip
		{
			get
			{
				return ResourceManager.GetString("MailFilterAddActionButtonToolTip", resourceCulture);
			}
		}

		internal static string MailFilterAddConditionButtonToolTip
		{
			get
			{
				return ResourceManager.GetString("MailFilterAddConditionButtonToolTip", resourceCulture);
			}
		}

		internal static string MailFilterComparisonContains
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonContains", resourceCulture);
			}
		}

		internal static string MailFilterComparisonDoesNotContain
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonDoesNotContain", resourceCulture);
			}
		}

		internal static string MailFilterComparisonDoesNotMatch
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonDoesNotMatch", resourceCulture);
			}
		}

		internal static string MailFilterComparisonDoesNotMatchRegex
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonDoesNotMatchRegex", resourceCulture);
			}
		}

		internal static string MailFilterComparisonIsAtLeast
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonIsAtLeast", resourceCulture);
			}
		}

		internal static string MailFilterComparisonIsAtMost
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonIsAtMost", resourceCulture);
			}
		}

		internal static string MailFilterComparisonIsBiggerThan
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonIsBiggerThan", resourceCulture);
			}
		}

		internal static string MailFilterComparisonIsExactly
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonIsExactly", resourceCulture);
			}
		}

		internal static string MailFilterComparisonIsNotExactly
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonIsNotExactly", resourceCulture);
			}
		}

		internal static string MailFilterComparisonIsSmallerThan
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonIsSmallerThan", resourceCulture);
			}
		}

		internal static string MailFilterComparisonMatches
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonMatches", resourceCulture);
			}
		}

		internal static string MailFilterComparisonMatchesRegex
		{
			get
			{
				return ResourceManager.GetString("MailFilterComparisonMatchesRegex", resourceCulture);
			}
		}

		internal static string MailfilterEmailMessages
		{
			get
			{
				return ResourceManager.GetString("MailfilterEmailMessages", resourceCulture);
			}
		}

		internal static string MailFilterErrorInvalidAction
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorInvalidAction", resourceCulture);
			}
		}

		internal static string MailFilterErrorInvalidCharacter
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorInvalidCharacter", resourceCulture);
			}
		}

		internal static string MailFilterErrorInvalidEmail
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorInvalidEmail", resourceCulture);
			}
		}

		internal static string MailFilterErrorInvalidFolder
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorInvalidFolder", resourceCulture);
			}
		}

		internal static string MailFilterErrorInvalidSize
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorInvalidSize", resourceCulture);
			}
		}

		internal static string MailFilterErrorInvalidTest
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorInvalidTest", resourceCulture);
			}
		}

		internal static string MailFilterErrorNoAction
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorNoAction", resourceCulture);
			}
		}

		internal static string MailFilterErrorNoComparison
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorNoComparison", resourceCulture);
			}
		}

		internal static string MailFilterErrorNoEmail
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorNoEmail", resourceCulture);
			}
		}

		internal static string MailFilterErrorNoFlag
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorNoFlag", resourceCulture);
			}
		}

		internal static string MailFilterErrorNoFolder
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorNoFolder", resourceCulture);
			}
		}

		internal static string MailFilterErrorNoMessageFlag
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorNoMessageFlag", resourceCulture);
			}
		}

		internal static string MailFilterErrorNoTest
		{
			get
			{
				return ResourceManager.GetString("MailFilterErrorNoTest", resourceCulture);
			}
		}

		internal static string MailfilterFaxMessages
		{
			get
			{
				return ResourceManager.GetString("MailfilterFaxMessages", resourceCulture);
			}
		}

		internal static string MailFilterFlagN
		{
			get
			{
				return ResourceManager.GetString("MailFilterFlagN", resourceCulture);
			}
		}

		internal static string MailFilterIncomingForAll
		{
			get
			{
				return ResourceManager.GetString("MailFilterIncomingForAll", resourceCulture);
			}
		}

		internal static string MailFilterIncomingMatchesAll
		{
			get
			{
				return ResourceManager.GetString("MailFilterIncomingMatchesAll", resourceCulture);
			}
		}

		internal static string MailFilterIncomingMatchesAny
		{
			get
			{
				return ResourceManager.GetString("MailFilterIncomingMatchesAny", resourceCulture);
			}
		}

		internal static string MailFilterNewRuleName
		{
			get
			{
				return ResourceManager.GetString("MailFilterNewRuleName", resourceCulture);
			}
		}

		internal static string MailfilterNotificationMessages
		{
			get
			{
				return ResourceManager.GetString("MailfilterNotificationMessages", resourceCulture);
			}
		}

		internal static string MailFilterRemoveActionButtonToolTip
		{
			get
			{
				return ResourceManager.GetString("MailFilterRemoveActionButtonToolTip", resourceCulture);
			}
		}

		internal static string MailFilterRemoveConditionButtonToolTip
		{
			get
			{
				return ResourceManager.GetString("MailFilterRemoveConditionButtonToolTip", resourceCulture);
			}
		}

		internal static string MailFilterSystemFlagDeleted
		{
			get
			{
				return ResourceManager.GetString("MailFilterSystemFlagDeleted", resourceCulture);
			}
		}

		internal static string MailFilterSystemFlagRead
		{
			get
			{
				return ResourceManager.GetString("MailFilterSystemFlagRead", resourceCulture);
			}
		}

		internal static string MailFilterTestAnyRecipient
		{
			get
			{
				return ResourceManager.GetString("MailFilterTestAnyRecipient", resourceCulture);
			}
		}

		internal static string MailFilterTestCC
		{
			get
			{
				return ResourceManager.GetString("MailFilterTestCC", resourceCulture);
			}
		}

		internal static string MailFilterTestContent
		{
			get
			{
				return ResourceManager.GetString("MailFilterTestContent", resourceCulture);
			}
		}

		internal static string MailFilterTestCurrentDate
		{
			get
			{
				return ResourceManager.GetString("MailFilterTestCurrentDate", resourceCulture);
			}
		}

		internal static string MailFilterTestCustomHeader
		{
			get
			{
				return ResourceManager.GetString("MailFilterTestCustomHeader", resourceCulture);
			}
		}

		internal static string MailFilterTestEnvelopeTo
		{
			get
			{
				return ResourceManager.GetString("MailFilterTestEnvelopeTo", resourceCulture);
			}
		}

		internal static string MailFilterTestMailingList
		{
			get
			{
				return ResourceManager.GetString("MailFilterTestMailingList", resourceCulture);
			}
		}

		internal static string MailFilterTestSenderFrom
		{
			get
			{
				return ResourceManager.GetString("MailFilterTestSenderFrom", resourceCulture);
			}
		}

		internal static string MailFilterTestSize
		{
			get
			{
				return ResourceManager.GetString("MailFilterTestSize", resourceCulture);
			}
		}

		internal static string MailFilterTestSubject
		{
			get
			{
				return ResourceManager.GetString("MailFilterTestSubject", resourceCulture);
			}
		}

		internal static string MailFilterTestTo
		{
			get
			{
				return ResourceManager.GetString("MailFilterTestTo", resourceCulture);
			}
		}

		internal static string MailfilterVoiceMessages
		{
			get
			{
				return ResourceManager.GetString("MailfilterVoiceMessages", resourceCulture);
			}
		}

		internal static string MenuEntryContinueSync
		{
			get
			{
				return ResourceManager.GetString("MenuEntryContinueSync", resourceCulture);
			}
		}

		internal static string MenuEntryEditPassword
		{
			get
			{
				return ResourceManager.GetString("MenuEntryEditPassword", resourceCulture);
			}
		}

		internal static string MenuEntryHideIcon
		{
			get
			{
				return ResourceManager.GetString("MenuEntryHideIcon", resourceCulture);
			}
		}

		internal static string MenuEntryMailFilter
		{
			get
			{
				return ResourceManager.GetString("MenuEntryMailFilter", resourceCulture);
			}
		}

		internal static string MenuEntryOptions
		{
			get
			{
				return ResourceManager.GetString("MenuEntryOptions", resourceCulture);
			}
		}

		internal static string MenuEntryPersonalInformation
		{
			get
			{
				return ResourceManager.GetString("MenuEntryPersonalInformation", resourceCulture);
			}
		}

		internal static string MenuEntryPSTInfo
		{
			get
			{
				return ResourceManager.GetString("MenuEntryPSTInfo", resourceCulture);
			}
		}

		internal static string MenuEntrySettings
		{
			get
			{
				return ResourceManager.GetString("MenuEntrySettings", resourceCulture);
			}
		}

		internal static string MenuEntryStartSync
		{
			get
			{
				return ResourceManager.GetString("MenuEntryStartSync", resourceCulture);
			}
		}

		internal static string MenuEntryVacationNotice
		{
			get
			{
				return ResourceManager.GetString("MenuEntryVacationNotice", resourceCulture);
			}
		}

		internal static string MenuInfoAbout
		{
			get
			{
				return ResourceManager.GetString("MenuInfoAbout", resourceCulture);
			}
		}

		internal static string MenuInfoAddinSettings
		{
			get
			{
				return ResourceManager.GetString("MenuInfoAddinSettings", resourceCulture);
			}
		}

		internal static string MenuInfoDebug
		{
			get
			{
				return ResourceManager.GetString("MenuInfoDebug", resourceCulture);
			}
		}

		internal static string MenuInfoOptions
		{
			get
			{
				return ResourceManager.GetString("MenuInfoOptions", resourceCulture);
			}
		}

		internal static string MenuInfoProviderSettings
		{
			get
			{
				return ResourceManager.GetString("MenuInfoProviderSettings", resourceCulture);
			}
		}

		internal static string MenuInfoSupport
		{
			get
			{
				return ResourceManager.GetString("MenuInfoSupport", resourceCulture);
			}
		}

		internal static string MenuInfoSyncIssues
		{
			get
			{
				return ResourceManager.GetString("MenuInfoSyncIssues", resourceCulture);
			}
		}

		internal static string MessageLogfilesCompressed
		{
			get
			{
				return ResourceManager.GetString("MessageLogfilesCompressed", resourceCulture);
			}
		}

		internal static string ModifyRightsAdmin
		{
			get
			{
				return ResourceManager.GetString("ModifyRightsAdmin", resourceCulture);
			}
		}

		internal static string ModifyRightsAllObjects
		{
			get
			{
				return ResourceManager.GetString("ModifyRightsAllObjects", resourceCulture);
			}
		}

		internal static string ModifyRightsNone
		{
			get
			{
				return ResourceManager.GetString("ModifyRightsNone", resourceCulture);
			}
		}

		internal static string ModifyRightsOwnObjects
		{
			get
			{
				return ResourceManager.GetString("ModifyRightsOwnObjects", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap move_bottom
		{
			get
			{
				object obj = ResourceManager.GetObject("move_bottom", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap move_down
		{
			get
			{
				object obj = ResourceManager.GetObject("move_down", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap move_top
		{
			get
			{
				object obj = ResourceManager.GetObject("move_top", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap move_up
		{
			get
			{
				object obj = ResourceManager.GetObject("move_up", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string MSG_SYNC_CONTENTS
		{
			get
			{
				return ResourceManager.GetString("MSG_SYNC_CONTENTS", resourceCulture);
			}
		}

		internal static string MSG_SYNC_DELAYED
		{
			get
			{
				return ResourceManager.GetString("MSG_SYNC_DELAYED", resourceCulture);
			}
		}

		internal static string MSG_SYNC_ERROR
		{
			get
			{
				return ResourceManager.GetString("MSG_SYNC_ERROR", resourceCulture);
			}
		}

		internal static string MSG_SYNC_GROUPS
		{
			get
			{
				return ResourceManager.GetString("MSG_SYNC_GROUPS", resourceCulture);
			}
		}

		internal static string MSG_SYNC_HIERARCHY
		{
			get
			{
				return ResourceManager.GetString("MSG_SYNC_HIERARCHY", resourceCulture);
			}
		}

		internal static string MSG_SYNC_IDLE
		{
			get
			{
				return ResourceManager.GetString("MSG_SYNC_IDLE", resourceCulture);
			}
		}

		internal static string MSG_SYNC_OFFLINE
		{
			get
			{
				return ResourceManager.GetString("MSG_SYNC_OFFLINE", resourceCulture);
			}
		}

		internal static string MSG_SYNC_OUTGOING
		{
			get
			{
				return ResourceManager.GetString("MSG_SYNC_OUTGOING", resourceCulture);
			}
		}

		internal static string MSG_SYNC_RESOURCES
		{
			get
			{
				return ResourceManager.GetString("MSG_SYNC_RESOURCES", resourceCulture);
			}
		}

		internal static string MSG_SYNC_STOPPED
		{
			get
			{
				return ResourceManager.GetString("MSG_SYNC_STOPPED", resourceCulture);
			}
		}

		internal static string NoAdminUserFound
		{
			get
			{
				return ResourceManager.GetString("NoAdminUserFound", resourceCulture);
			}
		}

		internal static string NON_DELIVERY_REPORT1
		{
			get
			{
				return ResourceManager.GetString("NON_DELIVERY_REPORT1", resourceCulture);
			}
		}

		internal static string NON_DELIVERY_REPORT2
		{
			get
			{
				return ResourceManager.GetString("NON_DELIVERY_REPORT2", resourceCulture);
			}
		}

		internal static string NOT_READ_REPORT1
		{
			get
			{
				return ResourceManager.GetString("NOT_READ_REPORT1", resourceCulture);
			}
		}

		internal static string NOT_READ_REPORT2
		{
			get
			{
				return ResourceManager.GetString("NOT_READ_REPORT2", resourceCulture);
			}
		}

		internal static string NotAvailable
		{
			get
			{
				return ResourceManager.GetString("NotAvailable", resourceCulture);
			}
		}

		internal static System.Drawing.Icon offline
		{
			get
			{
				object obj = ResourceManager.GetObject("offline", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static string OnlyOneAdminAllowed
		{
			get
			{
				return ResourceManager.GetString("OnlyOneAdminAllowed", resourceCulture);
			}
		}

		internal static string OpenFileAllFiles
		{
			get
			{
				return ResourceManager.GetString("OpenFileAllFiles", resourceCulture);
			}
		}

		internal static string OpenFileBitmapFiles
		{
			get
			{
				return ResourceManager.GetString("OpenFileBitmapFiles", resourceCulture);
			}
		}

		internal static string OpenFilePictureFiles
		{
			get
			{
				return ResourceManager.GetString("OpenFilePictureFiles", resourceCulture);
			}
		}

		internal static string OptionNotSupported
		{
			get
			{
				return ResourceManager.GetString("OptionNotSupported", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap options16
		{
			get
			{
				object obj = ResourceManager.GetObject("options16", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap options32
		{
			get
			{
				object obj = ResourceManager.GetObject("options32", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string OutlookOffline
		{
			get
			{
				return ResourceManager.GetString("OutlookOffline", resourceCulture);
			}
		}

		internal static string OutlookRestartNeeded
		{
			get
			{
				return ResourceManager.GetString("OutlookRestartNeeded", resourceCulture);
			}
		}

		internal static string OXSTORE_GAL
		{
			get
			{
				return ResourceManager.GetString("OXSTORE_GAL", resourceCulture);
			}
		}

		internal static string PasswordChangeInvalidCurrent
		{
			get
			{
				return ResourceManager.GetString("PasswordChangeInvalidCurrent", resourceCulture);
			}
		}

		internal static string PasswordChangePasswordMismatch
		{
			get
			{
				return ResourceManager.GetString("PasswordChangePasswordMismatch", resourceCulture);
			}
		}

		internal static string PasswordStrengthGood
		{
			get
			{
				return ResourceManager.GetString("PasswordStrengthGood", resourceCulture);
			}
		}

		internal static string PasswordStrengthShort
		{
			get
			{
				return ResourceManager.GetString("PasswordStrengthShort", resourceCulture);
			}
		}

		internal static string PasswordStrengthStrong
		{
			get
			{
				return ResourceManager.GetString("PasswordStrengthStrong", resourceCulture);
			}
		}

		internal static string PasswordStrengthWeak
		{
			get
			{
				return ResourceManager.GetString("PasswordStrengthWeak", resourceCulture);
			}
		}

		internal static string PermissionLevel0
		{
			get
			{
				return ResourceManager.GetString("PermissionLevel0", resourceCulture);
			}
		}

		internal static string PermissionLevel1
		{
			get
			{
				return ResourceManager.GetString("PermissionLevel1", resourceCulture);
			}
		}

		internal static string PermissionLevel2
		{
			get
			{
				return ResourceManager.GetString("PermissionLevel2", resourceCulture);
			}
		}

		internal static string PermissionLevel3
		{
			get
			{
				return ResourceManager.GetString("PermissionLevel3", resourceCulture);
			}
		}

		internal static string PermissionLevel4
		{
			get
			{
				return ResourceManager.GetString("PermissionLevel4", resourceCulture);
			}
		}

		internal static string PermissionLevel5
		{
			get
			{
				return ResourceManager.GetString("PermissionLevel5", resourceCulture);
			}
		}

		internal static string PermissionLevel6
		{
			get
			{
				return ResourceManager.GetString("PermissionLevel6", resourceCulture);
			}
		}

		internal static string PermissionLevel7
		{
			get
			{
				return ResourceManager.GetString("PermissionLevel7", resourceCulture);
			}
		}

		internal static string PermissionLevel8
		{
			get
			{
				return ResourceManager.GetString("PermissionLevel8", resourceCulture);
			}
		}

		internal static string PermissionLevelCustom
		{
			get
			{
				return ResourceManager.GetString("PermissionLevelCustom", resourceCulture);
			}
		}

		internal static string PermissionsPropertyPageTitle
		{
			get
			{
				return ResourceManager.GetString("PermissionsPropertyPageTitle", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap personalinformation16
		{
			get
			{
				object obj = ResourceManager.GetObject("personalinformation16", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap picture_add
		{
			get
			{
				object obj = ResourceManager.GetObject("picture_add", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap picture_remove
		{
			get
			{
				object obj = ResourceManager.GetObject("picture_remove", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string PrivateAppointment
		{
			get
			{
				return ResourceManager.GetString("PrivateAppointment", resourceCulture);
			}
		}

		internal static string PropertyPageSubscriptions
		{
			get
			{
				return ResourceManager.GetString("PropertyPageSubscriptions", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap pstinfo16
		{
			get
			{
				object obj = ResourceManager.GetObject("pstinfo16", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string QuestionContinue
		{
			get
			{
				return ResourceManager.GetString("QuestionContinue", resourceCulture);
			}
		}

		internal static string READ_REPORT1
		{
			get
			{
				return ResourceManager.GetString("READ_REPORT1", resourceCulture);
			}
		}

		internal static string READ_REPORT2
		{
			get
			{
				return ResourceManager.GetString("READ_REPORT2", resourceCulture);
			}
		}

		internal static string ReadRightsAdmin
		{
			get
			{
				return ResourceManager.GetString("ReadRightsAdmin", resourceCulture);
			}
		}

		internal static string ReadRightsAllObjects
		{
			get
			{
				return ResourceManager.GetString("ReadRightsAllObjects", resourceCulture);
			}
		}

		internal static string ReadRightsNone
		{
			get
			{
				return ResourceManager.GetString("ReadRightsNone", resourceCulture);
			}
		}

		internal static string ReadRightsOwnObjects
		{
			get
			{
				return ResourceManager.GetString("ReadRightsOwnObjects", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap remove_userrights
		{
			get
			{
				object obj = ResourceManager.GetObject("remove_userrights", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string Resolution_EA_DELAY
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_DELAY", resourceCulture);
			}
		}

		internal static string Resolution_EA_DELAY_EA_IGNORE
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_DELAY_EA_IGNORE", resourceCulture);
			}
		}

		internal static string Resolution_EA_DELAY_EA_IGNORE_EA_RESTORE
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_DELAY_EA_IGNORE_EA_RESTORE", resourceCulture);
			}
		}

		internal static string Resolution_EA_IGNORE
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_IGNORE", resourceCulture);
			}
		}

		internal static string Resolution_EA_IGNORE_EA_RESTORE
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_IGNORE_EA_RESTORE", resourceCulture);
			}
		}

		internal static string Resolution_EA_RESTORE
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_RESTORE", resourceCulture);
			}
		}

		internal static string Resolution_EA_RESTORE_EA_DELAY
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_RESTORE_EA_DELAY", resourceCulture);
			}
		}

		internal static string Resolution_EA_STOP
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_STOP", resourceCulture);
			}
		}

		internal static string Resolution_EA_STOP_EA_DELAY
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_STOP_EA_DELAY", resourceCulture);
			}
		}

		internal static string Resolution_EA_STOP_EA_DELAY_EA_IGNORE
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_STOP_EA_DELAY_EA_IGNORE", resourceCulture);
			}
		}

		internal static string Resolution_EA_STOP_EA_DELAY_EA_IGNORE_EA_RESTORE
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_STOP_EA_DELAY_EA_IGNORE_EA_RESTORE", resourceCulture);
			}
		}

		internal static string Resolution_EA_STOP_EA_IGNORE
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_STOP_EA_IGNORE", resourceCulture);
			}
		}

		internal static string Resolution_EA_STOP_EA_RESTORE
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_STOP_EA_RESTORE", resourceCulture);
			}
		}

		internal static string Resolution_EA_STOP_EA_RESTORE_EA_DELAY
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_STOP_EA_RESTORE_EA_DELAY", resourceCulture);
			}
		}

		internal static string Resolution_EA_STOP_EA_RESTORE_EA_IGNORE
		{
			get
			{
				return ResourceManager.GetString("Resolution_EA_STOP_EA_RESTORE_EA_IGNORE", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap resource
		{
			get
			{
				object obj = ResourceManager.GetObject("resource", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string ResyncButton
		{
			get
			{
				return ResourceManager.GetString("ResyncButton", resourceCulture);
			}
		}

		internal static string ResyncFolderInfo
		{
			get
			{
				return ResourceManager.GetString("ResyncFolderInfo", resourceCulture);
			}
		}

		internal static string ResyncPropertyPageTitle
		{
			get
			{
				return ResourceManager.GetString("ResyncPropertyPageTitle", resourceCulture);
			}
		}

		internal static string ResyncSubfolders
		{
			get
			{
				return ResourceManager.GetString("ResyncSubfolders", resourceCulture);
			}
		}

		internal static string RibbonTabGroupGeneral
		{
			get
			{
				return ResourceManager.GetString("RibbonTabGroupGeneral", resourceCulture);
			}
		}

		internal static string RibbonTabGroupPlugins
		{
			get
			{
				return ResourceManager.GetString("RibbonTabGroupPlugins", resourceCulture);
			}
		}

		internal static string ServerClientRestrictionFailed
		{
			get
			{
				return ResourceManager.GetString("ServerClientRestrictionFailed", resourceCulture);
			}
		}

		internal static string ServerOutdated
		{
			get
			{
				return ResourceManager.GetString("ServerOutdated", resourceCulture);
			}
		}

		internal static string SettingsDefaultLanguage
		{
			get
			{
				return ResourceManager.GetString("SettingsDefaultLanguage", resourceCulture);
			}
		}

		internal static string SoftLimitFailedServer
		{
			get
			{
				return ResourceManager.GetString("SoftLimitFailedServer", resourceCulture);
			}
		}

		internal static string SoftLimitFailedUSM
		{
			get
			{
				return ResourceManager.GetString("SoftLimitFailedUSM", resourceCulture);
			}
		}

		internal static string STORE_NAME
		{
			get
			{
				return ResourceManager.GetString("STORE_NAME", resourceCulture);
			}
		}

		internal static string SupportEMailPlaceHolder
		{
			get
			{
				return ResourceManager.GetString("SupportEMailPlaceHolder", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap tag_1
		{
			get
			{
				object obj = ResourceManager.GetObject("tag_1", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap tag_10
		{
			get
			{
				object obj = ResourceManager.GetObject("tag_10", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap tag_2
		{
			get
			{
				object obj = ResourceManager.GetObject("tag_2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap tag_3
		{
			get
			{
				object obj = ResourceManager.GetObject("tag_3", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap tag_4
		{
			get
			{
				object obj = ResourceManager.GetObject("tag_4", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap tag_5
		{
			get
			{
				object obj = ResourceManager.GetObject("tag_5", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap tag_6
		{
			get
			{
				object obj = ResourceManager.GetObject("tag_6", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap tag_7
		{
			get
			{
				object obj = ResourceManager.GetObject("tag_7", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap tag_8
		{
			get
			{
				object obj = ResourceManager.GetObject("tag_8", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap tag_9
		{
			get
			{
				object obj = ResourceManager.GetObject("tag_9", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string TakeSomeTime
		{
			get
			{
				return ResourceManager.GetString("TakeSomeTime", resourceCulture);
			}
		}

		internal static string ToolTiptextAddinDeactivated
		{
			get
			{
				return ResourceManager.GetString("ToolTiptextAddinDeactivated", resourceCulture);
			}
		}

		internal static string TooltipTextEditPassword
		{
			get
			{
				return ResourceManager.GetString("TooltipTextEditPassword", resourceCulture);
			}
		}

		internal static string TooltipTextMailFilter
		{
			get
			{
				return ResourceManager.GetString("TooltipTextMailFilter", resourceCulture);
			}
		}

		internal static string TooltipTextPersonalInformation
		{
			get
			{
				return ResourceManager.GetString("TooltipTextPersonalInformation", resourceCulture);
			}
		}

		internal static string TooltipTextPSTInfo
		{
			get
			{
				return ResourceManager.GetString("TooltipTextPSTInfo", resourceCulture);
			}
		}

		internal static string TooltipTextSettings
		{
			get
			{
				return ResourceManager.GetString("TooltipTextSettings", resourceCulture);
			}
		}

		internal static string TooltipTextVactionNotice
		{
			get
			{
				return ResourceManager.GetString("TooltipTextVactionNotice", resourceCulture);
			}
		}

		internal static string UI_Outlook_Explorer
		{
			get
			{
				return ResourceManager.GetString("UI_Outlook_Explorer", resourceCulture);
			}
		}

		internal static string UI_Outlook_Explorer_Offline
		{
			get
			{
				return ResourceManager.GetString("UI_Outlook_Explorer_Offline", resourceCulture);
			}
		}

		internal static string UnresolvedGroup
		{
			get
			{
				return ResourceManager.GetString("UnresolvedGroup", resourceCulture);
			}
		}

		internal static string UnresolvedUser
		{
			get
			{
				return ResourceManager.GetString("UnresolvedUser", resourceCulture);
			}
		}

		internal static string UpdateButton
		{
			get
			{
				return ResourceManager.GetString("UpdateButton", resourceCulture);
			}
		}

		internal static string UpdateUnnecessary
		{
			get
			{
				return ResourceManager.GetString("UpdateUnnecessary", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap user
		{
			get
			{
				object obj = ResourceManager.GetObject("user", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string UserNotAdminInPrivateFolder
		{
			get
			{
				return ResourceManager.GetString("UserNotAdminInPrivateFolder", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap userrights
		{
			get
			{
				object obj = ResourceManager.GetObject("userrights", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap vacationnotice16
		{
			get
			{
				object obj = ResourceManager.GetObject("vacationnotice16", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string VacationNoticeDatesNoEffect
		{
			get
			{
				return ResourceManager.GetString("VacationNoticeDatesNoEffect", resourceCulture);
			}
		}

		internal static string VacationNoticeRuleName
		{
			get
			{
				return ResourceManager.GetString("VacationNoticeRuleName", resourceCulture);
			}
		}

		internal static string WarningInvalidEmail
		{
			get
			{
				return ResourceManager.GetString("WarningInvalidEmail", resourceCulture);
			}
		}

		internal static string WarningMailQuota
		{
			get
			{
				return ResourceManager.GetString("WarningMailQuota", resourceCulture);
			}
		}

		internal static string WarningPersonalData
		{
			get
			{
				return ResourceManager.GetString("WarningPersonalData", resourceCulture);
			}
		}

		internal static string WarningTrackstatus
		{
			get
			{
				return ResourceManager.GetString("WarningTrackstatus", resourceCulture);
			}
		}
    }
}
