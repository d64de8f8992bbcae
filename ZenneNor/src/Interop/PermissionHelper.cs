/*
 * Computes and validates folder permission sets. AdjustFolderRights chooses a permission set,
 * folder type and own rights for a folder based on its parent. It starts from a single owner entry
 * with all admin rights from GetPersonalFolderDefaults and combines that with the parent's entries
 * through MergePermissions. CheckPermissions separately rejects a set with no entry allowed to
 * modify permissions. For private and shared folders, it also rejects a set where that right
 * belongs to anyone but the creator. GetFolderRightsString formats a folder's rights for the log
 * lines written before and after an adjustment.
 */
using JsonFx.Json;
using ZenneNor.Properties;
using ZenneNor.Public.Ajax.Common;
using ZenneNor.Public.Ajax.Folders;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace ZenneNor.Interop
{
  /// <summary>
  /// Provides helper methods for folder permissions.
  /// </summary>
  public static class PermissionHelper
  {
    /// <summary>
    /// Every admin flag plus the right to modify permissions; personal defaults grant it, and all
    /// branches of AdjustFolderRights except the shared one use it as the folder's own rights.
    /// </summary>
    private const PermissionFlags AllAdminRights =
        PermissionFlags.Folder_Admin |
        PermissionFlags.Read_Admin |
        PermissionFlags.Modify_Admin |
        PermissionFlags.Delete_Admin |
        PermissionFlags.Admin_ModifyPermissions;

    /// <summary>
    /// Adjusts the folder rights of a folder according to its parent folder.
    /// </summary>
    /// <param name="folder">The Folder.</param>
    public static void AdjustFolderRights(OXSimpleFolder folder)
    {
      Logger.Info("About to adjust folder rights for folder '{0}'...",
                folder.DisplayName);

      // System folders and root folders are refused before any property of the folder is changed,
      // so these exceptions leave the folder as it was.
      if (FolderType.SystemFolder == folder.Type)
      {
        throw new ApplicationException("Unable to adjust folder rights for system folders");
      }

      OXSimpleFolder parentFolder = folder.ParentFolder;

      // A missing parent, or a parent with the same entry ID as the folder itself, is treated as
      // the root.
      if ((parentFolder == null) ||
          (parentFolder.EntryId == folder.EntryId))
      {
        throw new ApplicationException("Unable to adjust folder rights for root folder");
      }

      Logger.Info("Folder rights of parent folder '{0}' are: {1}",
                parentFolder.DisplayName,
                GetFolderRightsString(parentFolder));

      // The owner entry in the defaults is this folder's user in every branch except below a
      // shared folder, where the parent's creator is used instead.
      int userId = folder.GetUserID();
      FolderType parentType = parentFolder.Type;
      Permission[] permissions = null;
      FolderType folderType = FolderType.Private;
      PermissionFlags ownRights = PermissionFlags.Folder_NoPermissions;
      string creatorEntryId = null;

      // The root checks (IPM root, public root, shared root) come before the type checks of the
      // same kind, so a root parent takes its own branch whatever its Type; below the IPM and
      // public roots no parent entries are inherited.
      if (parentFolder.IsIPMRoot)
      {
        Logger.Info("Parent folder is IPM.Root");
        permissions = GetPersonalFolderDefaults(userId.ToString());
        folderType = folder.IsMailFolder ? FolderType.Mail : FolderType.Private;
        ownRights = AllAdminRights;
      }
      else if (FolderType.Private == parentType)
      {
        Logger.Info("Parent folder is a personal folder.");
        // The owner defaults come first, so if the parent already lists this user as a non-group
        // entry, the parent's entry is dropped and the owner keeps all admin rights.
        permissions = MergePermissions(GetPersonalFolderDefaults(userId.ToString()), parentFolder.Permissions);
        folderType = folder.IsMailFolder ? FolderType.Mail : FolderType.Private;
        ownRights = AllAdminRights;
      }
      else if (parentFolder.IsPublicFolders)
      {
        Logger.Info("Parent folder is the root public folder.");
        permissions = GetPersonalFolderDefaults(userId.ToString());
        folderType = FolderType.Public;
        ownRights = AllAdminRights;
      }
      else if (FolderType.Public == parentType)
      {
        Logger.Info("Parent folder is a public folder.");
        permissions = MergePermissions(GetPersonalFolderDefaults(userId.ToString()), parentFolder.Permissions);
        folderType = FolderType.Public;
        ownRights = AllAdminRights;
      }
      else if (parentFolder.IsSharedFolders)
      {
        Logger.Info("Parent folder is the root shared folder.");
        throw new ApplicationException("Unable to adjust rights for subfolder below 'Shared folders'");
      }
      else if (FolderType.Shared == parentType)
      {
        Logger.Info("Parent folder is a shared folder.");
        int creatorId = parentFolder.CreatorId;
        permissions = MergePermissions(GetPersonalFolderDefaults(creatorId.ToString()), parentFolder.Permissions);
        folderType = FolderType.Shared;
        // Below a shared folder the new folder keeps the parent's own rights and creator entry ID
        // rather than full admin rights.
        ownRights = parentFolder.OwnRights;
        creatorEntryId = parentFolder.CreatorEntryId;
      }
      else if (FolderType.Mail == parentType)
      {
        Logger.Info("Parent folder is a mail folder.");
        folderType = folder.IsMailFolder ? FolderType.Mail : FolderType.Private;

        if (FolderType.Mail == folderType)
        {
          Logger.Info("New folder is a mail folder, too.");
          permissions = MergePermissions(GetPersonalFolderDefaults(userId.ToString()), parentFolder.Permissions);
        }
        else
        {
          Logger.Info("New folder is not a mail folder.");
          // A non-mail folder under a mail folder inherits the parent's entries with the right to
          // modify permissions cleared, while the owner entry added first still carries it.
          permissions = MergePermissions(GetPersonalFolderDefaults(userId.ToString()), RemoveAdminPermissions(parentFolder.Permissions));
        }

        ownRights = AllAdminRights;
      }
      else
      {
        throw new ApplicationException("Unknown folder constellation, unable to adjust folder rights");
      }

      // These three assignments run only after a branch succeeded; the capability check below
      // reads the Type set here.
      folder.Permissions = permissions;
      folder.Type = folderType;
      folder.OwnRights = ownRights;

      // int.MinValue marks unset capabilities. They are copied from the parent only for a mail
      // folder of Mail type whose parent has them; any other folder holding a value has it reset
      // to unset.
      if ((int.MinValue != parentFolder.Capabilities) &&
          folder.IsMailFolder &&
          (FolderType.Mail == folder.Type))
      {
        folder.Capabilities = parentFolder.Capabilities;
      }
      else if (int.MinValue != folder.Capabilities)
      {
        Logger.Verbose("Deleting unnecessary capabilities for non-mail folder.");
        folder.Capabilities = int.MinValue;
      }

      Logger.Info("Folder rights for folder '{0}' adjusted successfully to: {1}",
                folder.DisplayName,
                GetFolderRightsString(folder));

      // Only the shared-parent branch fills creatorEntryId, so the other branches leave the
      // folder's creator entry ID untouched.
      if (creatorEntryId != null)
      {
        folder.CreatorEntryId = creatorEntryId;
        Logger.Info("Creator entry ID for folder '{0}' adjusted successfully to: '{1}'",
                  folder.DisplayName,
                  creatorEntryId);
      }
    }

    /// <summary>
    /// Validates the folder permissions of an imported folder.
    /// </summary>
    /// <param name="folder">The Folder.</param>
    /// <param name="permissions">The permission set.</param>
    public static void CheckPermissions(
        OXSimpleFolder folder,
        Permission[] permissions)
    {
      Logger.Verbose("About to validate permissions for folder '{0}'...",
                folder.DisplayName);

      // A null or empty set fails with the same error as a set without any admin entry.
      if ((permissions == null) ||
          (1 > permissions.Length))
      {
        Logger.Warning("No admin permissions found in permission set, permission validation for folder '{0}' failed.",
                    folder.DisplayName);

        throw new ApplicationException(Resources.NoAdminUserFound);
      }

      bool adminFound = false;

      // At least one entry, user or group, must hold the right to modify permissions.
      foreach (Permission permission in permissions)
      {
        if (permission.Admin_ModifyPermissions)
        {
          adminFound = true;
          break;
        }
      }

      if (false == adminFound)
      {
        throw new ApplicationException(Resources.NoAdminUserFound);
      }

      // In a private folder that right must belong to the creator as a user entry, matched by
      // comparing the creator ID's string form with Entity.
      if (FolderType.Private == folder.Type)
      {
        adminFound = false;

        string creatorId = folder.CreatorId.ToString();

        foreach (Permission permission in permissions)
        {
          if ((false == permission.Group) &&
              (permission.Entity == creatorId) &&
              (permission.Admin_ModifyPermissions))
          {
              adminFound = true;
              break;
          }
        }

        if (false == adminFound)
        {
          throw new ApplicationException(Resources.UserNotAdminInPrivateFolder);
        }
      }

      // Private and shared folders allow the right only for the creator: any group entry or other
      // user holding it fails, even when the creator holds it as well.
      if ((FolderType.Private == folder.Type) ||
          (FolderType.Shared == folder.Type))
      {
        string creatorId = folder.CreatorId.ToString();

        foreach (Permission permission in permissions)
        {
          if ((permission.Group) ||
              (permission.Entity != creatorId))
          {
            if (permission.Admin_ModifyPermissions)
            {
              throw new ApplicationException(Resources.OnlyOneAdminAllowed);
            }
          }
        }
      }
    }

    /// <summary>
    /// Creates the default permission set for a personal folder.
    /// </summary>
    /// <param name="ownerUserId">The user id of the owner.</param>
    /// <returns>A permission set granting the owner all admin rights.</returns>
    private static Permission[] GetPersonalFolderDefaults(string ownerUserId)
    {
      // Each call builds a new one-element array with a new user entry (Group false) holding all
      // admin rights for the given id.
      Permission permission = new Permission();
      permission.PermissionFlags = AllAdminRights;
      permission.Group = false;
      permission.Entity = ownerUserId;

      return new Permission[] { permission };
    }

    /// <summary>
    /// Removes the right to modify permissions from every permission of a set.
    /// </summary>
    /// <param name="permissions">The permission set.</param>
    /// <returns>The modified permission set.</returns>
    private static Permission[] RemoveAdminPermissions(Permission[] permissions)
    {
      // Null or empty input is returned as is.
      if ((permissions == null) ||
          (0 == permissions.Length))
      {
        return permissions;
      }

      // The flag is cleared on the entries of the given array itself, and that same array is
      // returned; no copies are made.
      foreach (Permission permission in permissions)
      {
        permission.Admin_ModifyPermissions = false;
      }

      return permissions;
    }

    /// <summary>
    /// Merges two permission sets, entries of the first set take precedence.
    /// </summary>
    /// <param name="permissions1">The first permission set.</param>
    /// <param name="permissions2">The second permission set.</param>
    /// <returns>The merged permission set.</returns>
    private static Permission[] MergePermissions(
        Permission[] permissions1,
        Permission[] permissions2)
    {
      // If either set is null the other is returned unchanged, and that one may be null too.
      if (permissions1 == null)
      {
        return permissions2;
      }

      if (permissions2 == null)
      {
        return permissions1;
      }

      // Example: first [user 5 admin], second [user 5 read, group 3, group 3] gives [user 5 admin,
      // group 3]. An entry is skipped when the merged list already has one with the same Entity
      // and Group, so later duplicates within the second set are dropped as well.
      List<Permission> merged = new List<Permission>(permissions1.Length + permissions2.Length);

      foreach (Permission permission in permissions1)
      {
        merged.Add(permission);
      }

      foreach (Permission permission in permissions2)
      {
        bool found = false;

        foreach (Permission existing in merged)
        {
          if ((existing.Entity == permission.Entity) &&
              (existing.Group == permission.Group))
          {
            found = true;
            break;
          }
        }

        if (false == found)
        {
          merged.Add(permission);
        }
      }

      return merged.ToArray();
    }

    /// <summary>
    /// Builds a readable description of the rights of a folder.
    /// </summary>
    /// <param name="folder">The Folder.</param>
    /// <returns>The description.</returns>
    private static string GetFolderRightsString(OXSimpleFolder folder)
    {
      // Null permissions print as empty text, otherwise as JSON; unset capabilities print empty
      // and others in binary, for example 5 gives 101.
      return string.Format("permissions = '{0}', folder_type = '{1}', own_rights = '{2}', capabilities = '{3}'",
                (folder.Permissions == null) ? string.Empty : JsonWriter.Serialize(folder.Permissions),
                folder.Type,
                folder.OwnRightsValue,
                (int.MinValue == folder.Capabilities) ? string.Empty : Convert.ToString(folder.Capabilities, 2));
    }
  }
}
