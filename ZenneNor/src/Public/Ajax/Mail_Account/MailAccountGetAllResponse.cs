/*
 * Keeps the data field as a jagged array of untyped values, left for the caller to map.
 */
namespace ZenneNor.Public.Ajax.Mail_Account {

    using JsonFx.Json;

    public class MailAccountGetAllResponse : BaseResponse {

        [JsonName("data")]
        public object[][] Data {
            get;
            set;
        }
    }
}
