/*
 * Extends the shared contact data with fields only a user has: aliases, time zone, locale, group
 * ids, the id of the linked contact and login info. Each value sits in a private field and is
 * reached through a property that carries its JSON name, an OXColumnID and a null DefaultValue.
 * Setters go through the base class's Set helper, as other contact data types do. Because the
 * default is null, a property that was never assigned can be left out when the object is written.
 */
using System;
using System.ComponentModel;
using JsonFx.Json;

using ZenneNor.Public.Ajax.Contacts;

namespace ZenneNor.Public.Ajax.User
{
    public class User : ContactData<User>
    {
		#region Felder Userdaten
        /// <summary>
        /// Kept out of JSON themselves. The JSON names are on the properties below.
        /// </summary>
        [JsonIgnore]
        private string[] aliases;
        [JsonIgnore]
        private string timeZone;
        [JsonIgnore]
        private string locale;
        /// <summary>
        /// Group ids are held as plain ints, unlike the string ids used by other fields.
        /// </summary>
        [JsonIgnore]
        private int[] groups;
        [JsonIgnore]
        private string contactId;
        [JsonIgnore]
        private string loginInfo;
		#endregion


		#region Properties der Jsonfelder

        [OXColumnID(610)]
        [DefaultValue(null)]
        [JsonName("aliases")]
        public string[] Aliases
        {
            get { return aliases; }
            // As with every property here, assignment runs through Set and does not write the
            // field directly.
            set { Set(ref aliases, value); }
        }

        [OXColumnID(611)]
        [JsonName("timezone")]
        [DefaultValue(null)]
        public string TimeZone
        {
            get { return timeZone; }
            set { Set(ref timeZone, value); }
        }

        [OXColumnID(612)]
        [JsonName("locale")]
        [DefaultValue(null)]
        public string Locale
        {
            get { return locale; }
            set { Set(ref locale, value); }
        }

        [OXColumnID(613)]
        [JsonName("groups")]
        [DefaultValue(null)]
        public int[] Groups
        {
            get { return groups; }
            set { Set(ref groups, value); }
        }
        /// <summary>
        /// Holds the linked contact's id as a string, separate from the user's own id in the base
        /// data.
        /// </summary>
        [OXColumnID(614)]
        [JsonName("contact_id")]
        [DefaultValue(null)]
        public string ContactId
        {
            get { return contactId; }
            set { Set(ref contactId, value); }
        }

        [DefaultValue(null)]
        [OXColumnID(615)]
        [JsonName("login_info")]
        public string LoginInfo
        {
            get { return loginInfo; }
            set { Set(ref loginInfo, value); }
        }
		#endregion
	}
}
