/*
 * String constants for comparison names, usable for MailFilterTest.Comparison, which is a plain
 * string; ge and le back GREATER_EQUAL and LESS_EQUAL.
 */
namespace ZenneNor.Public.Ajax.MailFilter {
    /// <summary>
    /// Only constants; the class holds no state.
    /// </summary>
    public class MailFilterComparison {
        public const string IS = "is";
        public const string CONTAINS = "contains";
        public const string MATCHES = "matches";
        public const string REGEX = "regex";
        public const string USER = "user";
        public const string DETAIL = "detail";
        public const string OVER = "over";
        public const string UNDER = "under";
        public const string GREATER_EQUAL = "ge";
        public const string LESS_EQUAL = "le";

    }
}
