/*
 * Reads the list reply's data array as MailFilterRule objects.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterListResponse : BaseResponse
    {
        [JsonName("data")]
        public MailFilterRule[] Rules { get; set; }
    }
}
