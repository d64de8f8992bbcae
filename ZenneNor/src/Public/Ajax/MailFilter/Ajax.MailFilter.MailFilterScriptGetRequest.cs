using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    /// <summary>
    /// Retrieves the mail filter script.
    /// </summary>
    public class MailFilterScriptGetRequest : BaseRequest<MailFilterScriptGetResponse>
    {
        /// <summary>
        /// The HTTP Method that should be used by the request.
        /// </summary>
        public override RequestMethod Method
        {
            // PUT with no body and no query parameters of its own.
            get { return RequestMethod.Put; }
        }

        /// <summary>
        /// The relative URL of the request on the given AJAX Endpoint.
        /// </summary>
        public override string RelativeURL
        {
            // MailFilterScriptGetResponse declares no members beyond BaseResponse.
            get { return "/ajax/mailfilter?action=getscript"; }
        }
    }

    /// <summary>
    /// Represents the response to a mail filter script request.
    /// </summary>
    public class MailFilterScriptGetResponse : BaseResponse
    {
    }
}
