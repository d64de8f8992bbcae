/*
 * Models a folder as the server sends it, together with the permission entries attached to it.
 * Each JSON field lives in a private backing field and is reached through a property that carries
 * its JSON name, a DefaultValue and an OXColumnID. Setters go through the base class's Set helper.
 * Unset integers hold int.MinValue and unset flags hold null. Typed wrappers such as Type,
 * HasSubfolders and ReadOnly read these raw values. Permission keeps its rights in one Bits
 * number, and its boolean properties read and write single flags in that number through
 * PermissionFlags.
 */
using System;
using System.Linq;
using JsonFx.Json;
using System.ComponentModel;

namespace ZenneNor.Public.Ajax.Folders
{
    public class Folder : OXCommonObject<Folder>
    {
        /// <summary>
        /// The backing fields hold the values behind the JSON properties below. JsonIgnore keeps
        /// the fields themselves out of the output, so the only JSON names written are those on the
        /// properties.
        /// </summary>
        [JsonIgnore]
        private string title;
        [JsonIgnore]
        private string module;
        /// <summary>
        /// int.MinValue marks an integer as unset. The matching DefaultValue(int.MinValue) on the
        /// property lets the JsonFx writer skip it, while a real 0 is still written.
        /// </summary>
        [JsonIgnore]
        private int jsonType = int.MinValue;
        /// <summary>
        /// Flags are stored as object so there are three states: null when nothing was received,
        /// otherwise a boxed bool. The bool wrappers further down read null as false.
        /// </summary>
        [JsonIgnore]
        private object jsonHasSubfolders = null;
        [JsonIgnore]
        private object ownRights = null;
        /// <summary>
        /// Stays null until the server sends a permissions array or a caller assigns one.
        /// </summary>
        [JsonIgnore]
        private Permission[] permissions = null;
        [JsonIgnore]
        private int capabilities = int.MinValue;
        [JsonIgnore]
        private object jsonSubscribed = null;
        [JsonIgnore]
        private object jsonSubscrSubflds = null;
        [JsonIgnore]
        private int standardFolderType = int.MinValue;
        [JsonIgnore]
        private string[] supportedCapabilities = null;

        /// <summary>
        /// The JSON reader and writer never touch this array, so only code that assigns it directly
        /// fills it.
        /// </summary>
        [JsonIgnore]
        public Folder[] Subfolders;

        #region Jsonnames

        [JsonName("title")]
        [DefaultValue(null)]
        [OXColumnID(300)]
        public string Title
        {
            get { return title; }
            set { Set(ref title, value); }
        }

        [OXColumnID(301)]
        [JsonName("module")]
        [DefaultValue(null)]
        public string Module
        {
            get { return module; }
            set { Set(ref module, value); }
        }

        /// <summary>
        /// Raw numeric type. The typed Type property below reads and writes this value.
        /// </summary>
        [JsonName("type")]
        [DefaultValue(int.MinValue)]
        [OXColumnID(302)]
        public int JsonType
        {
            get { return jsonType; }
            set { Set(ref jsonType, value); }
        }
        /// <summary>
        /// Maps the unset sentinel to FolderType.Unknown and passes every other number through a
        /// plain cast. For example, JsonType 3 reads as (FolderType)3 whether or not the enum
        /// declares that value.
        /// </summary>
        [JsonIgnore]
        public FolderType Type
        {
            get { return (jsonType == int.MinValue) ? FolderType.Unknown : (FolderType)jsonType; }
            // Assigning Unknown stores int.MinValue again, so the field is treated as unset when
            // written. The assignment goes through JsonType so that Set runs.
            set { JsonType = value == FolderType.Unknown ? int.MinValue : (int)value; }
        }

        /// <summary>
        /// Reads false both when the value is missing and when it is an explicit false. If the
        /// stored object is not a boxed bool, the cast throws InvalidCastException.
        /// </summary>
        [JsonIgnore]
        public bool HasSubfolders
        {
            get { return jsonHasSubfolders != null && ((bool)jsonHasSubfolders); }
            // Boxes the bool into JsonHasSubfolders. After any assignment the value is no longer
            // null, so even false is written.
            set { JsonHasSubfolders = value; }
        }

        [DefaultValue(null)]
        [JsonName("subfolders")]
        [OXColumnID(304)]
        public object JsonHasSubfolders
        {
            get { return jsonHasSubfolders; }
            set { Set(ref jsonHasSubfolders, value); }
        }

        /// <summary>
        /// Kept as object because ReadOnly accepts it either as a number or as a string of letters.
        /// </summary>
        [DefaultValue(null)]
        [JsonName("own_rights")]
        [OXColumnID(305)]
        public object OwnRights
        {
            get { return ownRights; }
            set { Set(ref ownRights, value); }
        }                       
        [DefaultValue(null)]
        [OXColumnID(306)]
        [JsonName("permissions")]
        public Permission[] Permissions
        {
            get { return permissions; }
            set { Set(ref permissions, value); }
        }
        /// <summary>
        /// Uses the int.MinValue sentinel like JsonType. No code in this class reads the individual
        /// bits.
        /// </summary>
        [OXColumnID(313)]
        [DefaultValue(int.MinValue)]
        [JsonName("capabilities")]
        public int Capabilities
        {
            get { return capabilities; }
            set { Set(ref capabilities, value); }
        }

        /// <summary>
        /// Same null-means-false reading and boxing setter as HasSubfolders.
        /// </summary>
        [JsonIgnore]
        public bool Subscribed
        {
            get { return jsonSubscribed != null && ((bool)jsonSubscribed); }
            set { JsonSubscribed = value; }
        }
        [DefaultValue(null)]
        [OXColumnID(314)]
        [JsonName("subscribed")]
        public object JsonSubscribed
        {
            get { return jsonSubscribed; }
            set { Set(ref jsonSubscribed, value); }
        }

        /// <summary>
        /// Same null-means-false reading and boxing setter as HasSubfolders.
        /// </summary>
        [JsonIgnore]
        public bool SubscrSubflds
        {
            get { return jsonSubscrSubflds != null && ((bool)jsonSubscrSubflds); }
            set { JsonSubscrSubflds = value; }
        }
        [OXColumnID(315)]
        [DefaultValue(null)]
        [JsonName("subscr_subflds")]
        public object JsonSubscrSubflds
        {
            get { return jsonSubscrSubflds; }
            set { Set(ref jsonSubscrSubflds, value); }
        }

        /// <summary>
        /// Unset stays at int.MinValue, which matches its DefaultValue.
        /// </summary>
        [OXColumnID(316)]
        [JsonName("standard_folder_type")]
        [DefaultValue(int.MinValue)]
        public int StandardFolderType
        {
            get { return standardFolderType; }
            set { Set(ref standardFolderType, value); }
        }

        [DefaultValue(null)]
        [OXColumnID(317)]
        [JsonName("supported_capabilities")]
        public string[] SupportedCapabilities
        {
            get { return supportedCapabilities; }
            set { Set(ref supportedCapabilities, value); }
        }


        #endregion

        #region "Other" Properties
        /// <summary>
        /// Treats a folder as writable only when its own rights grant one of the bits 2, 4 or 64,
        /// or contain a w. For example, own_rights 68 gives 68 &amp; 4 = 4, so the result is false
        /// (not read-only). Own rights of 1 share no bit with 2, 4 or 64, so the result is true.
        /// </summary>
        [JsonIgnore]
        public bool ReadOnly
        {
            get
            {
                // If own_rights is not set is will be read only
                if (OwnRights == null)
                {
                    return true;
                }

                // The value is turned to text first because it may have arrived as a number or as
                // a string. The text form of a boxed number parses back to the same int.
                int rightNumber = 0;
                string rightString = OwnRights.ToString();
                if (int.TryParse(rightString, out rightNumber))
                {
                    // Any one of the three bits is enough to make the folder writable.
                    return !((2 == (rightNumber & 2) || 4 == (rightNumber & 4) || 64 == (rightNumber & 64)));
                }
                else
                {
                    // If the value does not parse as an int, it is searched for a lowercase or
                    // uppercase w. For example, "rw" gives false and "r" gives true.
                    return (!rightString.Contains("w") && !rightString.Contains("W"));
                }
            }
        }
        #endregion
    }   

    /// <summary>
    /// A Permission object describes the access permissions of a certain entity
    /// </summary>
    public class Permission
    {
        #region Jsonmembers

        /// <summary>
        /// The numerical value for the permission
        /// </summary>
        [JsonName("bits")]
        public long Bits { get; set; }

        /// <summary>
        /// A string value showing the rights
        /// </summary>
        [JsonName("rights")]
        public string Rights { get; set; }

        /// <summary>
        /// The id of the entity
        /// </summary>
        [JsonName("entity")]
        public string Entity { get; set; }

        /// <summary>
        /// Flag to determine whether the entity is a group or not
        /// </summary>
        [JsonName("group")]
        public bool Group { get; set; }

        #endregion

        #region Additional Properties

        /// <summary>
        /// Shows Bits as the PermissionFlags enum. Every flag property below reads and writes
        /// through this property, so Bits is the only stored state.
        /// </summary>
        [JsonIgnore]
        public PermissionFlags PermissionFlags
        {
            get { return (PermissionFlags)this.Bits; }
            set { this.Bits = (long)value; }
        }
        [JsonIgnore]
        public string PermissionsBitmask
        {
            // Writes Bits in base 2, padded on the left with zeros to 27 digits. For example, Bits
            // 5 gives 24 zeros followed by 101. PadLeft never shortens the text, so a longer value
            // keeps all its digits.
            get { return Convert.ToString(this.Bits, 2).PadLeft(27, '0'); }
        }

        /// <summary>
        /// Each flag property follows the same pattern. The getter returns true only when every bit
        /// of that flag is set in Bits. The setter ORs the flag in, or clears it with AND NOT, and
        /// leaves all other bits as they were.
        /// </summary>
        [JsonIgnore]
        public bool Folder_NoPermissions
        {
            get { return (PermissionFlags.Folder_NoPermissions == (this.PermissionFlags & PermissionFlags.Folder_NoPermissions)); }
            // Example: when Bits already holds another flag, setting this property to true adds
            // this flag's bits to it. Setting it to false removes only those bits again.
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Folder_NoPermissions : this.PermissionFlags & ~PermissionFlags.Folder_NoPermissions); }
        }
        [JsonIgnore]
        public bool Folder_SeeFolder
        {
            get { return (PermissionFlags.Folder_SeeFolder == (this.PermissionFlags & PermissionFlags.Folder_SeeFolder)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Folder_SeeFolder : this.PermissionFlags & ~PermissionFlags.Folder_SeeFolder); }
        }

        [JsonIgnore]
        public bool Folder_CreateObjects
        {
            get { return (PermissionFlags.Folder_CreateObjects == (this.PermissionFlags & PermissionFlags.Folder_CreateObjects)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Folder_CreateObjects : this.PermissionFlags & ~PermissionFlags.Folder_CreateObjects); }
        }

        [JsonIgnore]
        public bool Folder_CreateSubfolders
        {
            get { return (PermissionFlags.Folder_CreateSubfolders == (this.PermissionFlags & PermissionFlags.Folder_CreateSubfolders)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Folder_CreateSubfolders: this.PermissionFlags & ~PermissionFlags.Folder_CreateSubfolders); }
        }
        [JsonIgnore]
        public bool Folder_Admin
        {
            get { return (PermissionFlags.Folder_Admin == (this.PermissionFlags & PermissionFlags.Folder_Admin)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Folder_Admin : this.PermissionFlags & ~PermissionFlags.Folder_Admin); }
        }

        [JsonIgnore]
        public bool Read_NoPermissions
        {
            get { return (PermissionFlags.Read_NoPermissions == (this.PermissionFlags & PermissionFlags.Read_NoPermissions)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Read_NoPermissions : this.PermissionFlags & ~PermissionFlags.Read_NoPermissions); }
        }

        [JsonIgnore]
        public bool Read_OwnObjects
        {
            get { return (PermissionFlags.Read_OwnObjects == (this.PermissionFlags & PermissionFlags.Read_OwnObjects)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Read_OwnObjects : this.PermissionFlags & ~PermissionFlags.Read_OwnObjects); }
        }
        [JsonIgnore]
        public bool Read_AllObjects
        {
            get { return (PermissionFlags.Read_AllObjects == (this.PermissionFlags & PermissionFlags.Read_AllObjects)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Read_AllObjects : this.PermissionFlags & ~PermissionFlags.Read_AllObjects); }
        }

        [JsonIgnore]
        public bool Read_Admin
        {
            get { return (PermissionFlags.Read_Admin == (this.PermissionFlags & PermissionFlags.Read_Admin)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Read_Admin : this.PermissionFlags & ~PermissionFlags.Read_Admin); }
        }

        [JsonIgnore]
        public bool Modify_NoPermissions
        {
            get { return (PermissionFlags.Modify_NoPermissions == (this.PermissionFlags & PermissionFlags.Modify_NoPermissions)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Modify_NoPermissions : this.PermissionFlags & ~PermissionFlags.Modify_NoPermissions); }
        }

        [JsonIgnore]
        public bool Modify_OwnObjects
        {
            get { return (PermissionFlags.Modify_OwnObjects == (this.PermissionFlags & PermissionFlags.Modify_OwnObjects)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Modify_OwnObjects : this.PermissionFlags & ~PermissionFlags.Modify_OwnObjects); }
        }
        [JsonIgnore]
        public bool Modify_AllObjects
        {
            get { return (PermissionFlags.Modify_AllObjects == (this.PermissionFlags & PermissionFlags.Modify_AllObjects)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Modify_AllObjects : this.PermissionFlags & ~PermissionFlags.Modify_AllObjects); }
        }

        [JsonIgnore]
        public bool Modify_Admin
        {
            get { return (PermissionFlags.Modify_Admin == (this.PermissionFlags & PermissionFlags.Modify_Admin)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Modify_Admin : this.PermissionFlags & ~PermissionFlags.Modify_Admin); }
        }

        [JsonIgnore]
        public bool Delete_NoPermissions
        {
            get { return (PermissionFlags.Delete_NoPermissions == (this.PermissionFlags & PermissionFlags.Delete_NoPermissions)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Delete_NoPermissions : this.PermissionFlags & ~PermissionFlags.Delete_NoPermissions); }
        }

        [JsonIgnore]
        public bool Delete_OwnObjects
        {
            get { return (PermissionFlags.Delete_OwnObjects == (this.PermissionFlags & PermissionFlags.Delete_OwnObjects)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Delete_OwnObjects : this.PermissionFlags & ~PermissionFlags.Delete_OwnObjects); }
        }
        [JsonIgnore]
        public bool Delete_AllObjects
        {
            get { return (PermissionFlags.Delete_AllObjects == (this.PermissionFlags & PermissionFlags.Delete_AllObjects)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Delete_AllObjects : this.PermissionFlags & ~PermissionFlags.Delete_AllObjects); }
        }

        [JsonIgnore]
        public bool Delete_Admin
        {
            get { return (PermissionFlags.Delete_Admin == (this.PermissionFlags & PermissionFlags.Delete_Admin)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Delete_Admin : this.PermissionFlags & ~PermissionFlags.Delete_Admin); }
        }

        [JsonIgnore]
        public bool Admin_NoPermissions
        {
            get { return (PermissionFlags.Admin_NoPermissions == (this.PermissionFlags & PermissionFlags.Admin_NoPermissions)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Admin_NoPermissions : this.PermissionFlags & ~PermissionFlags.Admin_NoPermissions); }
        }

        [JsonIgnore]
        public bool Admin_ModifyPermissions
        {
            get { return (PermissionFlags.Admin_ModifyPermissions == (this.PermissionFlags & PermissionFlags.Admin_ModifyPermissions)); }
            set { this.PermissionFlags = (value ? this.PermissionFlags | PermissionFlags.Admin_ModifyPermissions : this.PermissionFlags & ~PermissionFlags.Admin_ModifyPermissions); }
        }        
        #endregion

        /// <summary>
        /// Returns the permission as JSON from JsonFx. Bits, rights, entity and group are written,
        /// and the JsonIgnore flag views are left out.
        /// </summary>
        public override string ToString()
        {
            return JsonWriter.Serialize(this);
        }
    }
}
