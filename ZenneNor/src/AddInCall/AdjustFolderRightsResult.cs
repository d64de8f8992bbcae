/*
 * Stores an all-OK flag as the result's serialized "data" value; AllOK is a typed view of Data
 * that is left out of JSON.
 */
using JsonFx.Json;


namespace ZenneNor.AddInCall
{
    public class AdjustFolderRightsResult : BaseResult
    {
        public AdjustFolderRightsResult(bool allOk)
        {
            this.AllOK = allOk;
        }

        [JsonName("data")]
        public override object Data
        {
            get;
            set;
        }

        [JsonIgnore]
        public bool AllOK
        {
            get
            {
                // Unboxing throws if Data is null or not a bool.
                return (bool)this.Data;
            }
            set
            {
                this.Data = value;
            }
        }
    }
}
