/*
 * Describes a PUT to the mailfilter deletescript action. Only the method and URL are set, and no
 * parameters or data are overridden.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterScriptDeleteRequest : BaseRequest<MailFilterScriptDeleteResponse>
    {
        public override RequestMethod Method
        {
            get { return RequestMethod.Put; }
        }
        public override string RelativeURL
        {
            get { return "/ajax/mailfilter?action=deletescript"; }
        }
    }
}
