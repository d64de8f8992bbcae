/*
 * Wraps a single readiness flag as the result's serialized "data" value; AddInReady reads and
 * writes that same Data object.
 */
using JsonFx.Json;


namespace ZenneNor.AddInCall
{
    public class AddInReadyResult : BaseResult
    {
        public AddInReadyResult(bool isReady)
        {
            this.AddInReady = isReady;
        }


        [JsonName("data")]
        public override object Data
        {
            get;
            set;
        }

        [JsonIgnore]
        public bool AddInReady
        {
            get
            {
                // Unboxing throws if Data is null or holds anything but a bool.
                return (bool)this.Data;
            }
            set
            {
                this.Data = value;
            }
        }
    }
} // end namespace ZenneNor.AddInCall
