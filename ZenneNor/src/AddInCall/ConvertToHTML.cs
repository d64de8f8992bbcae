/*
 * Pairs a call carrying an entry ID ("eid", null by default) with a result whose untyped Data is
 * set by the caller.
 */
using JsonFx.Json;

namespace ZenneNor.AddInCall
{
    public class ConvertToHTMLCall : AddInCall<ConvertToHTMLCall>
    {
        [System.ComponentModel.DefaultValue(null)]
        [JsonName("eid")]
        public string EntryID { get; set; }
    }

    public class ConvertToHTMLResult : BaseResult
    {
        public override object Data
        {
            get;
            set;
        }
    }

}
