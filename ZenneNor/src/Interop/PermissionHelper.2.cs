/*
 * Works out and applies the permission set, folder type, own rights, capabilities and, below
 * shared folders, the creator entry ID of a folder from where its parent sits in the folder tree,
 * and separately validates permission sets. AdjustFolderRights picks one parent constellation,
 * builds a single owner-admin entry with GetPersonalFolderDefaults and merges the parent's entries
 * into it through MergePermissions, clearing their admin flag with RemoveAdminPermissions first
 * when a non-mail folder sits under a mail folder. CheckPermissions only reads its inputs.
 * GetFolderRightsString renders rights for the log before and after a change.
 */
namespace ZenneNor.Interop {
    using System;
    using System.Collections.Generic;
    using ZenneNor.Properties;
    using ZenneNor.Public.Ajax.Folders;

    public static class PermissionHelper {
        /// <summary>
        /// Writes the new rights onto the given folder object and returns nothing. Every
        /// ApplicationException it throws (system folder, root folder, subfolder directly below the
        /// shared root, unknown parent) is raised before any property of the folder is changed.
        /// </summary>
        public static void AdjustFolderRights(OXSimpleFolder folder) {
            Logger.Info("About to adjust folder rights for folder '{0}'...", folder.DisplayName);
            if (FolderType.SystemFolder == folder.Type) {
                throw new ApplicationException("Unable to adjust folder rights for system folders");
            }
            var parentFolder = folder.ParentFolder;
            // A parent with the folder's own entry ID counts the same as no parent, so both are
            // treated as a root.
            if (null == parentFolder || parentFolder.EntryId == folder.EntryId) {
                throw new ApplicationException("Unable to adjust folder rights for root folder");
            }
            Logger.Info("Folder rights of parent folder '{0}' are: {1}", parentFolder.DisplayName, GetFolderRightsString(parentFolder));

            // Every branch builds its admin entry for this user, except the shared branch, which
            // uses the parent's creator instead.
            var defaultOwnerUserId = folder.GetUserID();
            var parentType = parentFolder.Type;
            var permissions = (Permission[])null;
            // These starting values are overwritten by every branch that does not throw; createdBy
            // stays null unless the shared branch runs.
            var type = FolderType.Private;
            var ownRights = PermissionFlags.Folder_NoPermissions;
            var createdBy = (string)null;

            // special constellations
            if (parentFolder.IsIPMRoot) {
                Logger.Info("Parent folder is IPM.Root");
                // IPM.Root folder
                permissions = GetPersonalFolderDefaults(defaultOwnerUserId.ToString());
                type = folder.IsMailFolder ? FolderType.Mail : FolderType.Private;
                ownRights = PermissionFlags.Folder_Admin | PermissionFlags.Read_Admin | PermissionFlags.Modify_Admin | PermissionFlags.Delete_Admin | PermissionFlags.Admin_ModifyPermissions;
            } else if (FolderType.Private == parentType) {
                Logger.Info("Parent folder is a personal folder.");
                // inherit permissions from folder (for personal folders)
                permissions = MergePermissions(GetPersonalFolderDefaults(defaultOwnerUserId.ToString()), parentFolder.Permissions);
                type = folder.IsMailFolder ? FolderType.Mail : FolderType.Private;
                ownRights = PermissionFlags.Folder_Admin | PermissionFlags.Read_Admin | PermissionFlags.Modify_Admin | PermissionFlags.Delete_Admin | PermissionFlags.Admin_ModifyPermissions;
            } else if (parentFolder.IsPublicFolders) {
                Logger.Info("Parent folder is the root public folder.");
                // public root folder
                permissions = GetPersonalFolderDefaults(defaultOwnerUserId.ToString());
                type = FolderType.Public;
                ownRights = PermissionFlags.Folder_Admin | PermissionFlags.Read_Admin | PermissionFlags.Modify_Admin | PermissionFlags.Delete_Admin | PermissionFlags.Admin_ModifyPermissions;
            } else if (FolderType.Public == parentType) {
                Logger.Info("Parent folder is a public folder.");
                // inherit permissions from folder
                permissions = MergePermissions(GetPersonalFolderDefaults(defaultOwnerUserId.ToString()), parentFolder.Permissions);
                type = FolderType.Public;
                ownRights = PermissionFlags.Folder_Admin | PermissionFlags.Read_Admin | PermissionFlags.Modify_Admin | PermissionFlags.Delete_Admin | PermissionFlags.Admin_ModifyPermissions;
            } else if (parentFolder.IsSharedFolders) {
                Logger.Info("Parent folder is the root shared folder.");
                // root shared folder
                throw new ApplicationException("Unable to adjust rights for subfolder below 'Shared folders'");
            } else if (FolderType.Shared == parentType) {
                Logger.Info("Parent folder is a shared folder.");
                // inherit permissions from parent folder and add the creator
                // of the parent folder
                var createdByUserId = parentFolder.CreatorId;
                permissions = MergePermissions(GetPersonalFolderDefaults(createdByUserId.ToString()), parentFolder.Permissions);
                type = FolderType.Shared;
                ownRights = parentFolder.OwnRights;
                createdBy = parentFolder.CreatorEntryId;
            } else if (FolderType.Mail == parentType) {
                Logger.Info("Parent folder is a mail folder.");
                // inherit permissions from mail folder, without admin
                // permissions for non-mail folders
                type = folder.IsMailFolder ? FolderType.Mail : FolderType.Private;
                if (FolderType.Mail == type) {
                    Logger.Info("New folder is a mail folder, too.");
                    permissions = MergePermissions(GetPersonalFolderDefaults(defaultOwnerUserId.ToString()), parentFolder.Permissions);
                } else {
                    Logger.Info("New folder is not a mail folder.");
                    permissions = MergePermissions(GetPersonalFolderDefaults(defaultOwnerUserId.ToString()), RemoveAdminPermissions(parentFolder.Permissions));
                }
                ownRights = PermissionFlags.Folder_Admin | PermissionFlags.Read_Admin | PermissionFlags.Modify_Admin | PermissionFlags.Delete_Admin | PermissionFlags.Admin_ModifyPermissions;
            } else {
                throw new ApplicationException("Unknown folder constellation, unable to adjust folder rights");
            }

            // set new folder rights
            folder.Permissions = permissions;
            // Type must be set before the capabilities check below, which reads folder.Type.
            folder.Type = type;
            folder.OwnRights = ownRights;
            // int.MinValue marks capabilities as unset. Parent capabilities are copied only onto a
            // mail folder of type Mail; in any other case an existing value is reset, so a mail
            // folder holding 5 under a parent with int.MinValue also ends at int.MinValue.
            if (int.MinValue != parentFolder.Capabilities && folder.IsMailFolder && FolderType.Mail == folder.Type) {
                folder.Capabilities = parentFolder.Capabilities;
            } else if (int.MinValue != folder.Capabilities) {
                Logger.Verbose("Deleting unnecessary capabilities for non-mail folder.");
                folder.Capabilities = int.MinValue;
            }

            Logger.Info("Folder rights for folder '{0}' adjusted successfully to: {1}", folder.DisplayName, GetFolderRightsString(folder));

            // Only folders below a shared folder reach this step, since createdBy is set nowhere
            // else.
            if (null != createdBy) {
                folder.CreatorEntryId = createdBy;
                Logger.Info("Creator entry ID for folder '{0}' adjusted successfully to: '{1}'", folder.DisplayName, createdBy);
            }
        }

        /// <summary>
        /// checks if the given permission set is valid
        /// </summary>
        public static void CheckPermissions(OXSimpleFolder folder, Permission[] permissions) {
            Logger.Verbose("About to validate permissions for folder '{0}'...", folder.DisplayName);
            if (null == permissions || 1 > permissions.Length) {
                Logger.Warning("No admin permissions found in permission set, permission validation for folder '{0}' failed.", folder.DisplayName);
                throw new ApplicationException(Resources.NoAdminUserFound);
            }

            // iterate over all permissions, check if there is at least one
            // administrator and that no other admin is set, if folder is private
            bool adminFound = false;
            foreach (var p in permissions) {
                if (p.Admin_ModifyPermissions) {
                    adminFound = true;
                    break;
                }
            }
            if (!adminFound) {
                throw new ApplicationException(Resources.NoAdminUserFound);
            }
            if (FolderType.Private == folder.Type) { // valid only for private folders
                adminFound = false;
                var createdByString = folder.CreatorId.ToString();
                foreach (var p in permissions) {
                    if (!p.Group && p.Entity == createdByString && p.Admin_ModifyPermissions) {
                        adminFound = true;
                        break;
                    }
                }
                if (!adminFound) {
                    throw new ApplicationException(Resources.UserNotAdminInPrivateFolder);
                }
            }
            // more than one administrator for non public folders found
            if (FolderType.Private == folder.Type || FolderType.Shared == folder.Type) { // valid only for private and shared public folders
                var createdByString = folder.CreatorId.ToString();
                foreach (var p in permissions) {
                    // Any group entry with the flag fails here, even one whose Entity string
                    // equals the creator's ID.
                    if ((p.Group || p.Entity != createdByString) && p.Admin_ModifyPermissions) {
                        throw new ApplicationException(Resources.OnlyOneAdminAllowed);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a one-element array with an individual entry for the given user holding the
        /// folder, read, modify and delete admin flags plus Admin_ModifyPermissions; each call
        /// creates a new object.
        /// </summary>
        private static Permission[] GetPersonalFolderDefaults(string ownerUserId) {
            var permission = new Permission {
                PermissionFlags = PermissionFlags.Folder_Admin | PermissionFlags.Read_Admin | PermissionFlags.Modify_Admin | PermissionFlags.Delete_Admin | PermissionFlags.Admin_ModifyPermissions,
                Group = false,
                Entity = ownerUserId
            };
            return new Permission[] { permission };
        }

        /// <summary>
        /// removes admin flag from given permission set
        /// </summary>
        private static Permission[] RemoveAdminPermissions(Permission[] permissions) {
            if (null == permissions || 0 == permissions.Length) {
                return permissions;
            }
            foreach (var p in permissions) {
                // set admin flag to false
                p.Admin_ModifyPermissions = false;
            }
            return permissions;
        }

        /// <summary>
        /// merges both given permission sets
        /// </summary>
        private static Permission[] MergePermissions(Permission[] permissions1, Permission[] permissions2) {
            if (null == permissions1) {
                return permissions2;
            }
            if (null == permissions2) {
                return permissions1;
            }
            // merge permissions
            var mergedPermissions = new List<Permission>(permissions1.Length + permissions2.Length);
            foreach (var p in permissions1) {
                mergedPermissions.Add(p);
            }
            bool alreadyFound;
            foreach (var p in permissions2) {
                alreadyFound = false;
                foreach (var mergedP in mergedPermissions) {
                    if (mergedP.Entity == p.Entity && mergedP.Group == p.Group) {
                        alreadyFound = true;
                        break;
                    }
                }
                if (!alreadyFound) {
                    mergedPermissions.Add(p);
                }
            }
            return mergedPermissions.ToArray();
        }

        /// <summary>
        /// Capabilities are shown in binary, so 5 becomes '101'; null permissions and int.MinValue
        /// capabilities show as empty.
        /// </summary>
        private static string GetFolderRightsString(OXSimpleFolder folder) {
            return string.Format("permissions = '{0}', folder_type = '{1}', own_rights = '{2}', capabilities = '{3}'",
                null == folder.Permissions ? string.Empty : JsonFx.Json.JsonWriter.Serialize(folder.Permissions),
                folder.Type,
                folder.OwnRightsValue,
                int.MinValue == folder.Capabilities ? string.Empty : Convert.ToString(folder.Capabilities, 2));
        }
    }
}
