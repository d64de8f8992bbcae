/*
 * Response to a mail filter delete. It adds no fields to the base response.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterDeleteResponse : BaseResponse
    {}
}
