/*
 * Represents one distribution list member as JSON: id, display name, mail address and a mail_field
 * number. Unlike the string fields, MailField has no DefaultValue attribute.
 */
namespace ZenneNor.Public.Ajax.Contacts
{
	using System.ComponentModel;
	using JsonFx.Json;

	public class DistributionListMember
	{
		[JsonName("id")]
		[DefaultValue(null)]
		public string Id { get; set; }
		[JsonName("display_name")]
		[DefaultValue(null)]
		public string DisplayName { get; set; }
		[JsonName("mail")]
		[DefaultValue(null)]
		public string Mail { get; set; }
		[JsonName("mail_field")]
		public int MailField { get; set; }
	}
}
