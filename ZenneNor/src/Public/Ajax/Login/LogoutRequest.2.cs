/*
 * Describes a GET to the logout action with no parameters or body.
 */
namespace ZenneNor.Public.Ajax.Login
{
    public class LogoutRequest : BaseRequest<LogoutResponse>
    {
        public override RequestMethod Method
        {
            get { return RequestMethod.Get; }
        }
        public override string RelativeURL
        {
            get { return "/ajax/login?action=logout"; }
        }
    }
}
