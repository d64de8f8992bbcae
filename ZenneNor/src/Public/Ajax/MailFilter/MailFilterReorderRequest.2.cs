/*
 * Builds a PUT to the mailfilter reorder action. Its body is the Order array written as a plain
 * JSON array.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterReorderRequest : BaseRequest<MailFilterReorderResponse>
    {
        public int[] Order { get; set; }

        public MailFilterReorderRequest(int[] order)
        {
            this.Order = order;
        }

        public override RequestMethod Method
        {
            get { return RequestMethod.Put; }
        }
        public override string RelativeURL
        {
            get { return "/ajax/mailfilter?action=reorder"; }
        }
        public override string PutData
        {
            get
            {
                // For Order {3, 1, 2} the body is [3,1,2].
                return JsonWriter.Serialize(this.Order);
            }
        }
    }
}
