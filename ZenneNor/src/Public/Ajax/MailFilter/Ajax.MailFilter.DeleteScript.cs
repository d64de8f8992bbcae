using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    /// <summary>
    /// The UI will call this to delete a mail filters script.
    /// </summary>
    public class MailFilterScriptDeleteRequest : BaseRequest<MailFilterScriptDeleteResponse>
    {
        /// <summary>
        /// The HTTP Method that should be used by the request.
        /// </summary>
        public override RequestMethod Method
        {
            // Uses PUT, although this class adds no body and no query parameter.
            get { return RequestMethod.Put; }
        }

        /// <summary>
        /// The relative URL of the request on the given AJAX Endpoint.
        /// </summary>
        public override string RelativeURL
        {
            get { return "/ajax/mailfilter?action=deletescript"; }
        }
    }

    /// <summary>
    /// Adds no members; success or failure is read only through BaseResponse.
    /// </summary>
    public class MailFilterScriptDeleteResponse : BaseResponse
    {
    }
}
