/*
 * Call payload listing label names, serialized under JSON key "labels".
 */
using JsonFx.Json;


namespace ZenneNor.AddInCall
{
    public class GetI18NStringsCall : AddInCall<GetI18NStringsCall>
    {
        [JsonName("labels")]
        public string[] Labels { get; set; }
    }
} // end namespace ZenneNor.AddInCall
