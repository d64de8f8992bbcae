/*
 * The new rule's id arrives under data as a bare integer.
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
