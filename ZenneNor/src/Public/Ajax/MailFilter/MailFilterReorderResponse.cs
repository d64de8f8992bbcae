/*
 * Holds the reply to a reorder and adds no fields of its own.
 */
namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterReorderResponse : BaseResponse
    {
    }
}
