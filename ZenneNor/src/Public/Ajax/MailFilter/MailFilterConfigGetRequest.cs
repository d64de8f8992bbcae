/*
 * Fetches the mail filter configuration with a GET. It overrides only the method and the URL,
 * adding no parameters or body.
 */
namespace ZenneNor.Public.Ajax.MailFilter
{

	using JsonFx.Json;

	public class MailFilterConfigGetRequest : BaseRequest<MailFilterConfigGetResponse>
	{
		public override RequestMethod Method
		{
			get
			{
				return RequestMethod.Get;
			}
		}
		public override string RelativeURL
		{
			get
			{
				return "/ajax/mailfilter?action=config";
			}
		}

	}
}
