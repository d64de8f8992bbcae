/*
 * Reads the password change reply, keeping its data value untyped.
 */
namespace ZenneNor.Public.Ajax
{
    using JsonFx.Json;
	public class PasswordChangeUpdateResponse : BaseResponse
	{
        [JsonName("data")]
		public object Data { get; set; }
	}
}
