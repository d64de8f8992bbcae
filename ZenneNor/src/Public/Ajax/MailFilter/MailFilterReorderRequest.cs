/*
 * Sends a new order of filter rules as a PUT whose body is just the JSON array of ids; {3, 1, 2}
 * becomes [3,1,2].
 */
namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterReorderRequest : BaseRequest<MailFilterReorderResponse>
    {
        /// <summary>
        /// The array's order is the order sent.
        /// </summary>
        public int[] Order { get; set; }

        public MailFilterReorderRequest(int[] order)
        {
            this.Order = order;
        }

        public override RequestMethod Method
        {
            get  { return RequestMethod.Put; }
        }

        public override string RelativeURL
        {
            get { return "/ajax/mailfilter?action=reorder"; }
        }

        public override string PutData
        {
            get { return JsonFx.Json.JsonWriter.Serialize(Order); }
        }
    }
}
