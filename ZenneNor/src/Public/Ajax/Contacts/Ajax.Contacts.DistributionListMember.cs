/*
 * One list member's id, display name and mail as JSON members; strings default to null, while
 * MailField is a plain int starting at 0.
 */
using JsonFx.Json;
using System.ComponentModel;

namespace ZenneNor.Public.Ajax.Contacts
{
    public class DistributionListMember
    {
        [DefaultValue(null)]
        [JsonName("id")]
        public string Id { get; set; }
        [DefaultValue(null)]
        [JsonName("display_name")]
        public string DisplayName { get; set; }
        [DefaultValue(null)]
        [JsonName("mail")]
        public string Mail { get; set; }
        [JsonName("mail_field")]
        public int MailField { get; set; }
    }
}
