/*
 * Response to a script delete. It adds no fields to the base response.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterScriptDeleteResponse : BaseResponse
    {}
}
