/*
 * Extends the shared contact data with user-only columns 610 to 615: aliases, time zone, locale,
 * group ids, contact id and login info. Each property maps a backing field to a JSON name and
 * column number and writes through the inherited Set helper, with null meaning not set.
 */
using System.ComponentModel;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.User {
    public class User : ZenneNor.Public.Ajax.Contacts.ContactData<User> {
        /// <summary>
        /// Backing fields carry JsonIgnore; the properties below hold the JSON names.
        /// </summary>
        [JsonIgnore]
        private string[] aliases;
        [JsonIgnore]
        private string timeZone;
        [JsonIgnore]
        private string locale;
        [JsonIgnore]
        private int[] groups;
        [JsonIgnore]
        private string contactId;
        [JsonIgnore]
        private string loginInfo;

        [JsonName("aliases"), OXColumnID(610), DefaultValue(null)]
        public string[] Aliases {
            get { return this.aliases; }
            set { Set(ref aliases, value); }
        }

        [JsonName("timezone"), OXColumnID(611), DefaultValue(null)]
        public string TimeZone {
            get { return this.timeZone; }
            set { Set(ref timeZone, value); }
        }

        [JsonName("locale"), OXColumnID(612), DefaultValue(null)]
        public string Locale {
            get { return this.locale; }
            set { Set(ref locale, value); }
        }

        /// <summary>
        /// Group ids are integers, while ContactId is kept as a string.
        /// </summary>
        [JsonName("groups"), OXColumnID(613), DefaultValue(null)]
        public int[] Groups {
            get { return this.groups; }
            set { Set(ref groups, value); }
        }

        [JsonName("contact_id"), OXColumnID(614), DefaultValue(null)]
        public string ContactId {
            get { return this.contactId; }
            set { Set(ref contactId, value); }
        }

        [JsonName("login_info"), OXColumnID(615), DefaultValue(null)]
        public string LoginInfo {
            get { return this.loginInfo; }
            set { Set(ref loginInfo, value); }
        }
    }
}
