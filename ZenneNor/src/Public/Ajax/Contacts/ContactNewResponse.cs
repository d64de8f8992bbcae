/*
 * Reads the create-contact reply, whose data object holds the new id. ToString returns that id, or
 * null if none came back.
 */
namespace ZenneNor.Public.Ajax.Contacts
{
    using JsonFx.Json;
    using System.ComponentModel;

	public class ContactNewResponse : BaseResponse
	{
		[JsonName("data")]
		public ContactData Data { get; set; }

		public class ContactData
		{
			[JsonName("id")]
			[DefaultValue(null)]
			public string Id { get; set; }

			public override string ToString()
			{
				return Id;
			}
		}
	}
}
