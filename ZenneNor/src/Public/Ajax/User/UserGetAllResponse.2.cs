/*
 * Holds the data reply as untyped rows, one inner array for each user.
 */
using System;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.User
{
    public class UserGetAllResponse : BaseResponse
    {
        [JsonName("data")]
        public Object[][] UserData { get; set; }
    }
}
