/*
 * Issues a GET to the quota module's mail action, adding no URL parameters of its own.
 */
namespace ZenneNor.Public.Ajax.Quota {

    public class MailQuotaRequest : BaseRequest<MailQuotaResponse> {

        public override RequestMethod Method {
            get { return RequestMethod.Get; }
        }

        public override string RelativeURL {
            get { return "/ajax/quota?action=mail"; }
        }
    }
}
