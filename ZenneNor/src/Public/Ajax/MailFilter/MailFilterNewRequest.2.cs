/*
 * Builds a PUT to the mailfilter new action whose body is the serialized Rule. The reply carries
 * the id the new rule received.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterNewRequest : BaseRequest<MailFilterNewResponse>
    {
        public MailFilterRule Rule { get; set; }

        public MailFilterNewRequest(MailFilterRule rule)
        {
            this.Rule = rule;
        }

        public override RequestMethod Method
        {
            get { return RequestMethod.Put; }
        }
        public override string RelativeURL
        {
            get { return "/ajax/mailfilter?action=new"; }
        }
        public override string PutData
        {
            get
            {
                // If Rule is null, this serializes a null value.
                return JsonWriter.Serialize(this.Rule);
            }
        }
    }
}
