using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using ZenneNor.Public;

namespace ZenneNor.Interop {
    /// <summary>
    /// A wrapper class for IOXSimpleFolder instances
    /// </summary>
    public class OXSimpleFolder {

        /// <summary>
        /// HRESULT that the property getters treat as "property not set" rather than as an error;
        /// any other COM error code is rethrown.
        /// </summary>
        private const int MAPI_E_NOT_FOUND = unchecked((int)0x8004010F);

        /// <summary>
        /// Bit mask tested against OwnRights by CanChangePermissions.
        /// </summary>
        private const long CHANGE_PERMISSIONS_FLAG = 0x10000000L;

        #region ISimpleFolder

        /// <summary>
        /// Gets the name of the container class for the folder
        /// @util
        /// </summary>
        public string ContainerClass {
            get {
                // A null cache means "not read yet", so a folder with no container class asks the
                // folder again on every access. A null here makes IsMailFolder treat the folder as
                // a mail folder.
                if (containerClass == null) {
                    containerClass = GetStringProp(MAPI.PR_CONTAINER_CLASS);
                }
                return containerClass;
            }
        }

        /// <summary>
        /// @util
        /// </summary>
        public OXSimpleFolder ParentFolder {
            get {
                // Stays null at the top of the tree, where Parent is null. This is what ends the
                // upward walk in IsBelowTrash.
                if (parentFolder == null && Parent != null) {
                    parentFolder = new OXSimpleFolder(Parent);
                }
                return parentFolder;
            }
        }
        #endregion

        #region IOXSimpleFolder

        /// <summary>
        /// These constants are compared against Id, the value read from PR_OXFOLDER_ID, not against
        /// the MAPI entry ID.
        /// </summary>
        public const string ID_IPM_ROOT = "1";
        public const string ID_PUBLIC_FOLDERS = "2";
        public const string ID_SHARED_FOLDERS = "3";

        /// <summary>
        /// @util
        /// </summary>
        public bool IsIPMRoot {
            get {
                // Uses ordinal string equality, so a null Id makes all three checks false.
                return ID_IPM_ROOT == Id;
            }
        }

        /// <summary>
        /// @util
        /// </summary>
        public bool IsPublicFolders {
            get {
                return ID_PUBLIC_FOLDERS == Id;
            }
        }

        /// <summary>
        /// @util
        /// </summary>
        public bool IsSharedFolders {
            get {
                return ID_SHARED_FOLDERS == Id;
            }
        }

        /// <summary>
        /// The unique folder ID of this folder
        /// </summary>
        public string Id {
            get {
                if (id == null) {
                    // Release 7.4: HTTP-API's folders, that are retrieved by a GET request to /folders/{folderId}, i.e.
                    // "com.eltatra.folderstorage.outlook.forcefolderretrieval"="true"
                    // now always return the id of the respective caller-is-owner email folder.
                    // Therefore folder ids are no longer unique and the id must be read out from the property PR_OXFOLDER_ID
                    id = GetStringProp(MAPI.PR_OXFOLDER_ID);
                }
                return id;
            }
        }

        /// <summary>
        /// @util
        /// </summary>
        public string EntryId {
            get {
                if (entryId == null) {
                    // GetBinProp returns null when the property is missing, so the lookup is
                    // repeated on later reads.
                    entryId = GetBinProp(MAPI.PR_ENTRY_ID);
                }
                return entryId;
            }
        }

        /// <summary>
        /// @util
        /// </summary>
        public string CreatorEntryId {
            get {
                if (creatorEntryId == null) {
                    creatorEntryId = GetBinProp(MAPI.PR_CREATOR_ENTRYID);
                }
                return creatorEntryId;
            }
            set {
                // The cache is updated even if the write fails, because SetBinProp logs errors
                // and does not rethrow.
                SetBinProp(MAPI.PR_CREATOR_ENTRYID, value);
                creatorEntryId = value;
            }
        }

        /// <summary>
        /// @util
        /// </summary>
        public int CreatorId {
            get {
                // With no creator entry ID the result is -1. Otherwise the entry ID is decoded by
                // ABEID2OX, and only the user id is kept; the decoded type is ignored.
                if (CreatorEntryId != null) {
                    SYTENOR.OXABEIDTYPE oxabEIDType;
                    uint userId;
                    oxSync.ABEID2OX(CreatorEntryId, out oxabEIDType, out userId);
                    // The unsigned id is cast to int, so the caller receives it as a signed value.
                    return (int)userId;
                }
                return -1;
            }
        }

        /// <summary>
        /// @util
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        public string ParentEntryId {
            get {
                if (parentEntryId == null) {
                    // Parent uses this value together with EntryId to decide whether there is a
                    // real parent to open.
                    parentEntryId = GetBinProp(MAPI.PR_PARENT_ENTRYID);
                }
                return parentEntryId;
            }
        }

        /// <summary>
        /// @util
        /// </summary>
        /// <remarks>The name of the folder as seen by the user</remarks>
        public string DisplayName {
            get {
                if (displayName == null) {
                    displayName = GetStringProp(MAPI.PR_DISPLAY_NAME);
                }
                return displayName;
            }
        }

        /// <summary>
        /// @util
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        public string JsonPermissions {
            get {
                if (jsonPermissions == null) {
                    // Holds the raw JSON text; Permissions parses it on every read and does not
                    // cache the parsed array.
                    jsonPermissions = GetStringProp(MAPI.PR_OXFOLDER_PERMISSIONS);
                }
                return jsonPermissions;
            }
            set {
                SetStringProp(MAPI.PR_OXFOLDER_PERMISSIONS, value);
                jsonPermissions = value;
            }
        }

        /// <summary>
        /// @util
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        public ZenneNor.Public.Ajax.Folders.Permission[] Permissions {
            get {
                if (JsonPermissions != null) {
                    // Each call produces a new array, so changing its elements does not update the
                    // folder. Assign the Permissions property to write changes back.
                    return JsonFx.Json.JsonReader.Deserialize<ZenneNor.Public.Ajax.Folders.Permission[]>(JsonPermissions);
                }
                return null;
            }
            set {
                // Assigning null writes null through SetStringProp. Otherwise the array is
                // serialized to JSON and stored via JsonPermissions, which also refreshes its
                // cache.
                JsonPermissions = (null == value) ? null : JsonFx.Json.JsonWriter.Serialize(value);
            }
        }

        /// <summary>
        /// @util
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        /// <remarks>
        /// Is <see cref="int.MinValue"/> if not set.
        /// </remarks>
        public int OwnRightsValue {
            get {
                // int.MinValue is both the "not read" sentinel and what GetLongProp returns for a
                // missing property. An unset property is therefore queried again on every access.
                if (int.MinValue == ownRightsValue) {
                    ownRightsValue = GetLongProp(MAPI.PR_OXFOLDER_OWN_RIGHTS);
                }
                return ownRightsValue;
            }
            set {
                SetLongProp(MAPI.PR_OXFOLDER_OWN_RIGHTS, value);
                ownRightsValue = value;
            }
        }

        /// <summary>
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        public ZenneNor.Public.Ajax.Folders.PermissionFlags OwnRights {
            get {
                // Widening to long sign-extends negative values. Example: the unset value
                // int.MinValue becomes 0xFFFFFFFF80000000, so the upper flag bits read as set.
                return (ZenneNor.Public.Ajax.Folders.PermissionFlags)(long)OwnRightsValue;
            }
            set {
                // Narrowing back through long keeps only the low 32 bits of the flags value.
                OwnRightsValue = (int)(long)value;
            }
        }

        /// <summary>
        /// @util
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        /// <remarks>
        /// Is <see cref="int.MinValue"/> if not set.
        /// </remarks>
        public int FolderTypeValue {
            get {
                if (int.MinValue == folderTypeValue) {
                    folderTypeValue = GetLongProp(MAPI.PR_OXFOLDER_TYPE);
                }
                return folderTypeValue;
            }
            set {
                SetLongProp(MAPI.PR_OXFOLDER_TYPE, value);
                folderTypeValue = value;
            }
        }

        /// <summary>
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        public ZenneNor.Public.Ajax.Folders.FolderType Type {
            get {
                // When the property is unset, this returns int.MinValue cast to FolderType, which
                // may match no named member.
                return (ZenneNor.Public.Ajax.Folders.FolderType)FolderTypeValue;
            }
            set {
                FolderTypeValue = (int)value;
            }
        }

        /// <summary>
        /// @util
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        public SYTENOR.IOXSimpleFolder Parent {
            get {
                // Skips opening when there is no parent entry ID, or when it equals the folder's
                // own entry ID, as it does at the top of the hierarchy. This keeps the upward walk
                // from looping on itself. The opened folder is cached in parent.
                if (parent == null && null != ParentEntryId && ParentEntryId != EntryId) {
                    oxSync.OpenSimpleFolder(ParentEntryId, 1, out parent);
                }
                return parent;
            }
        }

        /// <summary>
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        public bool CanChangePermissions {
            get {
                // Tests a single bit of OwnRights. Example: OwnRightsValue unset gives
                // 0xFFFFFFFF80000000; ANDed with 0x10000000 this is 0, so the result is false.
                return (CHANGE_PERMISSIONS_FLAG == (CHANGE_PERMISSIONS_FLAG & (long)OwnRights));
            }
        }

        /// <summary>
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        public bool IsMailFolder {
            get {
                // Null or empty container class counts as mail. Otherwise the check is a
                // case-insensitive substring test: "IPF.Note" gives true, while "IPF.Appointment"
                // gives false.
                return (string.IsNullOrEmpty(ContainerClass) || ContainerClass.ToLowerInvariant().Contains("note"));
            }
        }

        #endregion

        /// <summary>
        /// int.MinValue in the int caches, and null in the string and object caches, mean "not yet
        /// read". Each getter reads its MAPI property the first time it sees the sentinel.
        /// </summary>
        private int ownRightsValue = int.MinValue;
        private int folderTypeValue = int.MinValue;
        private string id = null;
        private string entryId = null;
        private string creatorEntryId = null;
        private string parentEntryId = null;
        private string displayName = null;
        private string jsonPermissions = null;
        private SYTENOR.IOXSimpleFolder parent = null;
        private OXSimpleFolder parentFolder = null;
        private string containerClass = null;
        /// <summary>
        /// The wrapped folder. It is set once in the constructor, and all property reads and writes
        /// go through it.
        /// </summary>
        private SYTENOR.IOXSimpleFolder folder;
        /// <summary>
        /// Obtained from the folder in the constructor. It is used to decode creator entry IDs,
        /// open the parent folder and get the user ID.
        /// </summary>
        private SYTENOR.IOXSync oxSync;

        /// <summary>
        /// Nullable, so that a cached false can be told apart from "not computed yet".
        /// </summary>
        private bool? isTrashFolder = null;

        /// <summary>
        /// @util
        /// </summary>
        public bool IsTrashFolder {
            get {
                // The answer is computed once and kept, including a false produced when
                // IsBelowTrash hit an error.
                if (!isTrashFolder.HasValue) {
                    isTrashFolder = IsBelowTrash();
                }
                return isTrashFolder.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Uses the same int.MinValue "not read" sentinel as the other int caches.
        /// </summary>
        private int capabilities = int.MinValue;

        /// <summary>
        /// @util
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        public int Capabilities {
            get {
                if (int.MinValue == capabilities) {
                    // Unlike the other int getters, this one catches every failure, including COM
                    // errors rethrown by GetLongProp. A failure leaves the sentinel in place, so
                    // the next access tries again.
                    try {
                        capabilities = GetLongProp(MAPI.PR_OXFOLDER_CAPABILITES);
                    } catch (Exception e) {
                        Tools.LogException(e, "error getting mail folder capabilities");
                    }
                }
                return capabilities;
            }
            set {
                // Mail folders may hold any value, and the value is cached even if the write
                // fails, because SetLongProp only logs.
                if (IsMailFolder) {
                    SetLongProp(MAPI.PR_OXFOLDER_CAPABILITES, value);
                    capabilities = value;
                } else if ((int.MinValue == value) && (int.MinValue != capabilities)) {
                    DeleteProp(MAPI.PR_OXFOLDER_CAPABILITES);
                    capabilities = value;
                } else {
                    // Reached for non-mail folders in every other case, including int.MinValue
                    // when the cache already holds int.MinValue.
                    throw new InvalidOperationException("Capabilities are only valid for mail folders");
                }
            }
        }

        /// <summary>
        /// @util
        /// </summary>
        public OXSimpleFolder(SYTENOR.IOXSimpleFolder folder) {

            if (folder == null) {
                throw new ArgumentNullException("folder");
            }

            this.folder = folder;

            // Every wrapper requires the IOXSync interface, because CreatorId, Parent and
            // GetUserID depend on it.
            this.folder.GetIOXSync(out oxSync);

            if (oxSync == null) {
                throw new ApplicationException("Unable to access IOXSync interface");
            }

            // Passing DisplayName here forces a read of PR_DISPLAY_NAME during construction, so a
            // display name lookup happens for each new wrapper.
            Logger.Verbose("OXSimpleFolder initialized for folder '{0}'.", DisplayName);
        }

        /// <summary>
        /// @util
        /// </summary>
        public static OXSimpleFolder Create(string folderEntryID) {
            // Resolves the entry ID through the shared global sync object. The constructor then
            // rejects a null result with ArgumentNullException.
            SYTENOR.IOXSimpleFolder folder = ZenreNor.Globals.OXSync.GetSimpleFolder(folderEntryID);
            return new OXSimpleFolder(folder);
        }

        /// <summary>
        /// @util
        /// </summary>
        public override string ToString() {
            // Used as the "{0}" argument in most log lines, so formatting a log message can itself
            // trigger a display name read.
            return string.Format("Folder [{0}]", DisplayName);
        }

        /// <summary>
        /// @util
        /// @compatibility USM 7.2, 7.4
        /// </summary>
        public int GetUserID() {
            int userID;
            oxSync.GetUserID(out userID);
            return userID;
        }

        /// <summary>
        /// @util
        /// </summary>
        public void DeleteMessage(string entryID) {
            // Null is rejected here; exceptions from the folder's own DeleteMessage are not caught
            // and reach the caller.
            if (entryID == null) {
                throw new ArgumentNullException("entryID");
            }
            folder.DeleteMessage(entryID);
        }

        /// <summary>
        /// @util
        /// </summary>
        public void MoveMessage(string messageEntryID, string targetFolderEntryID) {
            if (messageEntryID == null) {
                throw new ArgumentNullException("messageEntryID");
            }
            if (targetFolderEntryID == null) {
                throw new ArgumentNullException("targetFolderEntryID");
            }
            folder.MoveMessage(messageEntryID, targetFolderEntryID);
        }

        /// <summary>
        /// @util
        /// </summary>
        private bool IsBelowTrash() {
            // The default false is also returned when any step of the walk throws.
            bool isBelowTrash = false;
            try {
                // Looked up once per call, before climbing the hierarchy.
                string trashFolderEntryID = Utils.GetTrashFolderEntryID();
                // go up the folder tree, starting with the current folder
                for (OXSimpleFolder currentFolder = this; null != currentFolder; currentFolder = currentFolder.ParentFolder) {
                    // Entry IDs are compared without regard to case. The walk starts with this
                    // folder itself, so the trash folder also counts as below trash.
                    if (string.Equals(currentFolder.EntryId, trashFolderEntryID, StringComparison.InvariantCultureIgnoreCase)) {
                        isBelowTrash = true;
                        break;
                    }
                }
            } catch (Exception e) {
                // Errors are logged, not rethrown, so IsTrashFolder falls back to false.
                Tools.LogException(e, "error determining if folder is below trash");
            }
            return isBelowTrash;
        }

        /// <summary>
        /// @util
        /// </summary>
        private void DeleteProp(uint propTag) {
            Logger.Verbose("{0}: About to delete MAPI property '0x{1}'...", this, propTag.ToString("x8"));
            try {
                // Failures are logged and swallowed, so the Capabilities setter clears its cache
                // even when the delete did not happen.
                folder.DeleteProp(propTag);
                Logger.Verbose("{0}: MAPI property '0x{1}' deleted successfully.", this, propTag.ToString("x8"));
            } catch (Exception e) {
                Tools.LogException(e, string.Format("{0}: Error deleting MAPI property '0x{1}'", this, propTag.ToString("x8")));
            }
        }

        /// <summary>
        /// @util
        /// </summary>
        private string GetStringProp(uint propTag) {
            string value = null;
            // For PR_DISPLAY_NAME the log gets null instead of this. Logging this calls ToString,
            // which reads DisplayName, which would call this method again and recurse without end.
            Logger.Verbose("{0}: About to get MAPI property '0x{1}'...", MAPI.PR_DISPLAY_NAME == propTag ? null : this, propTag.ToString("x8"));
            try {
                folder.GetStringProp(propTag, out value);
                Logger.Verbose("{0}: MAPI property '0x{1}' read out successfully, value is '{2}'.", MAPI.PR_DISPLAY_NAME == propTag ? null : this, propTag.ToString("x8"), value);
            } catch (COMException e) {
                // ignore property not found
                if ((null != e) && (MAPI_E_NOT_FOUND == e.ErrorCode)) {
                    Logger.Verbose("{0}: MAPI property '0x{1}' not found.", MAPI.PR_DISPLAY_NAME == propTag ? null : this, propTag.ToString("x8"));
                    // A missing string property yields null. Other COM errors are rethrown, and C#
                    // does not route them into the general catch below.
                    return null;
                }
                throw;
            } catch (Exception e) {
                // For non-COM failures the method logs and returns whatever value holds, which is
                // null unless the call had already set it.
                Tools.LogException(e, string.Format("{0}: Error getting MAPI property '0x{1}'", MAPI.PR_DISPLAY_NAME == propTag ? null : this, propTag.ToString("x8")));
            }
            return value;
        }

        /// <summary>
        /// @util
        /// </summary>
        private string GetBinProp(uint propTag) {
            string value = null;
            Logger.Verbose("{0}: About to get MAPI property '0x{1}'...", this, propTag.ToString("x8"));
            try {
                folder.GetBinProp(propTag, out value);
                Logger.Verbose("{0}: MAPI property '0x{1}' read out successfully, value is '{2}'.", this, propTag.ToString("x8"), value);
            } catch (COMException e) {
                // ignore property not found
                if ((null != e) && (MAPI_E_NOT_FOUND == e.ErrorCode)) {
                    // Not found only logs, and value stays null.
                    Logger.Verbose("{0}: MAPI property '0x{1}' not found.", this, propTag.ToString("x8"));
                } else {
                    // A rethrown COM error reaches the caller; only non-COM exceptions are
                    // swallowed below.
                    throw;
                }
            } catch (Exception e) {
                Tools.LogException(e, string.Format("{0}: Error getting MAPI property '0x{1}'", this, propTag.ToString("x8")));
            }
            return value;
        }

        /// <summary>
        /// @util
        /// </summary>
        private int GetLongProp(uint propTag) {
            // Returned unchanged when the property is missing, which matches the int.MinValue "not
            // read" sentinel used by the caching getters.
            int value = int.MinValue;
            Logger.Verbose("{0}: About to get MAPI property '0x{1}'...", this, propTag.ToString("x8"));
            try {
                folder.GetLongProp(propTag, out value);
                Logger.Verbose("{0}: MAPI property '0x{1}' read out successfully, value is '{2}'.", this, propTag.ToString("x8"), value);
            } catch (COMException e) {
                // ignore property not found
                if ((null != e) && (MAPI_E_NOT_FOUND == e.ErrorCode)) {
                    Logger.Verbose("{0}: MAPI property '0x{1}' not found.", this, propTag.ToString("x8"));
                } else {
                    // Other COM errors propagate. The Capabilities getter catches them, but
                    // OwnRightsValue and FolderTypeValue do not.
                    throw;
                }
            } catch (Exception e) {
                Tools.LogException(e, string.Format("{0}: Error getting MAPI property '0x{1}'", this, propTag.ToString("x8")));
            }
            return value;
        }

        /// <summary>
        /// @util
        /// </summary>
        private void SetStringProp(uint propTag, string value) {
            Logger.Verbose("{0}: About to set MAPI property '0x{1}' to '{2}'...", this, propTag.ToString("x8"), value);
            try {
                // Failures are logged and swallowed, so the JsonPermissions setter still caches
                // the new text.
                folder.SetStringProp(propTag, value);
                Logger.Verbose("{0}: MAPI property '0x{1}' set successfully to '{2}'.", this, propTag.ToString("x8"), value);
            } catch (Exception e) {
                Tools.LogException(e, string.Format("{0}: Error setting MAPI property '0x{1}' to '{2}'", this, propTag.ToString("x8"), value));
            }
        }

        /// <summary>
        /// @util
        /// </summary>
        private void SetLongProp(uint propTag, int value) {
            Logger.Verbose("{0}: About to set MAPI property '0x{1}' to '{2}'...", this, propTag.ToString("x8"), value);
            try {
                // Because errors are swallowed, the OwnRightsValue and FolderTypeValue setters
                // cache the value whether or not it reached the folder.
                folder.SetLongProp(propTag, value);
                Logger.Verbose("{0}: MAPI property '0x{1}' set successfully to '{2}'.", this, propTag.ToString("x8"), value);
            } catch (Exception e) {
                Tools.LogException(e, string.Format("{0}: Error setting MAPI property '0x{1}' to '{2}'", this, propTag.ToString("x8"), value));
            }
        }

        /// <summary>
        /// @util
        /// </summary>
        private void SetBinProp(uint propTag, string value) {
            Logger.Verbose("{0}: About to set MAPI property '0x{1}' to '{2}'...", this, propTag.ToString("x8"), value);
            try {
                // Same swallow-and-log handling as the other setters; the caller cannot tell
                // whether the write succeeded.
                folder.SetBinProp(propTag, value);
                Logger.Verbose("{0}: MAPI property '0x{1}' set successfully to '{2}'.", this, propTag.ToString("x8"), value);
            } catch (Exception e) {
                Tools.LogException(e, string.Format("{0}: Error setting MAPI property '0x{1}' to '{2}'", this, propTag.ToString("x8"), value));
            }
        }
    }
}
