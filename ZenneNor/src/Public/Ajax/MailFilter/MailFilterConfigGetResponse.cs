/*
 * Reads the mail filter config reply, mapping its data object onto MailFilterConfig.
 */
namespace ZenneNor.Public.Ajax.MailFilter
{
    using JsonFx.Json;

	public class MailFilterConfigGetResponse : BaseResponse
	{
		[JsonName("data")]
		public MailFilterConfig Config { get; set; }
	}
}
