using System;
namespace ZenneNor.Public.Ajax.Folders {

    /// <summary>
    /// Bitmask of special permission flags.
    /// </summary>
    [Flags]
    public enum PermissionFlags : long {

        /// <summary>
        /// Flag 'folder admin'.
        /// </summary>
        Folder_Admin = 64,

        /// <summary>
        /// Flag 'folder see objects'.
        /// </summary>
        Folder_SeeFolder = 1,

        /// <summary>
        /// Flag 'folder create objects'
        /// </summary>
        Folder_CreateObjects = 2,

        /// <summary>
        /// Flag 'folder create subfolders'
        /// </summary>
        Folder_CreateSubfolders = 4,

        /// <summary>
        /// Flag 'none'
        /// </summary>
        Folder_NoPermissions = 0,

        /// <summary>
        /// Flag 'read admin'.
        /// </summary>
        Read_Admin = 8192,

        /// <summary>
        /// Flag 'read all objects'.
        /// </summary>
        Read_AllObjects = 256,

        /// <summary>
        /// Flag 'read own objects'
        /// </summary>
        Read_OwnObjects = 128,

        /// <summary>
        /// Flag 'none'
        /// </summary>
        Read_NoPermissions = 0,

        /// <summary>
        /// Flag 'modify admin'.
        /// </summary>
        Modify_Admin = 1048576,

        /// <summary>
        /// Flag 'modify all objects'.
        /// </summary>
        Modify_AllObjects = 32768,

        /// <summary>
        /// Flag 'modify own objects'
        /// </summary>
        Modify_OwnObjects = 16384,

        /// <summary>
        /// Flag 'none'
        /// </summary>
        Modify_NoPermissions = 0,

        /// <summary>
        /// Flag 'delete admin'.
        /// </summary>
        Delete_Admin = 134217728,

        /// <summary>
        /// Flag 'delete all objects'.
        /// </summary>
        Delete_AllObjects = 4194304,

        /// <summary>
        /// Flag 'delete own objects'
        /// </summary>
        Delete_OwnObjects = 2097152,

        /// <summary>
        /// Flag 'none'
        /// </summary>
        Delete_NoPermissions = 0,

        /// <summary>
        /// Flag 'admin modify permissions'
        /// </summary>
        Admin_ModifyPermissions = 268435456,

        /// <summary>
        /// Flag 'admin none'
        /// </summary>
        Admin_NoPermissions = 0,
    }

    /// <summary>
    /// Feature bits a folder reports, combined with OR. For example, Permissions plus Sorting gives
    /// 0x09.
    /// </summary>
    [Flags]
    public enum Capabilities : Int32 {

        Permissions = 0x01,
        ThreadOrdering = 0x02,
        QuotaRestrictions = 0x04,
        Sorting = 0x08,
        Subscriptions = 0x10,
    }

    /// <summary>
    /// Values are the numeric codes exchanged with the server, so they are explicit and must not be
    /// renumbered.
    /// </summary>
    public enum FolderType : int {

        Mail = 7,
        Private = 1,
        Public = 2,
        Shared = 3,
        SystemFolder = 5,
        Unknown = 0,
    }

    /// <summary>
    /// Combined permission masks for preset levels. Every *_NoPermissions member is 0, so it adds
    /// nothing and only documents that category. LEVEL_4 = 2 + 256 + 16384 + 2097152 = 2113794.
    /// </summary>
    public static class PermissionLevels {

        /// <summary>
        /// All members are zero, so this level equals 0: no rights at all.
        /// </summary>
        public const PermissionFlags LEVEL_0 = PermissionFlags.Folder_NoPermissions | 
            PermissionFlags.Read_NoPermissions | 
            PermissionFlags.Modify_NoPermissions | 
            PermissionFlags.Delete_NoPermissions | 
            PermissionFlags.Admin_NoPermissions;

        public const PermissionFlags LEVEL_1 = PermissionFlags.Folder_CreateObjects | 
            PermissionFlags.Read_NoPermissions | 
            PermissionFlags.Modify_NoPermissions | 
            PermissionFlags.Delete_NoPermissions | 
            PermissionFlags.Admin_NoPermissions;

        public const PermissionFlags LEVEL_2 = PermissionFlags.Folder_SeeFolder | 
            PermissionFlags.Read_AllObjects | 
            PermissionFlags.Modify_NoPermissions | 
            PermissionFlags.Delete_NoPermissions | 
            PermissionFlags.Admin_NoPermissions;

        public const PermissionFlags LEVEL_3 = PermissionFlags.Folder_CreateObjects | 
            PermissionFlags.Read_AllObjects | 
            PermissionFlags.Modify_NoPermissions | 
            PermissionFlags.Delete_NoPermissions | 
            PermissionFlags.Admin_NoPermissions;

        public const PermissionFlags LEVEL_4 = PermissionFlags.Folder_CreateObjects | 
            PermissionFlags.Read_AllObjects | 
            PermissionFlags.Modify_OwnObjects | 
            PermissionFlags.Delete_OwnObjects | 
            PermissionFlags.Admin_NoPermissions;

        /// <summary>
        /// Differs from LEVEL_4 only by using CreateSubfolders (4) in place of CreateObjects (2).
        /// Since these are separate bits, this level does not include CreateObjects.
        /// </summary>
        public const PermissionFlags LEVEL_5 = PermissionFlags.Folder_CreateSubfolders | 
            PermissionFlags.Read_AllObjects | 
            PermissionFlags.Modify_OwnObjects | 
            PermissionFlags.Delete_OwnObjects | 
            PermissionFlags.Admin_NoPermissions;

        public const PermissionFlags LEVEL_6 = PermissionFlags.Folder_CreateObjects | 
            PermissionFlags.Read_AllObjects | 
            PermissionFlags.Modify_AllObjects | 
            PermissionFlags.Delete_AllObjects | 
            PermissionFlags.Admin_NoPermissions;

        public const PermissionFlags LEVEL_7 = PermissionFlags.Folder_CreateSubfolders | 
            PermissionFlags.Read_AllObjects | 
            PermissionFlags.Modify_AllObjects | 
            PermissionFlags.Delete_AllObjects | 
            PermissionFlags.Admin_NoPermissions;

        /// <summary>
        /// Every admin bit: 64 + 8192 + 1048576 + 134217728 + 268435456 = 403710016.
        /// </summary>
        public const PermissionFlags LEVEL_8 = PermissionFlags.Folder_Admin | 
            PermissionFlags.Read_Admin | 
            PermissionFlags.Modify_Admin | 
            PermissionFlags.Delete_Admin | 
            PermissionFlags.Admin_ModifyPermissions;
    }

}
