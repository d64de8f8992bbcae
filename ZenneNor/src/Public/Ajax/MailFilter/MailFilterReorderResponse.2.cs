/*
 * Response to a reorder. It adds no fields to the base response.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterReorderResponse : BaseResponse
    {}
}
