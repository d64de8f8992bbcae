/*
 * Concrete contact type whose fields all come from ContactData, with Contact itself as the type
 * argument.
 */
namespace ZenneNor.Public.Ajax.Contacts
{
	using JsonFx.Json;
	using Common;

	public class Contact : ContactData<Contact>
	{
	}
}
