using JsonFx.Json;
using System.ComponentModel;

namespace ZenneNor.Public.Ajax.Mail_Account
{
  /// <summary>
  /// Class representing the Mail Account
  /// </summary>
  public class MailAccount : OXCommonObject<MailAccount>
  {
    /// <summary>
    /// Gets or sets the ID associated with a Mail Account
    /// </summary>
    [DefaultValue(int.MinValue)]
    [JsonName("id")]
    [OXColumnID(1001)]
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the login for a Mail Account
    /// </summary>
    [DefaultValue(null)]
    [OXColumnID(1002)]
    [JsonName("login")]
    public string Login { get; set; }

    /// <summary>
    /// Gets or sets the password for a Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("password")]
    [OXColumnID(1003)]
    public string Password { get; set; }

    /// <summary>
    /// Gets or sets the mail_url for a Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("mail_url")]
    [OXColumnID(1004)]
    public string Mail_url { get; set; }

    /// <summary>
    /// Gets or sets the transport_url for a Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("transport_url")]
    [OXColumnID(1005)]
    public string Transport_url { get; set; }

    /// <summary>
    /// Gets or sets the name associated with a Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("name")]
    [OXColumnID(1006)]
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the primary address for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("primary_address")]
    [OXColumnID(1007)]
    public string Primary_address { get; set; }

    /// <summary>
    /// Gets or sets the spam_handler value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("spam_handler")]
    [OXColumnID(1008)]
    public string Spam_handler { get; set; }

    /// <summary>
    /// Gets or sets the trash value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("trash")]
    [OXColumnID(1009)]
    public string Trash { get; set; }

    /// <summary>
    /// Gets or sets the sent value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("sent")]
    [OXColumnID(1010)]
    public string Sent { get; set; }

    /// <summary>
    /// Gets or sets the drafts value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("drafts")]
    [OXColumnID(1011)]
    public string Drafts { get; set; }

    /// <summary>
    /// Gets or sets the spam value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("spam")]
    [OXColumnID(1012)]
    public string Spam { get; set; }

    /// <summary>
    /// Gets or sets the confirmed spam value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("confirmed_spam")]
    [OXColumnID(1013)]
    public string Confirmed_spam { get; set; }

    /// <summary>
    /// Gets or sets the confirmed ham value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("confirmed_ham")]
    [OXColumnID(1014)]
    public string Confirmed_ham { get; set; }

    /// <summary>
    /// Gets or sets the mail server value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("mail_server")]
    [OXColumnID(1015)]
    public string Mail_server { get; set; }

    /// <summary>
    /// Gets or sets the mail port value for the Mail Account
    /// </summary>
    [DefaultValue(int.MinValue)]
    [JsonName("mail_port")]
    [OXColumnID(1016)]
    public int Mail_port { get; set; }

    /// <summary>
    /// Gets or sets the mail protocol value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("mail_protocol")]
    [OXColumnID(1017)]
    public string Mail_protocol { get; set; }

    /// <summary>
    /// Gets or sets the mail secure value for the Mail Account
    /// </summary>
    [JsonName("mail_secure")]
    [OXColumnID(1018)]
    public bool Mail_secure { get; set; }

    /// <summary>
    /// Gets or sets the transport server value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("transport_server")]
    [OXColumnID(1019)]
    public string Transport_server { get; set; }

    /// <summary>
    /// Gets or sets the transport port value for the Mail Account
    /// </summary>
    [JsonName("transport_port")]
    [OXColumnID(1020)]
    [DefaultValue(int.MinValue)]
    public int Transport_port { get; set; }

    /// <summary>
    /// Gets or sets the transport protocol value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("transport_protocol")]
    [OXColumnID(1021)]
    public string Transport_protocol { get; set; }

    /// <summary>
    /// Gets or sets the transport secure value for the Mail Account
    /// </summary>
    [JsonName("transport_secure")]
    [OXColumnID(1022)]
    public bool Transport_secure { get; set; }

    /// <summary>
    /// Gets or sets the transport login value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("transport_login")]
    [OXColumnID(1023)]
    public string Transport_login { get; set; }

    /// <summary>
    /// Gets or sets the transport password value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("transport_password")]
    [OXColumnID(1024)]
    public string Transport_password { get; set; }

    /// <summary>
    /// Gets or sets the unified inbox enabled value for the Mail Account
    /// </summary>
    [JsonName("unified_inbox_enabled")]
    [OXColumnID(1025)]
    public bool Unified_inbox_enabled { get; set; }

    /// <summary>
    /// Gets or sets the trash fullname value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("trash_fullname")]
    [OXColumnID(1026)]
    public string Trash_fullname { get; set; }

    /// <summary>
    /// Gets or sets the sent fullname value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("sent_fullname")]
    [OXColumnID(1027)]
    public string Sent_fullname { get; set; }

    /// <summary>
    /// Gets or sets the drafts fullname value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("drafts_fullname")]
    [OXColumnID(1028)]
    public string Drafts_fullname { get; set; }

    /// <summary>
    /// Gets or sets the spam fullname value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("spam_fullname")]
    [OXColumnID(1029)]
    public string Spam_fullname { get; set; }

    /// <summary>
    /// Gets or sets the confirmed spam fullname value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("confirmed_spam_fullname")]
    [OXColumnID(1030)]
    public string Confirmed_spam_fullname { get; set; }

    /// <summary>
    /// Gets or sets the confirmed ham fullname value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("confirmed_ham_fullname")]
    [OXColumnID(1031)]
    public string Confirmed_ham_fullname { get; set; }

    /// <summary>
    /// Gets or sets the refresh rate value for the Mail Account
    /// </summary>
    [JsonName("pop3_refresh_rate")]
    [DefaultValue(int.MinValue)]
    [OXColumnID(1032)]
    public int Pop3_refresh_rate { get; set; }

    /// <summary>
    /// Gets or sets the expunge on quit value for the Mail Account
    /// </summary>
    [JsonName("pop3_expunge_on_quit")]
    [OXColumnID(1033)]
    public bool Pop3_expunge_on_quit { get; set; }

    /// <summary>
    /// Gets or sets the wire through value for the Mail Account
    /// </summary>
    [JsonName("pop3_delete_write_through")]
    [OXColumnID(1034)]
    public bool Pop3_delete_write_through { get; set; }

    /// <summary>
    /// Gets or sets the pop3 storage value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("pop3_storage")]
    [OXColumnID(1035)]
    public string Pop3_storage { get; set; }

    /// <summary>
    /// Gets or sets the pop3_path value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("pop3_path")]
    [OXColumnID(1036)]
    public string Pop3_path { get; set; }

    /// <summary>
    /// Gets or sets the personal value for the Mail Account
    /// </summary>
    [DefaultValue(null)]
    [JsonName("personal")]
    [OXColumnID(1037)]
    public string Personal { get; set; }
    /// <summary>
    /// Initializes a new instance of the MailAccount class.
    /// </summary>
    public MailAccount() { }
  }
}
