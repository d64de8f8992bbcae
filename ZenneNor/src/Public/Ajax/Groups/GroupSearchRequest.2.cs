using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Groups
{
    /// <summary>
    /// request for a Group which has a name as search
    /// </summary>
    public class GroupSearchRequest : BaseRequest<GroupSearchResponse>
    {
        /// <summary>
        /// the searchpattern we are looking for groups
        /// </summary>
        public string Pattern { get; set; }

        /// <summary>
        /// creates a new Request for groups with given name
        /// </summary>
        /// <param name="pattern">the pattern should match a group</param>
        public GroupSearchRequest(string pattern)
        {
            Pattern = pattern;
        }

        /// <summary>
        /// This request is PUT
        /// </summary>
        public override RequestMethod Method
        {
            get { return RequestMethod.Put; }
        }
        public override string RelativeURL
        {
            get { return "/ajax/group?action=search"; }
        }
        public override string PutData
        {
            get 
            {
                // The server expects an object holding a "pattern" member rather than a bare
                // string.
                SearchPatternHolder holder = new SearchPatternHolder(Pattern);
                return JsonWriter.Serialize(holder);
            }
        }
        

        /// <summary>
        /// holds a search pattern, because the search pattern must be sent as JSON
        /// and we can't send a String directly, it has to be wrapped in an Object
        /// </summary>
        public class SearchPatternHolder
        {
            /// <summary>
            /// the search pattern marked as a JSON member
            /// </summary>
            [JsonName("pattern")]
            public string Pattern { get; set; }
            
            /// <summary>
            /// new holder with a patter
            /// </summary>
            /// <param name="pattern">the pattern to hold</param>
            public SearchPatternHolder(string pattern)
            {
                Pattern = pattern;
            }
        }
    }
}
