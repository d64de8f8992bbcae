using System.Collections.Generic;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    /// <summary>
    /// Sends the whole rule as the PUT body. Only members that differ from their DefaultValue are
    /// written, so an unset Id or Position is omitted, and Changed is never sent.
    /// </summary>
    public class MailFilterUpdateRequest : BaseRequest<MailFilterUpdateResponse>
    {
        public MailFilterRule Rule { get; set; }

        public MailFilterUpdateRequest(MailFilterRule rule)
        {
            Rule = rule;
        }

        /// <summary>
        /// The HTTP Method that should be used by the request.
        /// </summary>
        public override RequestMethod Method
        {
            get { return RequestMethod.Put; }
        }

        /// <summary>
        /// The relative URL of the request on the given AJAX Endpoint.
        /// </summary>
        public override string RelativeURL
        {
            get { return "/ajax/mailfilter?action=update"; }
        }
        
        /// <summary>
        /// The query string parameters that should be attached to the requested URL.
        /// </summary>
        public override List<Parameter> URLParameters
        {
            get
            {
                List<Parameter> urlParameters = new List<Parameter>();
                // Always empty, because the rule travels only in the body.
                return urlParameters;
            }
        }

        /// <summary>
        /// Arbitrary data which should be passed to the request during a PUT operation.
        /// </summary>
        public override string PutData
        {
            get
            {
                return JsonWriter.Serialize(Rule);
            }
        }
    }

    /// <summary>
    /// Adds no members beyond BaseResponse.
    /// </summary>
    public class MailFilterUpdateResponse : BaseResponse
    {
    }
}
