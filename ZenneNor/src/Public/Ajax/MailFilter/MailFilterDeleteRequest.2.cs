/*
 * Builds a PUT to the mailfilter delete action. Its body is a JSON object that carries the rule's
 * Id.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterDeleteRequest : BaseRequest<MailFilterDeleteResponse>
    {
        public int Id { get; set; }

        public MailFilterDeleteRequest(int id)
        {
            this.Id = id;
        }

        public override RequestMethod Method
        {
            get { return RequestMethod.Put; }
        }
        public override string RelativeURL
        {
            get { return "/ajax/mailfilter?action=delete"; }
        }
        public override string PutData
        {
            get
            {
                // The id is wrapped in an object so the body becomes {"id":7} for Id 7 and not a
                // bare number.
                IdHolder holder = new IdHolder();
                holder.Id = Id;
                return JsonWriter.Serialize(holder);
            }
        }

        private class IdHolder
        {
            [JsonName("id")]
            public int Id { get; set; }
        }
    }
}
