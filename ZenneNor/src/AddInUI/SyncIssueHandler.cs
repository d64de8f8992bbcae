/*
 * Applies HandlingRule entries to error dialog calls so that matching sync errors are answered
 * without user input. Load reads the rules from SyncIssueHandling.xml in the add-in folder, falls
 * back to an empty rule set on failure, and sorts by descending priority; Save writes them back.
 * Handle takes the first matching rule and counts its consecutive uses against MaxRetries. It
 * returns an ErrorDialogResult with the rule's action and a growing delay, or null.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

using ZenneNor.Configuration;
using ZenneNor.AddInCall;
using ZenneNor.Public;

namespace ZenneNor.AddInUI
{
    /// <summary>
    /// This class is used to serialize/deserialize the xml to perform the automatic handling
    /// of SyncIssues as specified in the IErrorHandler interface.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class SyncIssueHandler : IErrorHandler
    {
        /// <summary>
        /// Each rule is one AutoHandle element under the root. After Load, the array is ordered by
        /// priority, not by file order.
        /// </summary>
        [XmlElement( "AutoHandle" )]
        public HandlingRule[] HandlingRules { get; set; }

        /// <summary>
        /// Counts consecutive automatic handlings per rule. HandlingRule has no Equals override, so
        /// keys compare by reference. Being private, the field is neither saved nor loaded by
        /// XmlSerializer.
        /// </summary>
        private Dictionary<HandlingRule, int> retryCounter;

        public SyncIssueHandler()
        {
            retryCounter = new Dictionary<HandlingRule, int>();
        }

        private HandlingRule GetRuleFor( ErrorDialogCall call )
        {
            if ( HandlingRules != null )
            {
                // The first rule that can handle the call wins, so after Load's sort the highest
                // priority is tried first. Among equal priorities the order is not fixed, because
                // Array.Sort is unstable.
                foreach ( HandlingRule rule in HandlingRules )
                {
                    if ( rule.CanHandle( call ) )
                    {
                        return rule;
                    }
                }
            }

            return null;
        }

        private static void AutoSleep()
        {
        }

        /// <summary>
        /// Filename used for saving the SyncIssueHandler to the FS
        /// </summary>
        private static string xmlFileName
        {
            get { return string.Format( @"{0}\SyncIssueHandling.xml", Settings.AddinPath ); }
        }

        public void Save()
        {
            try
            {
                Logger.Verbose( "SyncIssueHandler: saving sync issue handling rules to '{0}'.", xmlFileName );
                XmlSerializer s = new XmlSerializer( typeof( SyncIssueHandler ) );

                using ( System.IO.FileStream fs = new System.IO.FileStream( xmlFileName, FileMode.Create ) )
                {
                    s.Serialize( fs, this );
                }
            }
            catch ( Exception e )
            {
                // Failures are only logged, and the caller gets no sign that saving failed.
                Tools.LogException( e, "error saving sync issue handling rules" );
            }
        }

        public static SyncIssueHandler Load()
        {
            SyncIssueHandler handler = null;

            try
            {
                Logger.Verbose( "SyncIssueHandler: loading sync issue handling rules from '{0}'.", xmlFileName );
                XmlSerializer s = new XmlSerializer( typeof( SyncIssueHandler ) );

                using ( FileStream fs = new FileStream( xmlFileName, FileMode.Open, FileAccess.Read ) )
                {
                    handler = (SyncIssueHandler)s.Deserialize( fs );
                }
            }
            catch ( Exception e )
            {
                // A missing or malformed file ends here and leads to the empty defaults below,
                // under which Handle handles nothing.
                Tools.LogException( e, "error loading sync issue handling rules" );
            }

            if ( handler == null )
            {
                Logger.Warning( "SyncIssueHandler: Unable to load sync issue handling rules, falling back to defaults" );
                handler = GetDefaults();
            }

            if ( handler.HandlingRules != null )
            {
                // sort rules descending by priority
                Array.Sort<HandlingRule>( handler.HandlingRules, delegate( HandlingRule rule1, HandlingRule rule2 )
                {
                    // Comparing rule2 to rule1 reverses the natural order, so higher Priority
                    // values come first.
                    return rule2.Priority.CompareTo( rule1.Priority );
                } );

                foreach (HandlingRule r in handler.HandlingRules)
                {
                    Logger.Verbose( "SyncIssueHandler: using rule: {0}", r );
                }
            }

            return handler;
        }

        /// <summary>
        /// Get a list of sync issue handling rules filled with default values
        /// </summary>
        /// <returns></returns>
        public static SyncIssueHandler GetDefaults()
        {
            SyncIssueHandler handler = new SyncIssueHandler();
            // An empty array rather than null, so the defaults match no call.
            handler.HandlingRules = new HandlingRule[] { };

            return handler;
        }

        #region IErrorHandler Members

        public ErrorDialogResult Handle( ErrorDialogCall call, IWin32Window owner )
        {
            HandlingRule rule = GetRuleFor( call );
            if ( rule != null )
            {
                Logger.Verbose( "SyncIssueHandler: found matching handling rule for incoming error dialog call: {0}", rule );

                bool retryQueueOrDelay = false;
                int retryCount = 0;

                // -1 means unlimited. retryCount stays 0 in that case, so the delay never grows
                // for such a rule.
                if ( -1 == rule.MaxRetries )
                {
                    retryQueueOrDelay = true;
                }
                else if ( 0 < rule.MaxRetries )
                {
                    // Example with MaxRetries 3: the first three matching calls get counts 1, 2
                    // and 3 and are handled. The fourth gets 4, resets the counter to 0 and falls
                    // through to null, and the fifth starts again at 1.
                    if ( retryCounter.ContainsKey( rule ) )
                    {
                        retryCount = retryCounter[ rule ];
                    }
                    retryCount++;

                    Logger.Verbose( "SyncIssueHandler: current retry count for this rule is {0}/{1}", retryCount, rule.MaxRetries );

                    if ( retryCount <= rule.MaxRetries )
                    {
                        retryQueueOrDelay = true;
                        retryCounter[ rule ] = retryCount;
                    }
                    else // retryCount > rule.MaxRetries
                    {
                        retryQueueOrDelay = false;
                        retryCounter[ rule ] = 0;
                    }
                }

                if ( retryQueueOrDelay )
                {
                    Logger.Info( "SyncIssueHandler: Handling error dialog call automatically." );

                    // increase the waiting time if we try again
                    long delayTime = rule.DelayTime;
                    // The first use waits DelayTime as is; later uses multiply by
                    // DelayIncreaseFactor^(count-1), truncated to long. For example, 1000 ms with
                    // factor 1.5 at count 3 gives 2250 ms.
                    if ( 1 < retryCount )
                    {
                        delayTime = (long)( rule.DelayTime * Math.Pow( rule.DelayIncreaseFactor, retryCount - 1 ) );
                    }

                    AutoSleep();

                    ErrorDialogResult result = new ErrorDialogResult( rule.Action, delayTime );
                    // The call and its result are recorded in HandledErrors before returning.
                    HandledErrors.Add( call, result );

                    return result;
                }
            }

            // Null means this handler did not take care of the call.
            return null;
        }

        /// <summary>
        /// If this handler is only suitable for the Outlook extension,
        /// the PST builder must not use it.
        /// </summary>
        public bool LimitToOutlook { get { return false; } }
        #endregion IErrorHandler Members
    }
}
