/*
 * Call payload with an entry ID sent as JSON "eid", null by default.
 */
using JsonFx.Json;

namespace ZenneNor.AddInCall
{
    public class GetVCARDCall : AddInCall<GetVCARDCall>
    {
        [System.ComponentModel.DefaultValue(null)]
        [JsonName("eid")]
        public string EntryID { get; set; }
    }
}
