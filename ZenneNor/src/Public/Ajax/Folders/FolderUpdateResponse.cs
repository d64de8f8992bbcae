/*
 * Reads the reply's data field as a plain string.
 */
namespace ZenneNor.Public.Ajax.Folders {

    using JsonFx.Json;

    public class FolderUpdateResponse : BaseResponse {

        [JsonName("data")]
        public string Data {
            get;
            set;
        }
    }
}
