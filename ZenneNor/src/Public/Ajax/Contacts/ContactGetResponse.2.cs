using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Contacts
{
    /// <summary>
    /// Response to <see cref="ContactGetRequest"/>
    /// </summary>
    public class ContactGetResponse : BaseResponse
    {
        /// <summary>
        /// Contact
        /// </summary>
        [JsonName("data")]
        public Contact Contact { get; set; }
    }
}
