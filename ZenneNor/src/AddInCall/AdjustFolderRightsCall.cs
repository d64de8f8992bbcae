/*
 * Call payload carrying one entry ID, serialized under JSON key "eid".
 */
using JsonFx.Json;


namespace ZenneNor.AddInCall
{
    public class AdjustFolderRightsCall : AddInCall<AdjustFolderRightsCall>
    {
        [JsonName("eid")]
        public string Eid { get; set; }
    }
}
