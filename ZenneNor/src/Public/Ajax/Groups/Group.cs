/*
 * Plain JSON shape of a group: id, names and member ids.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Groups {
    public class Group {
        [JsonName("id")]
        public string Id { get; set; }
        [JsonName("display_name")]
        public string DisplayName { get; set; }
        [JsonName("name")]
        public string Name { get; set; }
        /// <summary>
        /// Member ids are integers, while Id is a string.
        /// </summary>
        [JsonName("members")]
        public int[] Members { get; set; }
    }
}
