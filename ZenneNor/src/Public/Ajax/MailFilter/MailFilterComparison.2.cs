using System.Linq;

namespace ZenneNor.Public.Ajax.MailFilter
{
    /// <summary>
    /// This class defines the comparison operators as constants.  
    /// Most of the operators are self-explanatory, ranging from being equals (is) to being greater or equals (ge).
    /// </summary>
    public class MailFilterComparison
    {
        /// <summary>
        /// These are wire values sent as the "comparison" member of a test.
        /// </summary>
        public const string IS = "is";
        public const string CONTAINS = "contains";
        public const string MATCHES = "matches";
        public const string REGEX = "regex";
        public const string USER = "user";
        public const string DETAIL = "detail";
        public const string OVER = "over";
        public const string UNDER = "under";
        /// <summary>
        /// Short forms "ge" and "le" are what the server expects.
        /// </summary>
        public const string GREATER_EQUAL = "ge";
        public const string LESS_EQUAL = "le";
    }
}
