/*
 * Holds the reply to a filter delete and adds no fields of its own.
 */
namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterDeleteResponse : BaseResponse
    {
    }
}
