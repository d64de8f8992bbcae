/*
 * Models a folder as JSON-mapped properties, each with a column number, whose setters go through
 * the inherited Set helper. Integer fields use int.MinValue and loosely typed fields use null to
 * mean not set, matching each DefaultValue attribute. Boolean views such as HasSubfolders and
 * Subscribed wrap object-typed JSON fields, and ReadOnly derives a yes-or-no from own_rights,
 * which may arrive as a number or as text.
 */
using System;
using System.ComponentModel;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Folders {
    public class Folder : OXCommonObject<Folder> {
        /// <summary>
        /// Private fields are hidden from JSON; the attributed properties below carry the JSON
        /// names.
        /// </summary>
        [JsonIgnore]
        private string title;
        [JsonIgnore]
        private int jsonType = int.MinValue;
        [JsonIgnore]
        private string module;
        /// <summary>
        /// Excluded from JSON, so parsing never fills it.
        /// </summary>
        [JsonIgnore]
        public Folder[] Subfolders;
        /// <summary>
        /// Typed as object so an absent value stays null rather than false.
        /// </summary>
        [JsonIgnore]
        private object jsonHasSubfolders;
        [JsonIgnore]
        private object ownRights;
        [JsonIgnore]
        private Permission[] permissions;
        [JsonIgnore]
        private int capabilities = int.MinValue;
        [JsonIgnore]
        private object jsonSubscribed;
        [JsonIgnore]
        private object jsonSubscrSubflds;
        [JsonIgnore]
        private int standardFolderType = int.MinValue;
        [JsonIgnore]
        private string[] supportedCapabilities;

        [JsonName("title"), OXColumnID(300), DefaultValue(null)]
        public string Title {
            get { return this.title; }
            set { Set(ref title, value); }
        }
        [JsonName("module"), OXColumnID(301), DefaultValue(null)]
        public string Module {
            get { return this.module; }
            set { Set(ref module, value); }
        }
        [JsonName("type"), OXColumnID(302), DefaultValue(int.MinValue)]
        public int JsonType {
            get { return this.jsonType; }
            set { Set(ref jsonType, value); }
        }
        /// <summary>
        /// Maps the int.MinValue marker to FolderType.Unknown and back; setting Unknown stores
        /// int.MinValue, while any other value is stored as its integer.
        /// </summary>
        [JsonIgnore]
        public FolderType Type {
            get { return JsonType == int.MinValue ? FolderType.Unknown : ((FolderType)JsonType); }
            set {
                JsonType = value == FolderType.Unknown ? int.MinValue : (int)value;
            }
        }
        /// <summary>
        /// Null reads as false; a non-null value must be a boxed bool or the cast throws. Setting
        /// stores a boxed bool.
        /// </summary>
        [JsonIgnore]
        public bool HasSubfolders {
            get { return (JsonHasSubfolders != null && (bool)JsonHasSubfolders); }
            set { JsonHasSubfolders = value; }
        }
        [JsonName("subfolders"), OXColumnID(304), DefaultValue(null)]
        public object JsonHasSubfolders {
            get { return this.jsonHasSubfolders; }
            set { Set(ref jsonHasSubfolders, value); }
        }
        [JsonName("own_rights"), OXColumnID(305), DefaultValue(null)]
        public object OwnRights {
            get { return this.ownRights; }
            set { Set(ref ownRights, value); }
        }
        [JsonName("permissions"), OXColumnID(306), DefaultValue(null)]
        public Permission[] Permissions {
            get { return this.permissions; }
            set { Set(ref permissions, value); }
        }
        [JsonName("capabilities"), OXColumnID(313), DefaultValue(int.MinValue)]
        public int Capabilities {
            get { return this.capabilities; }
            set { Set(ref capabilities, value); }
        }
        /// <summary>
        /// Same null-as-false rule as HasSubfolders.
        /// </summary>
        [JsonIgnore]
        public bool Subscribed {
            get { return (JsonSubscribed != null && (bool)JsonSubscribed); }
            set { JsonSubscribed = value; }
        }
        [JsonName("subscribed"), OXColumnID(314), DefaultValue(null)]
        public object JsonSubscribed {
            get { return this.jsonSubscribed; }
            set { Set(ref jsonSubscribed, value); }
        }
        [JsonIgnore]
        public bool SubscrSubflds {
            get { return (JsonSubscrSubflds != null && (bool)JsonSubscrSubflds); }
            set { JsonSubscrSubflds = value; }
        }
        [JsonName("subscr_subflds"), OXColumnID(315), DefaultValue(null)]
        public object JsonSubscrSubflds {
            get { return this.jsonSubscrSubflds; }
            set { Set(ref jsonSubscrSubflds, value); }
        }
        [JsonName("standard_folder_type"), OXColumnID(316), DefaultValue(int.MinValue)]
        public int StandardFolderType {
            get { return this.standardFolderType; }
            set { Set(ref standardFolderType, value); }
        }
        [JsonName("supported_capabilities"), OXColumnID(317), DefaultValue(null)]
        public string[] SupportedCapabilities {
            get { return this.supportedCapabilities; }
            set { Set(ref supportedCapabilities, value); }
        }


        /// <summary>
        /// Null own_rights means read-only. A numeric value is writable if any of bits 2, 4 or 64
        /// is set: 4 gives false, 1 gives true. A non-numeric value is writable when it contains w
        /// in either case.
        /// </summary>
        [JsonIgnore]
        public bool ReadOnly {
            get {
                if (OwnRights == null) return true;
                else {
                    int bitmask = 0;
                    string rightsString = OwnRights.ToString();
                    // A number too large for Int32 fails this parse and falls to the letter check,
                    // where digits alone leave it read-only.
                    if (Int32.TryParse(rightsString, out bitmask)) {
                        if (
                           ((bitmask & 2) == 2) ||
                           ((bitmask & 4) == 4) ||
                           ((bitmask & 64) == 64)   
                            ) return false;
                    }
                    else {
                        if (rightsString.Contains("w") || rightsString.Contains("W")) return false;
                    }
                }
                return true;

            }
        }
    }
}
