/*
 * Sends a plain GET to the logout action, adding no parameters or body of its own.
 */
namespace ZenneNor.Public.Ajax.Login {
    public class LogoutRequest : BaseRequest<LogoutResponse> {
        public override RequestMethod Method {
            get { return RequestMethod.Get; }
        }

        public override string RelativeURL {
            get { return "/ajax/login?action=logout"; }
        }
    }
}
