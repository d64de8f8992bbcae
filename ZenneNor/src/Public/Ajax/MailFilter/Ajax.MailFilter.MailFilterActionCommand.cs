using System;
using JsonFx.Json;
using System.ComponentModel;

namespace ZenneNor.Public.Ajax.MailFilter
{
    /// <summary>
    /// Represents an action that needs to be performed if the rule is matched.
    /// </summary>
    public class MailFilterActionCommand
    {
        /// <summary>
        /// Represents a KEEP action.
        /// </summary>
        [JsonIgnore]
        public const string KEEP = "keep";
        /// <summary>
        /// Represents a DISCARD action.
        /// </summary>
        [JsonIgnore]
        public const string DISCARD = "discard";
        /// <summary>
        /// Represents a REDIRECT action.
        /// </summary>
        [JsonIgnore]
        public const string REDIRECT = "redirect";
        /// <summary>
        /// Represents a MOVE action.
        /// </summary>
        [JsonIgnore]
        public const string MOVE = "move";
        /// <summary>
        /// Represents a REJECT action.
        /// </summary>
        [JsonIgnore]
        public const string REJECT = "reject";
        /// <summary>
        /// Represents a STOP action.
        /// </summary>
        [JsonIgnore]
        public const string STOP = "stop";
        /// <summary>
        /// Represents a VACATION action.
        /// </summary>
        [JsonIgnore]
        public const string VACATION = "vacation";
        /// <summary>
        /// Represents a ADDFLAGS action.
        /// </summary>
        [JsonIgnore]
        public const string ADDFLAGS = "addflags";

        /// <summary>
        /// Int32.MinValue marks Days as unset. It equals the DefaultValue on Days, so JsonFx leaves
        /// an unset value out of the JSON.
        /// </summary>
        [JsonIgnore]
        private int days = int.MinValue;

        /// <summary>
        /// id
        /// </summary>
        [JsonName("id")]
        [DefaultValue(null)]
        public string Id { get; set; }
        /// <summary>
        /// to (for redirect id, required)
        /// </summary>
        [JsonName("to")]
        [DefaultValue(null)]
        public string To { get; set; }
        /// <summary>
        /// into (for move id, required)
        /// </summary>
        [JsonName("into")]
        [DefaultValue(null)]
        public string Into { get; set; }
        /// <summary>
        /// text (for reject or vacation id, required)
        /// </summary>
        [JsonName("text")]
        [DefaultValue(null)]
        public string Text { get; set; }
        /// <summary>
        /// days (for vacation id, optional)
        /// </summary>
        [JsonName("days")]
        [DefaultValue(Int32.MinValue)]
        public int Days
        {
            get
            {
                return days;
            }
            set
            {
                days = value;
            }
        }
        /// <summary>
        /// addresses (for vacation id, optional)
        /// </summary>
        [JsonName("addresses")]
        [DefaultValue(null)]
        public string[] Addresses { get; set; }
        /// <summary>
        /// subject (for vacation id, optional)
        /// </summary>
        [JsonName("subject")]
        [DefaultValue(null)]
        public string Subject { get; set; }
        /// <summary>
        /// flags (for addflags, id)
        /// </summary>
        [JsonName("flags")]
        [DefaultValue(null)]
        public string[] Flags { get; set; }
        
        /// <summary>
        /// Validates the action and checks if all required fields are set.
        /// </summary>
        /// <param name="errorMessage">If the action is valid it is null. Otherwhise the error message gets filled.</param>
        /// <returns>True if the action is valid, otherwhise false.</returns>
        public bool Validate(out string errorMessage)
        {
            errorMessage = null;

            // This check must come before the switch, because ToLower on a null Id would throw
            // NullReferenceException.
            if (String.IsNullOrEmpty(Id))
            {
                errorMessage = "The action must contain an Id.";
                return false;
            }
            // Id is lowercased only for matching, so "MOVE" and "Move" validate like "move". Id
            // itself is not changed and is sent as given. ToLower uses the current culture.
            switch (Id.ToLower())
            {
                // These ids pass at once, without any check of the other fields.
                case MailFilterActionCommand.KEEP:
                case MailFilterActionCommand.DISCARD:
                case MailFilterActionCommand.STOP:
                case MailFilterActionCommand.REJECT:
                case MailFilterActionCommand.ADDFLAGS:
                    return true;
                case MailFilterActionCommand.REDIRECT:
                    if (String.IsNullOrEmpty(To))
                    {
                        errorMessage = "The action must contain an E-Mail address where the mail should be rediretced to.";
                        return false;
                    }
                    // Once the required field is present, break leads to the final return true.
                    break;
                case MailFilterActionCommand.MOVE:
                    if (String.IsNullOrEmpty(Into))
                    {
                        errorMessage = "The action must contain the folder where the mail should be moved into.";
                        return false;
                    }
                    break;
                case MailFilterActionCommand.VACATION:
                    // This also catches the unset sentinel. Days left at Int32.MinValue fails, and
                    // so does 0, while 1 or more passes. Example: Days = 7 is valid.
                    if (Days < 1)
                    {
                        errorMessage = "The number of days must be greater than 0.";
                        return false;
                    }
                    break;
                // Any id not matched above fails, and the message quotes Id in its original case.
                default:
                    errorMessage = String.Format("The id {0} is not supported.", Id);
                    return false;
            }

            return true;
        }
    }
}
