/*
 * Deletes a mail filter rule by id with a PUT whose JSON body carries only that id.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{

    public class MailFilterDeleteRequest : BaseRequest<MailFilterDeleteResponse>
    {
        /// <summary>
        /// An int, unlike the string ids used elsewhere.
        /// </summary>
        public int Id { get; set; }


        public MailFilterDeleteRequest(int id)
        {
            Id = id;
        }

        public override RequestMethod Method
        {
            get  { return RequestMethod.Put; }
        }

        public override string RelativeURL
        {
            get  { return "/ajax/mailfilter?action=delete"; }
        }

        public override string PutData
        {
            get
            {
                // The private holder gives the body a single id field; id 7 sends {"id":7}.
                IdHolder data = new IdHolder();
                data.Id = Id;
                return JsonWriter.Serialize(data);
            }
        }

        private class IdHolder
        {
            [JsonName("id")]
            public int Id { get; set; }
        }
    }
}
