using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Groups
{
    /// <summary>
    /// the response from a search for a Group 
    /// </summary>
    public class GroupSearchResponse : BaseResponse
    {
        /// <summary>
        /// the result
        /// </summary>
        [JsonName("data")]
        public Group[] Groups { get; set; }
    }
}
