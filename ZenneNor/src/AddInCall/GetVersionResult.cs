using System;

using JsonFx.Json;


namespace ZenneNor.AddInCall
{
    /// <summary>
    /// Result of a GetVersion call.
    /// </summary>
    public class GetVersionResult : BaseResult
    {
        /// <summary>
        /// The version string is sent as the bare "data" value.
        /// </summary>
        public GetVersionResult(String version)
        {
            this.Data = version;
        }

        [JsonName("data")]
        public override object Data
        {
            get;
            set;
        }
    }
} // end namespace ZenneNor.AddInCall
