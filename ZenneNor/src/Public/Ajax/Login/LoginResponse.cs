/*
 * Carries the session and random strings from the login reply.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Login {
    public class LoginResponse : BaseResponse {
        [JsonName("session")]
        public string Session { get; set; }

        [JsonName("random")]
        public string Random { get; set; }

    }
}
