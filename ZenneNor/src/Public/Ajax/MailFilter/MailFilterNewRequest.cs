/*
 * Creates a mail filter rule by PUTting the serialized rule as the body; the reply's data field
 * gives the new rule's id.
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
            // Serialized on each read, so edits to Rule after construction are sent.
            get { return JsonWriter.Serialize(Rule); }
        }
    }
}
