/*
 * Reads the integer in the reply's data field as the rule id.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterNewResponse : BaseResponse
    {
        [JsonName("data")]
        public int Id { get; set; }
    }
}
