/*
 * Reads a batch reply: the raw response string is parsed into one dictionary per entry, and
 * GetResponse coerces a chosen entry into a typed response.
 */
namespace ZenneNor.Public.Ajax.Multiple {

    using System.Collections.Generic;
    using JsonFx.Json;

    public class MultipleResponse : BaseResponse {

        #region Public Properties

        [JsonName("data")]
        public object Data {
            get;
            set;
        }

        [JsonIgnore]
        public Dictionary<string,object>[] ResponseData {
            // Parses ResponseString again on every read and yields null when it is null.
            get {
                return (null != this.ResponseString) ? JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>[]>(this.ResponseString) : null;
            }
        }

        /// <summary>
        /// Returns default(TResponse) when there is no data or the index falls outside 0 to Length
        /// - 1, e.g. index 3 with three entries.
        /// </summary>
        public TResponse GetResponse<TResponse>(int index) where TResponse : BaseResponse, new() {
            var data = this.ResponseData;
            return (null != data && 0 <= index && index < data.Length) ? JsonFx.Json.JsonReader.CoerceType<TResponse>(data[index]) : default(TResponse);
        }

        #endregion
    }
}
