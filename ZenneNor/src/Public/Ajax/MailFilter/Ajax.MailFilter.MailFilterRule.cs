using System;
using JsonFx.Json;
using System.ComponentModel;

namespace ZenneNor.Public.Ajax.MailFilter
{
    /// <summary>
    /// Represents a Mail Filter Rule.
    /// </summary>
    public class MailFilterRule
    {
        /// <summary>
        /// Id and Position start at Int32.MinValue, the same as their DefaultValue, so a new rule
        /// carries neither in the JSON until they are set. A real 0 is sent.
        /// </summary>
        [JsonIgnore]
        private int id = int.MinValue;
        [JsonIgnore]
        private int position = int.MinValue;

        /// <summary>
        /// id contains the ID of the rule.
        /// </summary>
        [JsonName("id")]
        [DefaultValue(Int32.MinValue)]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        /// <summary>
        /// position
        /// </summary>
        [JsonName("position")]
        [DefaultValue(Int32.MinValue)]
        public int Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }
        /// <summary>
        /// rulename contains the name of the rule.
        /// </summary>
        [JsonName("rulename")]
        public string RuleName { get; set; }
        /// <summary>
        /// active defines whether the rule is active or not. An inactive rule won't be used as long as it is inactive.
        /// </summary>
        [JsonName("active")]
        public bool Active { get; set; }
        /// <summary>
        /// The value flags is a list of flags. Every flag is an identifier that marks a rule as a rule of a specific type. Some flags are reseverd by the system, for example "vacation".
        /// </summary>
        [JsonName("flags")]
        [DefaultValue(null)]
        public string[] Flags { get; set; }
        /// <summary>
        /// test contains the rule which is necessary to determine if a mail matches the rule.
        /// </summary>
        [JsonName("test")]
        [DefaultValue(null)]
        public MailFilterTest Test { get; set; }
        /// <summary>
        /// actioncmds describes what needs to happen if the test rules are matched.
        /// </summary>
        [JsonName("actioncmds")]
        [DefaultValue(null)]
        public MailFilterActionCommand[] ActionCmds { get; set; }
        /// <summary>
        /// text contains a textual representation of the rule.
        /// </summary>
        [JsonName("text")]
        [DefaultValue(null)]
        public string Text { get; set; }
        /// <summary>
        /// Like Text, ErrorMsg is omitted while it is null. Changed below is JsonIgnore, so it is
        /// never sent or filled from a reply and only holds what client code sets.
        /// </summary>
        [JsonName("errormsg")]
        [DefaultValue(null)]
        public string ErrorMsg { get; set; }
        /// <summary>
        /// changed is an internal property to determine if the filter rule has been changed.
        /// </summary>
        [JsonIgnore]
        public bool Changed { get; set; }
        /// <summary>
        /// Returns a string representation of the filter rule.
        /// </summary>
        /// <returns>Name of the filter rule.</returns>
        public override string ToString()
        {
            // Returns RuleName as is, which may be null.
            return RuleName;
        }
    }
}
