using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using ZenneNor.AddInCall;
using ZenneNor.Public;
using ZenneNor.AddInCall.Error;
using ZenneNor.Triplesync;

namespace ZenneNor.AddInUI
{
    /// <summary>
    /// This class encapsulates handling rules and thus tries to automate
    /// the handling of OX call errors.
    /// </summary>
    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class SyncIssueHandler : IErrorHandler
    {
        /// <summary>
        /// Counts consecutive automatic handlings per rule; keys are rule instances, so two equal
        /// rules keep separate counts.
        /// </summary>
        Dictionary<HandlingRule, int> retryCounter;

        #region Serialization
        /// <summary>
        /// Each rule is stored as an AutoHandle element in the XML file.
        /// </summary>
        [XmlElement("AutoHandle")]
        public HandlingRule[] HandlingRules { get; set; }

        /// <summary>
        /// Name of our XML file
        /// </summary>
        private static string xmlFileName
        {
            get
            {
                // The file sits in the add-in folder; Save and Load both use this path.
                return string.Format(@"{0}\{1}", ZenneNor.Configuration.Settings.AddinPath,
                                     @"SyncIssueHandling.xml");
            }
        }


        #endregion

        public SyncIssueHandler()
        {
            retryCounter = new Dictionary<HandlingRule, int>();
        }

        /// <summary>
        /// Searches for a matching rule that applies to the given error call
        /// </summary>
        /// <param name="call"></param>
        /// <returns></returns>
        private HandlingRule GetRuleFor(ErrorDialogCall call)
        {
            // A null rule array means no error is ever handled automatically.
            if (HandlingRules != null)
            {
                // The first match wins, so the order set by the sort in Load decides which of
                // several matching rules applies.
                foreach (var rule in HandlingRules)
                {
                    if (rule.CanHandle(call))
                    {
                        return rule;
                    }
                }
            }
            return null;
        }

        #region Misc


        /// <summary>
        /// Hook between the automatic retries per failed call; currently does not pause.
        /// </summary>
        private static void AutoSleep()
        {
        }

        /// <summary>
        /// Saves the current configuration in an xml file
        /// </summary>
        public void Save()
        {
            try
            {
                Logger.Verbose("SyncIssueHandler: saving sync issue handling rules to '{0}'.", xmlFileName);

                XmlSerializer x = new XmlSerializer(typeof(SyncIssueHandler));

                // FileMode.Create truncates an existing file, so the whole rule set is rewritten
                // each time.
                using (FileStream fs = new FileStream(xmlFileName, FileMode.Create))
                {
                    x.Serialize(fs, this);
                }
            }
            catch (Exception ex)
            {
                // Save failures are only logged; the caller is not told the rules were not
                // written.
                Tools.LogException(ex, "error saving sync issue handling rules");
            }
        }

        /// <summary>
        /// Loads the configuration from file
        /// </summary>
        /// <returns></returns>
        public static SyncIssueHandler Load()
        {
            SyncIssueHandler settings = null;

            try
            {
                Logger.Verbose("SyncIssueHandler: loading sync issue handling rules from '{0}'.", xmlFileName);

                // First, deserialize it
                XmlSerializer x = new XmlSerializer(typeof(SyncIssueHandler));

                // A missing or unreadable file throws here and ends up in the default fallback
                // below.
                using (FileStream fs = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read))
                {
                    settings = (SyncIssueHandler)x.Deserialize(fs);
                }

            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error loading sync issue handling rules");
            }

            // Settings are null after any load error, including a malformed file.
            if (settings == null)
            {
                // take default settings
                Logger.Warning("SyncIssueHandler: Unable to load sync issue handling rules, falling back to defaults");
                // The defaults hold an empty rule array, so nothing is auto-handled until a valid
                // file exists.
                settings = GetDefaults();
            }

            if (settings.HandlingRules != null)
            {
                // The sort is descending by Priority, so higher-priority rules are tried first in
                // GetRuleFor.
                Array.Sort<HandlingRule>(settings.HandlingRules,
                                         (HandlingRule rule1, HandlingRule rule2) => rule2.Priority.CompareTo(rule1.Priority));
                foreach (var rule in settings.HandlingRules)
                {
                    Logger.Verbose("SyncIssueHandler: using rule: {0}", rule);
                }
            }
            return settings;
        }

        /// <summary>
        /// Gets the default handling configuration
        /// </summary>
        /// <returns></returns>
        public static SyncIssueHandler GetDefaults()
        {
            return new SyncIssueHandler()
            {
                HandlingRules = new HandlingRule[] { }
            };
        }

        #endregion

        #region IErrorHandler Members


        /// <summary>
        /// Handles the error automatically, if a matching rule is found (see GetRuleFor).
        /// </summary>
        /// <param name="call"></param>
        public ErrorDialogResult Handle(ErrorDialogCall call, IWin32Window owner)
        {
            var rule = GetRuleFor(call);
            if (rule != null)
            {
                Logger.Verbose("SyncIssueHandler: found matching handling rule for incoming error dialog call: {0}", rule);

                bool handle = false;
                int retryCount = 0;

                // MaxRetries of -1 handles every time without counting; 0 or any other negative
                // value leaves handle false.
                if (-1 == rule.MaxRetries)
                {
                    //  Handle always
                    handle = true;
                }
                else if (0 < rule.MaxRetries)
                {
                    //  check retry count
                    if (retryCounter.ContainsKey(rule))
                    {
                        retryCount = retryCounter[rule];
                    }
                    // The count includes the current attempt, so the first handling has retryCount
                    // 1.
                    ++retryCount;
                    Logger.Verbose("SyncIssueHandler: current retry count for this rule is {0}/{1}", retryCount, rule.MaxRetries);

                    if (retryCount <= rule.MaxRetries)
                    {
                        handle = true;
                        // Only successful handlings are recorded; the count never resets on
                        // success.
                        retryCounter[rule] = retryCount;
                    }
                    else
                    {
                        // abort if error was skipped too often
                        handle = false;
                        // Once the limit is exceeded the counter resets, so the next error starts
                        // a new series. With MaxRetries 3, calls four and eight go to the user and
                        // the others are handled.
                        retryCounter[rule] = 0;
                    }
                }
                // else: auto handling disabled
                if (handle)
                {
                    Logger.Info("SyncIssueHandler: Handling error dialog call automatically.");
                    long delay = rule.DelayTime;
                    // In the -1 case retryCount stays 0, so the delay never grows.
                    if (1 < retryCount)
                    {
                        // The delay grows geometrically. With DelayTime 1000, factor 2 and
                        // retryCount 3, it is 1000 * 2^2 = 4000.
                        delay = (long)(rule.DelayTime * Math.Pow(rule.DelayIncreaseFactor, retryCount - 1));
                    }
                    AutoSleep();
                    // Perform the action
                    var result = new ErrorDialogResult(rule.Action, delay);
                    // Add will throw if the same call object is already recorded, assuming it
                    // behaves like a dictionary.
                    HandledErrors.Add(call, result);
                    return result;
                }
            }
            // A null result tells the caller that no automatic handling happened.
            return null;
        }

        /// <summary>
        /// Always return false, because for background synchronization we may need this functionality too,
        /// altough there's no Outlook running then.
        /// </summary>
        public bool LimitToOutlook
        {
            get { return false; }
        }

        #endregion
    }
}
