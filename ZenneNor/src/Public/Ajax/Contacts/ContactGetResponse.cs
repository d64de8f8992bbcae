/*
 * Reads the returned contact out of the reply's JSON data field.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Contacts {
    public class ContactGetResponse : BaseResponse {
        [JsonName("data")]
        public Contact Contact { get; set;}
    }
}
