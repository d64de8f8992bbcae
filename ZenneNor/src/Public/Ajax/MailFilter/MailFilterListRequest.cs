/*
 * Builds a GET to the mailfilter list action. The flag is added as a URL parameter only when one
 * is given. The rules come back in MailFilterListResponse.
 */
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterListRequest : BaseRequest<MailFilterListResponse>
    {
        public string Flag { get; set; }

        public MailFilterListRequest(string flag)
        {
            this.Flag = flag;
        }

        /// <summary>
        /// Default constructor to use instead of the constructor with the flag setting  
        /// </summary>
        public MailFilterListRequest()
            : this(null)
        {
        }

        public override RequestMethod Method
        {
            get { return RequestMethod.Get; }
        }
        public override string RelativeURL
        {
            get { return "/ajax/mailfilter?action=list"; }
        }
        public override List<Parameter> URLParameters
        {
            get
            {
                List<Parameter> output = new List<Parameter>();
                // Null and empty flags are both skipped. So the parameterless constructor, and a
                // flag of "", send no URL parameters at all.
                if (!string.IsNullOrEmpty(this.Flag))
                {
                    output.Add(new Parameter("flag", this.Flag));
                }

                return output;
            }
        }
    }
}
