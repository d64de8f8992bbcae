/*
 * Mail account record: each property carries its JSON name and a column ID, numbered 1001 to 1037
 * in declaration order. All properties are auto-properties with no setter logic. Integer fields
 * declare int.MinValue as their default and strings null, while the boolean flags declare none and
 * so start as false.
 */
namespace ZenneNor.Public.Ajax.Mail_Account {
    using System.ComponentModel;
    using JsonFx.Json;

    public class MailAccount : OXCommonObject<MailAccount> {
        /// <summary>
        /// Id is an int here, with int.MinValue as its unset default.
        /// </summary>
        [JsonName("id")]
        [OXColumnID(1001)]
        [DefaultValue(int.MinValue)]
        public int Id {
            get;
            set;
        }

        [JsonName("login")]
        [OXColumnID(1002)]
        [DefaultValue(null)]
        public string Login {
            get;
            set;
        }

        /// <summary>
        /// Password is an ordinary string property and is serialized under its JSON name like the
        /// others.
        /// </summary>
        [JsonName("password")]
        [OXColumnID(1003)]
        [DefaultValue(null)]
        public string Password {
            get;
            set;
        }

        /// <summary>
        /// The mail and transport URLs (1004, 1005) sit beside separate server, port, protocol and
        /// secure fields (1015 to 1022) for the same two connections.
        /// </summary>
        [JsonName("mail_url")]
        [OXColumnID(1004)]
        [DefaultValue(null)]
        public string Mail_url {
            get;
            set;
        }

        [JsonName("transport_url")]
        [OXColumnID(1005)]
        [DefaultValue(null)]
        public string Transport_url {
            get;
            set;
        }

        [JsonName("name")]
        [OXColumnID(1006)]
        [DefaultValue(null)]
        public string Name {
            // Name and Primary_address (1006, 1007) are strings that default to null.
            get;
            set;
        }

        [JsonName("primary_address")]
        [OXColumnID(1007)]
        [DefaultValue(null)]
        public string Primary_address {
            get;
            set;
        }

        [JsonName("spam_handler")]
        [OXColumnID(1008)]
        [DefaultValue(null)]
        public string Spam_handler {
            get;
            set;
        }

        /// <summary>
        /// Trash, sent, drafts, spam, confirmed spam and confirmed ham (1009 to 1014) each have a
        /// matching _fullname property (1026 to 1031) in the same order.
        /// </summary>
        [JsonName("trash")]
        [OXColumnID(1009)]
        [DefaultValue(null)]
        public string Trash {
            get;
            set;
        }

        [JsonName("sent")]
        [OXColumnID(1010)]
        [DefaultValue(null)]
        public string Sent {
            get;
            set;
        }

        [JsonName("drafts")]
        [OXColumnID(1011)]
        [DefaultValue(null)]
        public string Drafts {
            get;
            set;
        }

        [JsonName("spam")]
        [OXColumnID(1012)]
        [DefaultValue(null)]
        public string Spam {
            get;
            set;
        }

        [JsonName("confirmed_spam")]
        [OXColumnID(1013)]
        [DefaultValue(null)]
        public string Confirmed_spam {
            get;
            set;
        }

        [JsonName("confirmed_ham")]
        [OXColumnID(1014)]
        [DefaultValue(null)]
        public string Confirmed_ham {
            get;
            set;
        }

        [JsonName("mail_server")]
        [OXColumnID(1015)]
        [DefaultValue(null)]
        public string Mail_server {
            get;
            set;
        }

        /// <summary>
        /// Ports declare int.MinValue as their default, not 0.
        /// </summary>
        [JsonName("mail_port")]
        [OXColumnID(1016)]
        [DefaultValue(int.MinValue)]
        public int Mail_port {
            get;
            set;
        }

        [JsonName("mail_protocol")]
        [OXColumnID(1017)]
        [DefaultValue(null)]
        public string Mail_protocol {
            get;
            set;
        }

        /// <summary>
        /// Mail_secure declares no DefaultValue, unlike its neighbouring fields.
        /// </summary>
        [JsonName("mail_secure")]
        [OXColumnID(1018)]
        public bool Mail_secure {
            get;
            set;
        }

        [JsonName("transport_server")]
        [OXColumnID(1019)]
        [DefaultValue(null)]
        public string Transport_server {
            get;
            set;
        }

        [JsonName("transport_port")]
        [OXColumnID(1020)]
        [DefaultValue(int.MinValue)]
        public int Transport_port {
            get;
            set;
        }

        [JsonName("transport_protocol")]
        [OXColumnID(1021)]
        [DefaultValue(null)]
        public string Transport_protocol {
            get;
            set;
        }

        [JsonName("transport_secure")]
        [OXColumnID(1022)]
        public bool Transport_secure {
            get;
            set;
        }

        /// <summary>
        /// Transport login and password are separate from Login and Password (1002, 1003).
        /// </summary>
        [JsonName("transport_login")]
        [OXColumnID(1023)]
        [DefaultValue(null)]
        public string Transport_login {
            get;
            set;
        }

        [JsonName("transport_password")]
        [OXColumnID(1024)]
        [DefaultValue(null)]
        public string Transport_password {
            get;
            set;
        }

        /// <summary>
        /// Unified_inbox_enabled is a plain bool with no declared default.
        /// </summary>
        [JsonName("unified_inbox_enabled")]
        [OXColumnID(1025)]
        public bool Unified_inbox_enabled {
            get;
            set;
        }

        [JsonName("trash_fullname")]
        [OXColumnID(1026)]
        [DefaultValue(null)]
        public string Trash_fullname {
            get;
            set;
        }

        [JsonName("sent_fullname")]
        [OXColumnID(1027)]
        [DefaultValue(null)]
        public string Sent_fullname {
            get;
            set;
        }

        [JsonName("drafts_fullname")]
        [OXColumnID(1028)]
        [DefaultValue(null)]
        public string Drafts_fullname {
            get;
            set;
        }

        [JsonName("spam_fullname")]
        [OXColumnID(1029)]
        [DefaultValue(null)]
        public string Spam_fullname {
            get;
            set;
        }

        [JsonName("confirmed_spam_fullname")]
        [OXColumnID(1030)]
        [DefaultValue(null)]
        public string Confirmed_spam_fullname {
            get;
            set;
        }

        [JsonName("confirmed_ham_fullname")]
        [OXColumnID(1031)]
        [DefaultValue(null)]
        public string Confirmed_ham_fullname {
            get;
            set;
        }

        /// <summary>
        /// The POP3 settings run from 1032 to 1036: a refresh rate defaulting to int.MinValue, two
        /// boolean flags and two strings.
        /// </summary>
        [JsonName("pop3_refresh_rate")]
        [OXColumnID(1032)]
        [DefaultValue(int.MinValue)]
        public int Pop3_refresh_rate {
            get;
            set;
        }

        [JsonName("pop3_expunge_on_quit")]
        [OXColumnID(1033)]
        public bool Pop3_expunge_on_quit {
            get;
            set;
        }

        [JsonName("pop3_delete_write_through")]
        [OXColumnID(1034)]
        public bool Pop3_delete_write_through {
            get;
            set;
        }

        [JsonName("pop3_storage")]
        [OXColumnID(1035)]
        [DefaultValue(null)]
        public string Pop3_storage {
            get;
            set;
        }

        [JsonName("pop3_path")]
        [OXColumnID(1036)]
        [DefaultValue(null)]
        public string Pop3_path {
            get;
            set;
        }

        /// <summary>
        /// Personal is the last column, 1037.
        /// </summary>
        [JsonName("personal")]
        [OXColumnID(1037)]
        [DefaultValue(null)]
        public string Personal {
            get;
            set;
        }
    }
}
