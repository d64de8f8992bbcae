/*
 * Searches groups with a PUT whose body is the pattern wrapped in a small holder object, so the
 * JSON comes out as a single pattern field; matches arrive in GroupSearchResponse.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Groups {
    public class GroupSearchRequest : BaseRequest<GroupSearchResponse> {
        public string Pattern { get; set; }

        public GroupSearchRequest(string pattern) {
            this.Pattern = pattern;
        }

        public override RequestMethod Method {
            get { return RequestMethod.Put; }
        }

        public override string RelativeURL {
            get {
                return "/ajax/group?action=search";
            }
        }
        /// <summary>
        /// A new holder is made on each read, so the body always reflects the current Pattern.
        /// </summary>
        public override string PutData {
            get { 
                SearchPatternHolder patternHolder = new SearchPatternHolder(Pattern);                
                return JsonWriter.Serialize(patternHolder);
            }
        }

        public class SearchPatternHolder {
            [JsonName("pattern")]
            public string Pattern { get; set; }

            public SearchPatternHolder(string pattern){
                Pattern = pattern;
            }
        }
    }
}
