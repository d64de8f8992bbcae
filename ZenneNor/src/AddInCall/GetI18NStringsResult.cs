/*
 * Returns a string-to-string dictionary as the result's "data"; I18nStrings is a typed view of
 * Data that is left out of JSON.
 */
using System.Collections.Generic;

using JsonFx.Json;


namespace ZenneNor.AddInCall
{
    public class GetI18NStringsResult : BaseResult
    {
        public GetI18NStringsResult(Dictionary<string, string> i18nStrings)
        {
            this.I18nStrings = i18nStrings;
        }

        [JsonName("data")]
        public override object Data
        {
            get;
            set;
        }

        [JsonIgnore]
        public Dictionary<string, string> I18nStrings
        {
            get
            {
                // The as-cast yields null instead of throwing when Data holds another type.
                return this.Data as Dictionary<string, string>;
            }
            set
            {
                this.Data = value;
            }
        }
    }
}
