/*
 * Requests the mail filter script with PUT rather than GET, overriding only the method and the
 * URL.
 */
namespace ZenneNor.Public.Ajax.MailFilter
{

    using JsonFx.Json;

    public class MailFilterScriptGetRequest : BaseRequest<MailFilterScriptGetResponse>
	{
		public override RequestMethod Method
		{
			get
			{
				return RequestMethod.Put;
			}
		}
		public override string RelativeURL
		{
			get
			{
				return "/ajax/mailfilter?action=getscript";
			}
		}
	}
}
