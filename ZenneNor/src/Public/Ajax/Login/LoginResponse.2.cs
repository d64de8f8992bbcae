using System;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Login
{
    /// <summary>
    /// Session must be kept and sent with the later requests.
    /// </summary>
    public class LoginResponse : BaseResponse
    {
        /// <summary>
        /// The session ID to use for further requests
        /// </summary>
        [JsonName("session")]
        public String Session { get; set; }

        /// <summary>
        /// a random String.
        /// </summary>
        [JsonName("random")]
        public String Random { get; set; }
    }
}
