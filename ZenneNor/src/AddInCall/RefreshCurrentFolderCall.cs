using System.ComponentModel;
using JsonFx.Json;

namespace ZenneNor.AddInCall
{
    /// <summary>
    /// Passes itself as T so that FromJSON yields a RefreshCurrentFolderCall.
    /// </summary>
    public class RefreshCurrentFolderCall : AddInCall<RefreshCurrentFolderCall>
    {
        /// <summary>
        /// Base64 encoded outlook entry id
        /// </summary>
        [JsonName("eid")]
        [DefaultValue(null)]
        public string EntryID { get; set; }
    }

    /// <summary>
    /// Each result type overrides Data. Error stays null on success; ToString serializes the
    /// runtime type.
    /// </summary>
    public abstract class BaseResult
    {
        /// <summary>
        /// The acutal result data; may contain binary encoded blob
        /// </summary>
        [JsonName("data")]
        public abstract object Data { get; set; }

        /// <summary>
        /// In case of an error, this objext gets set.
        /// </summary>
        [JsonName("error")]
        [DefaultValue(null)]
        public CallError Error { get; set; }

        public override string ToString()
        {
            return JsonWriter.Serialize(this);
        }
    }

    public class RefreshCurrentFolderResult : BaseResult
    {
        /// <summary>
        /// Data is untyped, so its JSON shape depends on what the caller assigns.
        /// </summary>
        public override object Data { get; set; }
    }
}
