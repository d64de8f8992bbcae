using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Groups
{
    /// <summary>
    /// represents a Group object as it is recieved from the server
    /// </summary>
    public class Group
    {
        #region JSON members
        /// <summary>
        /// Id of the Group
        /// </summary>
        [JsonName("id")]
        public string Id { get; set; }

        /// <summary>
        /// the display name of the group
        /// </summary>
        [JsonName("display_name")]
        public string DisplayName { get; set; }
        
        /// <summary>
        /// the name of the group
        /// </summary>
        [JsonName("name")]
        public string Name { get; set; }

        /// <summary>
        /// the members of the group
        /// </summary>
        [JsonName("members")]
        public int[] Members { get; set; }
        #endregion
    }
}
