using System;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using ZenneNor.AddInCall;
using ZenneNor.AddInCall.Error;
using SYTENOR;
using ZenneNor.Public;
using JsonFx.Json;
using ZenneNor.Configuration;

namespace ZenneNor.AddInUI
{
    /// <summary>
    /// A rule that defines what to do when an error call occurs
    /// </summary>
    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    public class HandlingRule : IComparable
    {
        /// <summary>
        /// A rule with higher priority can override one with lower priority.
        /// </summary>
        [XmlAttributeAttribute()]
        public int Priority { get; set; }

        /// <summary>
        /// The error code to map (i.e. 0x401a0101). The code may contain wildcards ('*' and '?').
        /// </summary>
        [XmlAttributeAttribute()]
        public string Code { get; set; }

        /// <summary>
        /// OX error to map.
        /// The error may contain wildcards ('*' and '?').
        /// </summary>
        [XmlAttributeAttribute()]
        public string CodeOX { get; set; }

        /// <summary>
        /// The USM error code to map ( for instance, 0x401a1301). The error may contain wildcards ('*' and '?').
        /// </summary>
        [XmlAttributeAttribute()]
        public string CodeUSM { get; set; }
        /// <summary>
        /// The USM error status to map ( for instance, 500). The error may contain wildcards ('*' and '?').
        /// </summary>
        [XmlAttributeAttribute()]
        public string StatusUSM { get; set; }

        /// <summary>
        /// The action to take
        /// </summary>
        [XmlAttributeAttribute()]
        public ERRORACTION Action { get; set; }

        /// <summary>
        /// The number of automatic handlings allowed.
        /// Minus one (-1) means the error is always auto-handled, zero (0) disables auto-handling.
        /// </summary>
        [XmlAttributeAttribute()]
        public int MaxRetries { get; set; }

        /// <summary>
        /// For rules with more than one try, this defines the start delay which is multiplied with
        /// the DelayIncreaseFactor after every step.
        /// </summary>
        [XmlAttributeAttribute()]
        public long DelayTime { get; set; }

        /// <summary>
        /// Factor for multiplying with the DelayTime.
        /// </summary>
        [XmlAttributeAttribute()]
        public float DelayIncreaseFactor { get; set; }

        public HandlingRule()
        {
            // A factor of 1 keeps the delay constant unless the XML sets a different one.
            DelayIncreaseFactor = 1.0f;
            // Rules read from XML without a DelayTime attribute keep this configured default.
            DelayTime = Settings.DelayTime;
        }

        public bool CanHandle(ErrorDialogCall call)
        {
            // All the matchers below dereference call.Error, so a call without an error never
            // matches.
            if (call == null || call.Error == null)
            {
                return false;
            }
            // Every criterion must match; empty criteria match anything, so a rule with no codes
            // matches on Action alone.
            return MatchesAction(call) && MatchesCode(call) && MatchesCodeUSM(call) && MatchesStatusUSM(call) && MatchesCodeOX(call);
        }

        private bool MatchesAction(ErrorDialogCall call)
        {
            // All bits of Action must be among the offered actions, and an Action of zero matches
            // any call.
            return (Action == (Action & call.Actions));
        }

        private bool MatchesCode(ErrorDialogCall call)
        {
            if (string.IsNullOrEmpty(Code))
            {
                return true;
            }
            // The code is formatted as lowercase hex of at least four digits; the match ignores
            // case.
            return Matches(Code, call.Error.Code.ToString("x4"));
        }

        private bool MatchesCodeUSM(ErrorDialogCall call)
        {
            if (string.IsNullOrEmpty(CodeUSM))
            {
                return true;
            }
            // If the error consists of more then one USMError, check every error here.
            if (call.Error.Errors != null)
            {
                // Any single nested error matching is enough.
                foreach (USMError err in call.Error.Errors.Values)
                {
                    if (Matches(CodeUSM, err.ErrorCode.ToString("x4")))
                    {
                        return true;
                    }
                }
            }
            // A CodeUSM filter with no nested errors never matches.
            return false;
        }

        private bool MatchesStatusUSM(ErrorDialogCall call)
        {
            if (string.IsNullOrEmpty(StatusUSM))
            {
                return true;
            }
            // If the error consists of more then one USMError, check every error here.
            if (call.Error.Errors != null)
            {
                foreach (USMError err in call.Error.Errors.Values)
                {
                    if (Matches(StatusUSM, err.ErrorStatus.ToString()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool MatchesCodeOX(ErrorDialogCall call)
        {
            if (string.IsNullOrEmpty(CodeOX))
            {
                return true;
            }
            // If the error consists of more then one USMError, check every error here.
            if (call.Error.Errors != null)
            {
                foreach (USMError err in call.Error.Errors.Values)
                {
                    // An already parsed server error is checked first.
                    if (err != null && err.OXError != null && !string.IsNullOrEmpty(err.OXError.Code) && Matches(CodeOX, err.OXError.Code))
                    {
                        return true;
                    }
                    if (err != null && err.ErrorDetails != null)
                    {
                        // OXError hasn't been deserialized yet, let's do it now
                        ZenneNor.AddInCall.Error.OXError ox = null;
                        try
                        {
                            // Parse failures are ignored, so unparsable details simply fail to
                            // match.
                            ox = JsonReader.CoerceType<ZenneNor.AddInCall.Error.OXError>(err.ErrorDetails);
                        }
                        catch { }
                        if (ox != null && Matches(CodeOX, ox.Code))
                        {
                            return true;
                        }
                    }
                }
            }
            // There are no multi level usm errors, so check the single level.
            else if (call.Error.LastUSMCall != null && call.Error.LastUSMCall.Reply != null && call.Error.LastUSMCall.Reply.Status == 2)
            {
                ZenneNor.AddInCall.Error.OXError ox = null;
                if (call.Error.LastUSMCall.Reply.OXError != null)
                {
                    ox = call.Error.LastUSMCall.Reply.OXError;
                }
                else if (call.Error.LastUSMCall.Reply.ErrorDetails != null)
                {
                    try
                    {
                        ox = JsonReader.CoerceType<ZenneNor.AddInCall.Error.OXError>(call.Error.LastUSMCall.Reply.ErrorDetails);
                    }
                    catch { }
                }
                if (ox != null && Matches(CodeOX, ox.Code))
                {
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return string.Format("Priority={0}, Code={1}, CodeUSM={2}, StatusUSM={3}, CodeOX={4}, Action={5}, MaxRetries={6}, DelayTime={7}, DelayIncreaseFactor={8}", Priority, Code, CodeUSM, StatusUSM, CodeOX, Action, MaxRetries, DelayTime, DelayIncreaseFactor);
        }

        private static bool Matches(string wildCard, string errorCode)
        {
            if (!string.IsNullOrEmpty(wildCard) && !string.IsNullOrEmpty(errorCode))
            {
                Regex r = WildCardToRegex(wildCard);
                // Strips a leading 0x so a code with or without the prefix matches a pattern with
                // or without it.
                if (errorCode.StartsWith("0X", StringComparison.InvariantCultureIgnoreCase))
                {
                    errorCode = errorCode.Substring(2);
                }
                return r.IsMatch(errorCode);
            }
            return false;
        }

        private static string ErrorCodeToString(long errorCode)
        {
            return errorCode.ToString("x4");
        }

        private static Regex WildCardToRegex(string wildCard)
        {
            if (string.IsNullOrEmpty(wildCard))
            {
                throw new ArgumentOutOfRangeException("No valid wildcard given");
            }
            if (wildCard.StartsWith("0X", StringComparison.InvariantCultureIgnoreCase))
            {
                wildCard = wildCard.Substring(2);
            }
            // The pattern is anchored and only '*' and '?' are special. For example, "401a*"
            // becomes ^401a.*$, which matches "401a0101".
            string pattern = string.Format("^{0}$", Regex.Escape(wildCard).Replace(@"\*", ".*").Replace(@"\?", "."));
            return new Regex(pattern, RegexOptions.IgnoreCase);
        }

        public int CompareTo(object obj)
        {
            var rule2 = obj as HandlingRule;
            if (rule2 != null)
            {
                // Sorts in ascending order, the reverse of the descending sort used in Load.
                return Priority.CompareTo(rule2.Priority);
            }
            throw new ArgumentException("object is not a HandlingRule");
        }
    }
}
