/*
 * Describes one rule for answering an error dialog automatically. CanHandle tests an
 * ErrorDialogCall against the rule's action mask and against optional wildcard patterns for the
 * client error code, the USM error codes and statuses, and the OX error code. An empty pattern
 * matches anything, while a non-empty one must match at least one candidate value. Patterns are
 * anchored, case-insensitive wildcards, and a leading 0x is ignored on both sides.
 * SyncIssueHandler.Handle reads the retry and delay values.
 */
using System;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using ZenneNor.Configuration;
using ZenneNor.AddInCall;
using USMError = ZenneNor.AddInCall.Error.USMError;
using SYTENOR;

namespace ZenneNor.AddInUI
{
    [Serializable()]
    [XmlType( AnonymousType = true )]
    public class HandlingRule : IComparable
    {
        #region Public Properties

        [XmlAttribute()]
        public int Priority { get; set; }

        [XmlAttribute()]
        public string Code { get; set; }             // client error code (in server mode)

        [XmlAttribute()]
        public string CodeOX { get; set; }

        [XmlAttribute()]
        public string CodeUSM { get; set; }

        [XmlAttribute()]
        public string StatusUSM { get; set; }

        /// <summary>
        /// This property can have the following values as defined in the ERRORACTION:
        /// NOACTION_RETRY
        /// NOACTION_QUEUE
        /// NOACTION_DELAY
        /// </summary>
        [XmlAttribute()]
        public ERRORACTION Action { get; set; }

        /// <summary>
        /// -1 retries without limit. 0, or any negative value other than -1, means the rule never
        /// handles a call. A positive value caps consecutive automatic handlings, as counted in
        /// SyncIssueHandler.Handle.
        /// </summary>
        [XmlAttribute()]
        public int MaxRetries { get; set; }
        /// <summary>
        /// delay time in milliseconds
        /// </summary>
        [XmlAttribute()]
        public long DelayTime { get; set; }

        /// <summary>
        /// The nth consecutive handling waits DelayTime * factor^(n-1). For example, 1000 ms with
        /// factor 2 gives 1000, 2000 and 4000 ms.
        /// </summary>
        [XmlAttribute()]
        public float DelayIncreaseFactor { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// XmlSerializer builds rules through this constructor and then sets only the attributes
        /// present. A rule without DelayIncreaseFactor therefore keeps 1 (no growth), and one
        /// without DelayTime keeps the configured default.
        /// </summary>
        public HandlingRule()
        {
            DelayIncreaseFactor = 1F;
            DelayTime = Settings.DelayTime;
        }

        public bool CanHandle( ErrorDialogCall call )
        {
            // Rejecting a missing call or Error here lets each Matches* helper dereference
            // call.Error without its own check.
            if ( call == null || call.Error == null )
            {
                return false;
            }

            return MatchesAction( call ) && MatchesCode( call ) && MatchesCodeUSM( call ) && MatchesStatusUSM( call ) && MatchesCodeOX( call );
        }

        #region private methods

        private bool MatchesAction( ErrorDialogCall call )
        {
            // Treats Action as a bit mask: each bit set in the rule must also be set in the
            // actions the call offers. For example, a rule with only the retry bit matches a call
            // offering retry and queue. A rule whose Action has no bits set matches any call.
            return Action == ( Action & call.Actions );
        }

        private bool MatchesCode( ErrorDialogCall call )
        {
            if ( string.IsNullOrEmpty( Code ) )
                return true;

            // The code is formatted as at least four lowercase hex digits, so 0x1F becomes 001f.
            // Patterns are compared against that hex form.
            return Matches( Code, call.Error.Code.ToString( "x4" ) );
        }

        private bool MatchesCodeUSM( ErrorDialogCall call )
        {
            if ( string.IsNullOrEmpty( CodeUSM ) )
                return true;

            // With no USM error list, a non-empty pattern cannot match, so the rule is rejected.
            if ( call.Error.Errors != null )
            {
                foreach ( USMError usmError in call.Error.Errors.Values )
                {
                    if ( Matches( CodeUSM, usmError.ErrorCode.ToString("x4") ) )
                        return true;
                }
            }

            return false;
        }


        private bool MatchesStatusUSM( ErrorDialogCall call )
        {
            if ( string.IsNullOrEmpty( StatusUSM ) )
                return true;

            if ( call.Error.Errors != null )
            {
                foreach ( USMError usmError in call.Error.Errors.Values )
                {
                    // Status is compared in its ToString form, so the pattern must be written the
                    // way that value prints.
                    if (Matches( StatusUSM, usmError.ErrorStatus.ToString() ) )
                        return true;
                }
            }

            return false;
        }

        private bool MatchesCodeOX( ErrorDialogCall call )
        {
            if ( string.IsNullOrEmpty( CodeOX ) )
                return true;

            if ( call.Error.Errors != null )
            {
                foreach ( USMError usmError in  call.Error.Errors.Values ) // Loop in case there are several errors. First we try the new way, but if it fails we try at least the old way.
                {
                    // Prefers the OXError object already attached to the USM error.
                    if (usmError != null && usmError.OXError != null && !string.IsNullOrEmpty(usmError.OXError.Code) && Matches( CodeOX, usmError.OXError.Code ))
                        return true;

                    if (usmError != null && usmError.ErrorDetails != null)
                    {    // fallback to the other way of using OXError embedded in errorDetails, if it exists.
                        // attempt to deserialize
                        ZenneNor.AddInCall.Error.OXError errorDetails = null;
                        try
                        {
                            // A failing conversion is swallowed and leaves errorDetails null,
                            // which simply counts as no match for this entry.
                            errorDetails = JsonFx.Json.JsonReader.CoerceType<ZenneNor.AddInCall.Error.OXError>(usmError.ErrorDetails);
                        }
                        catch
                        {
                        }
                        if (errorDetails != null && Matches(CodeOX, errorDetails.Code))
                            return true;
                    }
                }
            }
            else if (call.Error.LastUSMCall != null &&
                call.Error.LastUSMCall.Reply != null &&
                2 == call.Error.LastUSMCall.Reply.Status)
            {
                // Reached only when the call has no USM error list; the last USM call's reply is
                // used instead, and only when its Status equals 2.
                ZenneNor.AddInCall.Error.OXError errorDetails = null;
                if (call.Error.LastUSMCall.Reply.OXError != null)
                {
                    // An attached OXError wins; the JSON in ErrorDetails is parsed only when no
                    // object is present.
                    errorDetails = call.Error.LastUSMCall.Reply.OXError;
                }
                // fallback to the other way of using OXError embedded in errorDetails, if it exists.
                else if (call.Error.LastUSMCall.Reply.ErrorDetails != null)
                {    // attempt to deserialize
                    try
                    {
                        errorDetails = JsonFx.Json.JsonReader.CoerceType<ZenneNor.AddInCall.Error.OXError>(call.Error.LastUSMCall.Reply.ErrorDetails);
                    }
                    catch
                    {
                    }
                }
                if (errorDetails != null && Matches(CodeOX, errorDetails.Code) )
                    return true;
            }
            
            return false;
        }

        #endregion private methods

        #endregion Public Methods

        #region Overrides

        public override string ToString()
        {
            return string.Format( "Priority={0}, Code={1}, CodeUSM={2}, StatusUSM={3}, CodeOX={4}, Action={5}, MaxRetries={6}, DelayTime={7}, DelayIncreaseFactor={8}",
                Priority, Code, CodeUSM, StatusUSM, CodeOX, Action, MaxRetries, DelayTime, DelayIncreaseFactor );
        }

        #endregion Overrides

        private static bool Matches( string wildCard, string errorCode )
        {
            // An empty pattern or code never matches, which also keeps WildCardToRegex from
            // receiving an empty pattern and throwing.
            if ( string.IsNullOrEmpty( wildCard ) || string.IsNullOrEmpty( errorCode ) )
                return false;

            Regex regex = WildCardToRegex( wildCard );

            // remove 0x at the beginning
            if ( errorCode.StartsWith( "0X", StringComparison.InvariantCultureIgnoreCase ) )
            {
                // Strips a leading 0x or 0X so that 0x001f compares equal to the pattern 001f.
                errorCode = errorCode.Substring( 2 );
            }

            return regex.IsMatch( errorCode );
        }

        private static string ErrorCodeToString( long errorCode )
        {
            return errorCode.ToString( "x4" );
        }

        private static Regex WildCardToRegex( string wildCard )
        {
            if ( string.IsNullOrEmpty( wildCard ) )
            {
                throw new ArgumentOutOfRangeException( "No valid wildcard given" );
            }

            // remove 0x at the beginning
            if ( wildCard.StartsWith( "0X", StringComparison.InvariantCultureIgnoreCase ) )
            {
                wildCard = wildCard.Substring( 2 );
            }

            // RegEx-convert the wildCard and replace * -> .* -- . -> \. -and- ? -> .
            string pattern = string.Format( "^{0}$", Regex.Escape( wildCard ).Replace( @"\*", ".*" ).Replace( @"\?", "." ) );

            // For example, 0x80?1* becomes 80?1*. Regex.Escape turns that into 80\?1\*, and the
            // replacements yield ^80.1.*$. This matches 8001 and 80a1ff but not 7801, because the
            // anchors force the whole code to match.
            return new Regex( pattern, RegexOptions.IgnoreCase );
        }

        #region IComparable Members

        public int CompareTo( object obj )
        {
            if ( obj is HandlingRule )
            {
                // Orders rules ascending by Priority; SyncIssueHandler.Load sorts with its own
                // descending comparison instead.
                return Priority.CompareTo( ( (HandlingRule)obj ).Priority );
            }
            // Any other argument, null included, throws instead of returning a sign.
            throw new ArgumentException( "object is not a HandlingRule" );
        }

        #endregion IComparable Members
    }
}
