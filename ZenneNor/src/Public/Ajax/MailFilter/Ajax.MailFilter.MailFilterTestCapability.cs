using System;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    /// <summary>
    /// Represents a specific test rule.
    /// </summary>
    public class MailFilterTestCapability
    {
        /// <summary>
        /// test is the name of the rule, i.e. header.
        /// </summary>
        [JsonName("test")]
        public string Test { get; set; }
        /// <summary>
        /// comparison is a list of possible comparisons, i.e. contains.
        /// </summary>
        [JsonName("comparison")]
        public string[] Comparison { get; set; }
    }
}
