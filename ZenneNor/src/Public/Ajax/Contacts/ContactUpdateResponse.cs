/*
 * Holds the reply to a contact update and adds no fields of its own.
 */
namespace ZenneNor.Public.Ajax.Contacts {
    public class ContactUpdateResponse : BaseResponse {

    }
}
