/*
 * Contact adds nothing; it closes ContactData's type parameter over itself.
 */
using JsonFx.Json;


namespace ZenneNor.Public.Ajax.Contacts
{
    public class Contact : ContactData<Contact>
    {
    }
}
