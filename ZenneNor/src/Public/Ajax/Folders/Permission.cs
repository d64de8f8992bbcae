/*
 * Holds one permission entry from JSON: a bit set, a rights string, an entity and a group flag.
 * PermissionFlags gives a typed view of Bits, and every boolean property reads or changes one flag
 * through that view, so all edits end up in Bits. PermissionsBitmask and ToString render the entry
 * for reading.
 */
using System;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Folders {
    public class Permission {
        /// <summary>
        /// Raw bit set, and the only state the boolean properties read and write.
        /// </summary>
        [JsonName("bits")]
        public long Bits { get; set; }
        [JsonName("rights")]
        public string Rights { get; set; }
        [JsonName("entity")]
        public string Entity { get; set; }
        [JsonName("group")]
        public bool Group { get; set; }

        /// <summary>
        /// Casts straight to and from Bits with no check, so bits outside the enum survive a round
        /// trip.
        /// </summary>
        [JsonIgnore]
        public PermissionFlags PermissionFlags {
            get { return (PermissionFlags)Bits; }
            set { Bits = (long)value; }
        }



        #region readable stuff
        /// <summary>
        /// Bits in base 2, left-padded with zeros to 27 digits; 5 gives 24 zeros then 101. Longer
        /// values are not cut, and a negative value prints all 64 bits.
        /// </summary>
        [JsonIgnore]
        public string PermissionsBitmask {
            get {
                return Convert.ToString(Bits, 2).PadLeft(27, '0');
            }
        }


        #region folder_permissions


        /// <summary>
        /// Each getter here is true only when every bit of its flag is set in PermissionFlags; if a
        /// flag's value were zero, its getter would always return true.
        /// </summary>
        [JsonIgnore]
        public bool Folder_NoPermissions {
            get { return (PermissionFlags.FOLDER_NONE == (PermissionFlags.FOLDER_NONE & this.PermissionFlags)); }
            // Setting true ORs the flag in, while false clears all of its bits, which also removes
            // any bits it shares with another flag.
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.FOLDER_NONE : this.PermissionFlags & ~PermissionFlags.FOLDER_NONE; }
        }
        /// <summary>
        /// Independent of the other folder flags: setting one does not clear the rest, so several
        /// can be on at once.
        /// </summary>
        [JsonIgnore]
        public bool Folder_SeeFolder {
            get { return (PermissionFlags.FOLDER_VIEW == (PermissionFlags.FOLDER_VIEW & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.FOLDER_VIEW : this.PermissionFlags & ~PermissionFlags.FOLDER_VIEW; }
        }
        [JsonIgnore]
        public bool Folder_CreateObjects {
            get { return (PermissionFlags.FOLDER_CREATE_OBJECTS == (PermissionFlags.FOLDER_CREATE_OBJECTS & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.FOLDER_CREATE_OBJECTS : this.PermissionFlags & ~PermissionFlags.FOLDER_CREATE_OBJECTS; }
        }
        [JsonIgnore]
        public bool Folder_CreateSubfolders {
            get { return (PermissionFlags.FOLDER_CREATE_SUBFOLDERS == (PermissionFlags.FOLDER_CREATE_SUBFOLDERS & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.FOLDER_CREATE_SUBFOLDERS : this.PermissionFlags & ~PermissionFlags.FOLDER_CREATE_SUBFOLDERS; }
        }
        /// <summary>
        /// Distinct from the Admin_ properties below, which test the FOLDER_ADMIN_ flags.
        /// </summary>
        [JsonIgnore]
        public bool Folder_Admin {
            get { return (PermissionFlags.FOLDER_ADMIN == (PermissionFlags.FOLDER_ADMIN & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.FOLDER_ADMIN : this.PermissionFlags & ~PermissionFlags.FOLDER_ADMIN; }
        }

        #endregion

        #region read_permissions

        /// <summary>
        /// The read, modify and delete regions follow the same set-or-clear pattern against their
        /// own flags.
        /// </summary>
        [JsonIgnore]
        public bool Read_NoPermissions {
            get { return (PermissionFlags.READ_NONE == (PermissionFlags.READ_NONE & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.READ_NONE : this.PermissionFlags & ~PermissionFlags.READ_NONE; }
        }

        [JsonIgnore]
        public bool Read_OwnObjects {
            get { return (PermissionFlags.READ_OWN == (PermissionFlags.READ_OWN & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.READ_OWN : this.PermissionFlags & ~PermissionFlags.READ_OWN; }
        }
        /// <summary>
        /// Setting this leaves Read_OwnObjects as it was; no property here keeps levels exclusive.
        /// </summary>
        [JsonIgnore]
        public bool Read_AllObjects {
            get { return (PermissionFlags.READ_ALL == (PermissionFlags.READ_ALL & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.READ_ALL : this.PermissionFlags & ~PermissionFlags.READ_ALL; }
        }
        [JsonIgnore]
        public bool Read_Admin {
            get { return (PermissionFlags.READ_ADMIN == (PermissionFlags.READ_ADMIN & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.READ_ADMIN : this.PermissionFlags & ~PermissionFlags.READ_ADMIN; }
        }

        #endregion

        #region modify_permissions

        [JsonIgnore]
        public bool Modify_NoPermissions {
            get { return (PermissionFlags.MODIFY_NONE == (PermissionFlags.MODIFY_NONE & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.MODIFY_NONE : this.PermissionFlags & ~PermissionFlags.MODIFY_NONE; }
        }

        [JsonIgnore]
        public bool Modify_OwnObjects {
            get { return (PermissionFlags.MODIFY_OWN == (PermissionFlags.MODIFY_OWN & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.MODIFY_OWN : this.PermissionFlags & ~PermissionFlags.MODIFY_OWN; }
        }
        /// <summary>
        /// Each setter reads PermissionFlags, changes it and writes it back, so two setters run in
        /// a row on the same object both take effect.
        /// </summary>
        [JsonIgnore]
        public bool Modify_AllObjects {
            get { return (PermissionFlags.MODIFY_ALL == (PermissionFlags.MODIFY_ALL & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.MODIFY_ALL : this.PermissionFlags & ~PermissionFlags.MODIFY_ALL; }
        }
        [JsonIgnore]
        public bool Modify_Admin {
            get { return (PermissionFlags.MODIFY_ADMIN == (PermissionFlags.MODIFY_ADMIN & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.MODIFY_ADMIN : this.PermissionFlags & ~PermissionFlags.MODIFY_ADMIN; }
        }

        #endregion

        #region delete_permissions

        /// <summary>
        /// A true getter here says only that this flag's bits are present, not that the other
        /// delete flags are absent.
        /// </summary>
        [JsonIgnore]
        public bool Delete_NoPermissions {
            get { return (PermissionFlags.DELETE_NONE == (PermissionFlags.DELETE_NONE & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.DELETE_NONE : this.PermissionFlags & ~PermissionFlags.DELETE_NONE; }
        }

        [JsonIgnore]
        public bool Delete_OwnObjects {
            get { return (PermissionFlags.DELETE_OWN == (PermissionFlags.DELETE_OWN & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.DELETE_OWN : this.PermissionFlags & ~PermissionFlags.DELETE_OWN; }
        }
        [JsonIgnore]
        public bool Delete_AllObjects {
            get { return (PermissionFlags.DELETE_ALL == (PermissionFlags.DELETE_ALL & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.DELETE_ALL : this.PermissionFlags & ~PermissionFlags.DELETE_ALL; }
        }
        [JsonIgnore]
        public bool Delete_Admin {
            get { return (PermissionFlags.DELETE_ADMIN == (PermissionFlags.DELETE_ADMIN & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.DELETE_ADMIN : this.PermissionFlags & ~PermissionFlags.DELETE_ADMIN; }
        }

        #endregion

        #region folder_admin

        /// <summary>
        /// Checked the same way; setting Admin_ModifyPermissions to false clears only that flag's
        /// bits.
        /// </summary>
        [JsonIgnore]
        public bool Admin_NoPermissions {
            get { return (PermissionFlags.FOLDER_ADMIN_NONE == (PermissionFlags.FOLDER_ADMIN_NONE & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.FOLDER_ADMIN_NONE : this.PermissionFlags & ~PermissionFlags.FOLDER_ADMIN_NONE; }
        }

        [JsonIgnore]
        public bool Admin_ModifyPermissions {
            get { return (PermissionFlags.FOLDER_ADMIN_MODIFY_PERMISSIONS == (PermissionFlags.FOLDER_ADMIN_MODIFY_PERMISSIONS & this.PermissionFlags)); }
            set { this.PermissionFlags = value ? this.PermissionFlags | PermissionFlags.FOLDER_ADMIN_MODIFY_PERMISSIONS : this.PermissionFlags & ~PermissionFlags.FOLDER_ADMIN_MODIFY_PERMISSIONS; }
        }
        #endregion

        #endregion



        /// <summary>
        /// Serializes the whole entry with JsonFx, so the JsonIgnore views are left out and only
        /// bits, rights, entity and group appear.
        /// </summary>
        public override string ToString() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
    }
}
