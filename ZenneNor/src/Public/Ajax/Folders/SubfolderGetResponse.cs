/*
 * Holds the reply's data field as rows of loosely typed values.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Folders {
    public class SubfolderGetResponse : BaseResponse {
        [JsonName("data")]
        public object[][] Data { get; set; }
    }
}
