using System;
using System.Collections.Generic;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    /// <summary>
    /// Retrieves a list of all or limited types of rules.
    /// </summary>
    public class MailFilterListRequest : BaseRequest<MailFilterListResponse>
    {
        /// <summary>
        /// (Optional Parameter) - To specify the types of filter rules that should be listed.
        /// </summary>
        public string Flag { get; set; }

        /// <summary>
        /// Creates a new MailFilterListRequest object when to specify the types of filter rules that should be listed.
        /// </summary>
        public MailFilterListRequest(string flag)
        {
            // The parameterless constructor passes null here, which leaves the list unfiltered.
            Flag = flag;
        }

        /// <summary>
        /// Creates a new MailFilterListRequest object.
        /// </summary>
        public MailFilterListRequest()
            : this(null)
        {
        }
        
        /// <summary>
        /// The HTTP Method that should be used by the request.
        /// </summary>
        public override RequestMethod Method
        {
            get { return RequestMethod.Get; }
        }

        /// <summary>
        /// The relative URL of the request on the given AJAX Endpoint.
        /// </summary>
        public override string RelativeURL
        {
            get { return "/ajax/mailfilter?action=list"; }
        }

        /// <summary>
        /// The query string parameters that should be attached to the requested URL.
        /// </summary>
        public override List<Parameter> URLParameters
        {
            get
            {
                // A new list is built on every read, so a caller may change it without affecting
                // the request.
                List<Parameter> urlParameters = new List<Parameter>();
                // A null or empty Flag adds no parameter at all, so the server gets a plain list
                // request for all rules.
                if (!String.IsNullOrEmpty(Flag))
                {
                    urlParameters.Add(new Parameter("flag", Flag));
                }
                return urlParameters;
            }
        }
    }

    /// <summary>
    /// Represents the response containing a list of rules.
    /// </summary>
    public class MailFilterListResponse : BaseResponse
    {
        /// <summary>
        /// The list of rules.
        /// </summary>
        [JsonName("data")]
        public MailFilterRule[] Rules { get; set; }

    }
}
