/*
 * Holds the data field as an array of rows, each row an array of objects.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.User {
    public class UserGetAllResponse : BaseResponse {
        [JsonName("data")]
        public object[][] UserData { get; set; }
    }
}
