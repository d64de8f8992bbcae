/*
 * Defines a list view row for a permission holder, either a user or a group, that carries the
 * Permission it shows and its entity ID. One constructor builds the row from an Outlook address
 * entry, extracting the ID and granting a preset set of folder rights; the other builds it from an
 * existing Permission and resolves its display text through the global address book. A static
 * ImageList supplies icons whose indexes match the IDX_ constants.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using ZenneNor.Public.Ajax.Folders;

namespace ZenneNor.Forms
{
    /// <summary>
    /// Represents a list view item
    /// </summary>
    public class UserListViewItem : ListViewItem
    {
        /// <summary>
        /// Matches just a user
        /// </summary>
        public const int IDX_USER = 0;
        
        /// <summary>
        /// Matches a group
        /// </summary>
        public const int IDX_GROUP = 1;
        
        /// <summary>
        /// matches a resource
        /// </summary>
        public const int IDX_RESOURCE = 2;

        /// <summary>
        /// Get a configured imagelist
        /// </summary>
        public static ImageList ImageListIcons
        {
            // The setter is private so only the static constructor builds the list.
            get; private set;
        }

        /// <summary>
        /// Runs once per process; the image order must match IDX_USER, IDX_GROUP and IDX_RESOURCE.
        /// </summary>
        static UserListViewItem()
        {
            ImageListIcons = new ImageList();
            ImageListIcons.Images.Add(Utils.GetImage("user.png"));
            ImageListIcons.Images.Add(Utils.GetImage("group.png"));
            ImageListIcons.Images.Add(Utils.GetImage("resource.png"));
        }

        /// <summary>
        /// OX id (user / group id)
        /// </summary>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// true if a group
        /// </summary>
        public bool IsGroup
        {
            get;
            set;
        }

        /// <summary>
        /// configure permission
        /// </summary>
        public Permission Permission
        {
            get;
            set;
        }

        /// <summary>
        /// Create a new listview item from the specified addressentry
        /// </summary>
        /// <param name="addressEntry"></param>
        public UserListViewItem(AddressEntry addressEntry)
        {
            DateTime now = DateTime.Now;

            SYTENOR.OXABEIDTYPE type;
            uint oxid;

            // The extracted numeric ID becomes Permission.Entity and Id as a string; an address
            // entry without one throws instead of producing a row.
            if (GlobalAddressBook.Instance.ExtractOXID(addressEntry, out type, out oxid))
            {
                Permission = new Permission();
                // New entries start with create, read all, modify all and delete all rights.
                Permission.PermissionFlags = PermissionFlags.Folder_CreateObjects | PermissionFlags.Read_AllObjects | PermissionFlags.Modify_AllObjects | PermissionFlags.Delete_AllObjects;
                Permission.Entity = oxid.ToString();
                this.Id = Permission.Entity;
                this.Text = addressEntry.Name;

                if (SYTENOR.OXABEIDTYPE.OXABEID_USER == type)
                {
                    this.IsGroup = false;
                    Permission.Group = false;
                    this.ImageIndex = IDX_USER;
                    // Only user rows get the address as a second column; group rows have none.
                    this.SubItems.Add(addressEntry.Address);
                }
                else if (SYTENOR.OXABEIDTYPE.OXABEID_GROUP == type)
                {
                    this.IsGroup = true;
                    Permission.Group = true;
                    this.ImageIndex = IDX_GROUP;
                }
                else
                {
                    // Any type other than user or group is rejected, so no row here ever uses
                    // IDX_RESOURCE.
                    throw new ApplicationException("Only groups and users can be added");
                }
            }
            else
            {
                throw new ApplicationException("Unable to get OX ID from address entry");
            }
        }

        /// <summary>
        /// create a new list item to show in the GAB listing
        /// </summary>
        /// <param name="permission">permission configuration</param>
        /// <param name="listViewGroup">the listview group in which the user will be displayed</param>
        public UserListViewItem(Permission permission, ListViewGroup listViewGroup)
            : base("[...]", permission.Group ? IDX_GROUP : IDX_USER, listViewGroup)
        {
            // The base call already set the placeholder text "[...]" and chose the icon from
            // permission.Group; the lookups below replace the text.
            Permission = permission;
            Id = permission.Entity;
            string description;

            if (permission.Group)
            {
                #region group lookup
                try
                {
                    if (!GlobalAddressBook.Instance.LookupGroup(permission.Entity, out description))
                    {
                        Logger.Warning("Unable to lookup group with id '{0}'.", permission.Entity);
                        // Both a failed lookup and an exception fall back to the formatted
                        // UnresolvedGroup text containing the entity ID.
                        description = String.Format(Properties.Resources.UnresolvedGroup, permission.Entity);
                    }
                }
                catch (System.Exception ex)
                {
                    Public.Tools.LogException(ex, "Error looking up group");
                    description = String.Format(Properties.Resources.UnresolvedGroup, permission.Entity);
                }

                this.Text = description;

                #endregion
            }
            else
            {
                #region user lookup
                string mailAddress = null;
                string accountName = null;

                try
                {
                    // On failure or exception the text becomes the UnresolvedUser text with the
                    // entity ID.
                    if (!GlobalAddressBook.Instance.LookupUser(permission.Entity, out accountName, out mailAddress, true))
                    {
                        Logger.Warning("Unable to lookup user with id '{0}'.", permission.Entity);
                        mailAddress = String.Format(Properties.Resources.UnresolvedUser, permission.Entity);
                    }
                }
                catch (System.Exception ex)
                {
                    Public.Tools.LogException(ex, "Error looking up user");
                    mailAddress = String.Format(Properties.Resources.UnresolvedUser, permission.Entity);
                }

                this.Text = mailAddress;
                // The account column is added only when the lookup left a non-null account name.
                if (null != accountName)
                {
                    this.SubItems.Add(accountName);
                }

                #endregion
            }
        }

        #region Async UI-Fill

        private delegate void SetTextDelegate(string text, string subItemText);

        private void SetText(String text, String subItemText)
        {
            this.Text = text;
            if (null != subItemText)
            {
                this.SubItems.Add(subItemText);
            }
            if (null != this.ListView)
            {
                this.ListView.Refresh();
                this.ListView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                this.ListView.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }

        #endregion
    }
}
