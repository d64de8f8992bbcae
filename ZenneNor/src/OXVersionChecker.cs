using System;
using System.Collections.Generic;
using System.Web;
using ZenreNor;
using ZenneNor.DAL;
using JsonFx.Json;
using System.Net;
using System.Xml;
using ZenneNor.Configuration;
using ZenneNor.Public;


namespace ZenneNor
{
    /// <summary>
    /// Runs the server, USM and client version checks on a separate thread and reports them once
    /// through VersionCheckReady, using a single MyEventArgs per instance.
    /// </summary>
    public class OXVersionChecker
    {
        // used to detect bitness of OL
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern bool GetBinaryType(string lpApplicationName, out uint lpBinaryType);

        // upgrade code of selritix, used to find the matching product in the server's update information
        public const string UpgradeCodeSELRITIX = "{38de77fa-5954-4855-afc1-094c9f0c317c}";

        /// <summary>
        /// Relative to the first argument: Smaller means the first version is lower than the
        /// second.
        /// </summary>
        public enum CompareResult { Smaller = 0, Equal = 1, Larger = 2 }

        // relevant values for GetBinaryType
        private const uint SCS_32BIT_BINARY = 0;
        /// <summary>
        /// GetBinaryType reports 64-bit executables with this value; any other value is treated as
        /// not 64-bit.
        /// </summary>
        private const uint SCS_64BIT_BINARY = 6;

        // own struct for serverstuff ( I needed 4 values to return...)
        public struct ServerSYTEVAN2Restrictions
        {
            public string AvailableSYTEVAN2Version;
            public string RequiredSYTEVAN2Version;
            public string URL;
            public string MD5;
        }

        /// <summary>
        /// Backing delegate for VersionCheckReady; read on the worker thread when the checks are
        /// done.
        /// </summary>
        private EventHandler<MyEventArgs> ready;
        public event EventHandler<MyEventArgs> VersionCheckReady
        {
            add
            {
                // Lock-free subscribe: delegates are immutable, so a combined copy is built and
                // swapped in only if ready still holds the value it was built from; otherwise the
                // loop retries with the newer value, so concurrent add and remove calls never lose
                // a handler.
                EventHandler<MyEventArgs> handler = ready;
                EventHandler<MyEventArgs> assumed;

                do
                {
                    assumed = handler;
                    EventHandler<MyEventArgs> newHandler = (EventHandler<MyEventArgs>)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<MyEventArgs>>(ref ready, newHandler, assumed);
                }
                while (handler != assumed);
            }

            remove
            {
                EventHandler<MyEventArgs> handler = ready;
                EventHandler<MyEventArgs> assumed;

                do
                {
                    assumed = handler;
                    // Same retry loop as add; Delegate.Remove returns null when the last handler
                    // goes, leaving ready null.
                    EventHandler<MyEventArgs> newHandler = (EventHandler<MyEventArgs>)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<MyEventArgs>>(ref ready, newHandler, assumed);
                }
                while (handler != assumed);
            }
        }

        /// <summary>
        /// Shared by both checks; each writes its own fields before the event is raised.
        /// </summary>
        private MyEventArgs args;

        public OXVersionChecker()
        {
            args = new MyEventArgs();
        }

        /// <summary>
        /// Returns immediately; results arrive through VersionCheckReady, whose handlers run on the
        /// new thread rather than the caller's.
        /// </summary>
        public void BeginCheck()
        {
            // new thread for the checks
            System.Threading.Thread thread = new System.Threading.Thread(StartVersionChecking);
            // Threads are foreground by default, so this one keeps the process alive until the
            // checks finish.
            thread.Start();
        }

        // Starts the checking process
        private void StartVersionChecking()
        {
            // Both checks catch their own exceptions and fall back to passing values, so the event
            // is raised once both have run.
            CheckVersionRestrictions();
            CheckForSYTEVAN2ServerRestrictions();

            if (ready != null)
            {
                ready(this, args);
            }
        }

        // Relatively simple code that compares two version numbers. Determines which number is smaller/larger.
        // Useful for detecting if a giving app version is too new or too old, or not new enough, etc.
        private CompareResult CompareVersionNumbers(String Version1, String Version2)
        {
            // maybe found rev numbers. If not available rev = 0
            int rev1 = 0;
            int rev2 = 0;

            // we have to cut those revs from the ox/usm version.
            // ox may return: 7.2.0-Rev42
            // usm may return: 7.2.0 Build 42
            // else - we have no rev and compare normal
            string V1 = null;
            string V2 = null;
            // Set when either side had a suffix; only then do equal versions fall through to the
            // rev comparison.
            Boolean cutstrings = false; // detect local rev or branch

            // Find build/rev of incoming Version1
            if (Version1.IndexOf("-Rev") > -1)
            {
                // "7.2.0-Rev42" gives V1 "7.2.0" and rev1 42; Convert.ToInt32 throws
                // FormatException if anything but digits follows "-Rev", and callers rely on their
                // own catch.
                rev1 = Convert.ToInt32(Version1.Substring(Version1.IndexOf("-Rev") + 4));
                V1 = Version1.Substring(0, Version1.IndexOf("-Rev"));
                cutstrings = true;
            }
            else if (Version1.IndexOf("Build") > -1)
            {
                // "7.2.0 Build 42" gives V1 "7.2.0": the -1 drops the space before "Build", and
                // the build number itself is discarded, so rev stays 0 for this side. A string
                // starting with "Build" makes the length -1 and Substring throws.
                V1 = Version1.Substring(0, Version1.IndexOf("Build") - 1);
                cutstrings = true;
            }
            else
            {
                V1 = Version1;
            }

            // Find build/rev of incoming Version2
            if (Version2.IndexOf("-Rev") > -1)
            {
                rev2 = Convert.ToInt32(Version2.Substring(Version2.IndexOf("-Rev") + 4));
                V2 = Version2.Substring(0, Version2.IndexOf("-Rev"));
                cutstrings = true;
            }
            else if (Version2.IndexOf("Build") > -1)
            {
                V2 = Version2.Substring(0, Version2.IndexOf("Build") - 1);
                cutstrings = true;
            }
            else
            {
                V2 = Version2;
            }

            // Build numbers like 1.8.0.0-Rev555 are invalid input, so wipe it out.
            // Version would be: 1.8.0.-Rev555 -> index of . is zero -> crash
            if (V1.Contains("-")) V1 = System.Text.RegularExpressions.Regex.Replace(V1, "-", ".");
            if (V2.Contains("-")) V2 = System.Text.RegularExpressions.Regex.Replace(V2, "-", ".");

            // cut stuff is only done if we really have rev or build numbers in input strings
            Version V1_Obj = new Version(V1);  // server version string input
            // Version accepts two to four numeric components and throws otherwise, e.g. for "7" or
            // "7.2.0 beta".
            Version V2_Obj = new Version(V2);  // usm version string input

            // Missing components count as lower, so "7.2" compares smaller than "7.2.0".
            int Result1 = V1_Obj.CompareTo(V2_Obj);  // compare version strings first

            switch (Result1)
            {
            case 0:
                // Equal versions with a rev on either side are decided by rev alone: "7.2.0-Rev5"
                // against "7.2.0-Rev7" is Smaller, and "7.2.0" against "7.2.0-Rev7" is Smaller
                // too, since the missing rev counts as 0.
                if (Result1 == 0 && cutstrings)  // check for rev/build numbers - only if version strings are equal
                {
                    Result1 = rev1.CompareTo(rev2);            // compare rev/build numbers

                    // The cases assume CompareTo yields exactly -1, 0 or 1; any other value falls
                    // through to Equal below.
                    switch (Result1)
                    {
                        case 0:
                            return CompareResult.Equal;
                        case 1:
                            return CompareResult.Larger;
                        case -1:
                            return CompareResult.Smaller;
                    }
                }
                else
                {
                    return CompareResult.Equal; // all normal - equal
                }

                // at this point there is something wrong - no elegant answer - we are done anyway...
                return CompareResult.Equal;

            case 1:
                return CompareResult.Larger;

            case -1:
                return CompareResult.Smaller;

            // Unmatched results count as Equal, which the limit checks treat as passing.
            default:
                return CompareResult.Equal;
            }
        }

        /// <summary>
        /// Logs in to the USM REST API only to read version fields from the login response, then
        /// logs out. On success returns e.g. "7.4.0 Build 12" and also sets Globals.USMAbout,
        /// USMVersion and USMVersionClean; on any failure or with no server URL it returns
        /// NotAvailable and leaves those globals untouched.
        /// </summary>
        private string GetUSMVersion()
        {
            try
            {
                // login and logout via the usm rest api
                string serverURL = Globals.OXSync.ServerURL;

                if (!string.IsNullOrEmpty(serverURL))
                {
                    // remove trailing / if provided
                    serverURL = serverURL.TrimEnd(new char[] { '/' });
                

                    // setup connection
                    ZenneNor.Public.Ajax.HttpClient client = new ZenneNor.Public.Ajax.HttpClient(ZenneNor.Public.Ajax.ConnectionSettings.Default);

                    // login
                    Dictionary<string, object> data = new Dictionary<string, object>();
                    data["user"] = Globals.OXSync.User;
                    data["password"] = Globals.OXSync.Password;
                    // A new random device id is sent on every call.
                    data["device"] = Guid.NewGuid().ToString();

                    // login request
                    string response = client.Put(string.Format("{0}/login", serverURL), null, JsonWriter.Serialize(data));
                    if (null == response)
                    {
                        throw new ApplicationException("Unable get response from usm login request");
                    }
                    // deser
                    Dictionary<string, object> deserLogin = JsonReader.Deserialize<Dictionary<string, object>>(response);
                    if (null == deserLogin)
                    {
                        throw new ApplicationException("Unable to deserialize response");
                    }

                    // Indexing a missing key throws KeyNotFoundException, as do the lookups below;
                    // the catch turns that into NotAvailable.
                    Dictionary<string, object> deserData = deserLogin["data"] as Dictionary<string, object>;
                    if (null == deserData)
                    {
                        throw new ApplicationException("Unable to get data from response");
                    }

                    // get sessionid for logout and version info
                    string sessionID = deserData["sessionid"] as string;

                    // get the version info
                    string usmVersion = deserData["usmVersion"] as string;
                    string usmBuild = deserData["usmBuild"] as string;
                    string usmJSONVersion = deserData["usmJSONVersion"] as string;
                    string usmJSONBuild = deserData["usmJSONBuild"] as string;
                    Object version = deserData["version"];

                    // sesionid and version data are null -> login failed, no logout needed
                    if (sessionID != null)
                    {
                        // just logout, ignore the response
                        data = new Dictionary<string, object>();
                        // Logout happens before the version fields are checked, so the session is
                        // closed even when they are missing.
                        data["sessionid"] = sessionID;
                        data["endSynchronization"] = true;

                        client.Put(string.Format("{0}/logout", serverURL), null, JsonWriter.Serialize(data));

                        // ignore the response, the version response is not bound to a session!
                    }

                    // usmBuild may still be null here, giving e.g. "7.4.0 Build ".
                    if (usmVersion != null && usmJSONVersion != null)
                    {
                        Globals.USMAbout = string.Format("USM Version {0} Build {1}, USM JSON Version {2} Build {3}", usmVersion, usmBuild, usmJSONVersion, usmJSONBuild);
                        Globals.USMVersion = string.Format("{0} Build {1}", usmVersion, usmBuild);
                        // Only the bare version is kept here; the limit checks compare against
                        // this value, so build numbers never affect them.
                        Globals.USMVersionClean = usmVersion;
                        return Globals.USMVersion;
                    }
                } // if (!string.IsNullOrEmpty(serverURL))
                
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error getting usm version");
            }

            // default - never return null or ""
            return Properties.Resources.NotAvailable;
        }

        // get version info of the actual microsoft outlook software
        static Boolean IsOutlook64Bit()
        {
            // HACK - Try to detect whether this is a 64-bit version of Outlook.
            String outlookPath = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
            "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\OUTLOOK.EXE", false).GetValue("Path").ToString();

            // The App Paths "Path" value is the Outlook folder; the executable name is appended
            // with exactly one separator. A missing key or value throws NullReferenceException,
            // which this method does not catch.
            if (!outlookPath.EndsWith("\\")) outlookPath = outlookPath + "\\Outlook.exe";
            else outlookPath = outlookPath + "Outlook.exe";

            if (outlookPath != null)
            {
                UInt32 bintype;
                // The return value is not checked; only an exact 64-bit result counts.
                GetBinaryType(outlookPath, out bintype);

                if (bintype == SCS_64BIT_BINARY) return true;
            }

            return false;
        }

        // this will call the ox server to get information about the client version
        public static ServerSYTEVAN2Restrictions GetAvailableAndRequiredSYTEVAN2Version()
        {
            // current version
            string assemblyVersion = ZenneNor.Public.AssemblyInfo.AssemblyVersion;

            // request parameters for version info. SELRITIX's upgrade code is always used.
            string getParams = string.Format("?client={0}&version={1}", "com.zennenor.updater.selritix", assemblyVersion);

            // parse xml from requested url
            XmlDocument updateXmlSELRITIX = new XmlDocument();
            // No external DTDs or entities are resolved while loading the server's update XML.
            updateXmlSELRITIX.XmlResolver = null;
            WebClient client = new WebClient();
            // The URL joins the server URL and "ajax/updater/update.xml" with exactly one slash,
            // then appends the client id and this assembly's version as query parameters.
            client.Credentials = new NetworkCredential(Settings.Username, Settings.Password);

            // build url depending on tailing slash in server url, url to xml file, and get-parameters
            string url = Settings.ServerURL.EndsWith("/") ? Settings.ServerURL + "ajax/updater/update.xml" + getParams : Settings.ServerURL + "/ajax/updater/update.xml" + getParams;

            // return value, initialize with blanks
            ServerSYTEVAN2Restrictions sytevan2ServerInfo;
            // "" is only the starting value; the returns below put "0.0.0" in both version fields
            // when no matching product is read, and that value neither requires nor offers an
            // update.
            sytevan2ServerInfo.AvailableSYTEVAN2Version = "";
            sytevan2ServerInfo.MD5 = "";
            sytevan2ServerInfo.RequiredSYTEVAN2Version = "";
            // The bitness lookup just below runs outside the try, so a registry failure propagates
            // to the caller instead of producing the 0.0.0 result.
            sytevan2ServerInfo.URL = "";

            // get the outlook bitness
            Boolean isOutlook64Bit = IsOutlook64Bit();

            // try getting available and required selritix version
            try
            {
                // parse xml
                updateXmlSELRITIX.Load(client.OpenRead(url));

                // find all product nodes
                XmlNodeList productNodes = updateXmlSELRITIX.SelectNodes("/Products/Product");

                // parse each prodcut node, get the latest selritix and the required selritix version
                foreach (XmlNode productNode in productNodes)
                {
                    // get current upgrade code
                    string upgradeCode = "";
                    if (productNode["UpgradeCode"] != null)
                    {
                        upgradeCode = productNode["UpgradeCode"].InnerText;
                    }

                    // Exact, case-sensitive match against the braced lower-case upgrade code.
                    if (upgradeCode == UpgradeCodeSELRITIX)
                    {
                        // The first product with this upgrade code whose MSIURL matches Outlook's
                        // bitness ("_x64" present only for 64-bit Outlook) wins and is returned at
                        // once; later products are not read.
                        if (productNode["MSIURL"] != null)
                        {
                            // Only compare 64-bit OL with _x64 provided by xml.
                            // Server must deliver _x64msi for 64-bit build, _msi for 32-bit build
                            // else we try forever to use the _x64msi on OL32bit!
                            if ((isOutlook64Bit && productNode["MSIURL"].InnerText.IndexOf("_x64") > -1) || (!isOutlook64Bit && productNode["MSIURL"].InnerText.IndexOf("_x64") < 0))
                            {
                                if (productNode["Version"] != null)
                                {
                                    sytevan2ServerInfo.AvailableSYTEVAN2Version = productNode["Version"].InnerText;
                                }
                                else
                                {
                                    // A missing Version means no update is offered.
                                    sytevan2ServerInfo.AvailableSYTEVAN2Version = "0.0.0";
                                }

                                if (productNode["ServerRequiredVersion"] != null)
                                {
                                    sytevan2ServerInfo.RequiredSYTEVAN2Version = productNode["ServerRequiredVersion"].InnerText;
                                }
                                else
                                {
                                    // A missing ServerRequiredVersion means every client meets the
                                    // requirement.
                                    sytevan2ServerInfo.RequiredSYTEVAN2Version = "0.0.0";
                                }

                                if (productNode["MSIURL"] != null)
                                {
                                    sytevan2ServerInfo.URL = productNode["MSIURL"].InnerText;
                                }
                                else
                                {
                                    sytevan2ServerInfo.URL = "";
                                }

                                if (productNode["MSIMD5"] != null)
                                {
                                    sytevan2ServerInfo.MD5 = productNode["MSIMD5"].InnerText;
                                }
                                else
                                {
                                    sytevan2ServerInfo.MD5 = "";
                                }

                                return sytevan2ServerInfo;
                            }
                        } // if (productNode["MSIURL"] != null)
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Info(string.Format("Error getting available SELRITIX version: {0}", ex.Message));
                Logger.Info("Setting available and required SELRITIX version to 0.0.0");

                // MD5 keeps the "" it was initialized with.
                sytevan2ServerInfo.RequiredSYTEVAN2Version = "0.0.0";
                sytevan2ServerInfo.AvailableSYTEVAN2Version = "0.0.0";
                sytevan2ServerInfo.URL = "";
                return sytevan2ServerInfo;
            }

            // we have not found the xml node or some strange stuff is passed
            sytevan2ServerInfo.RequiredSYTEVAN2Version = "0.0.0";
            sytevan2ServerInfo.AvailableSYTEVAN2Version = "0.0.0";
            sytevan2ServerInfo.URL = "";
            return sytevan2ServerInfo;
        }

        /// <summary>
        /// Sets the four hard and soft limit flags. A missing version, limit or USM answer counts
        /// as passed, and any unexpected exception sets all four to passed.
        /// </summary>
        private void CheckVersionRestrictions()
        {
            // have to catch null reference etc
            try
            {
                // helper variable
                CompareResult CompVersionResult;

                // local stuff
                string usmVersionRaw = null;
                // Globals.USMVersionClean is only set by a successful GetUSMVersion, so it decides
                // below whether the USM is asked again.
                string serverVersionRaw = null;

                // check if usm version is unknown 
                if ((null == Globals.USMVersionClean) || (0 == String.Compare(Globals.USMVersionClean, "")) )
                {
                    Logger.Verbose("USM version is null, trying to fetch it from OX...");
                    usmVersionRaw = GetUSMVersion();
                    Logger.Verbose(string.Format("USM version is: {0}", usmVersionRaw));
                    // On failure this stores NotAvailable while USMVersionClean stays empty, so
                    // both USM limit checks below are skipped as passed.
                    Globals.USMVersion = usmVersionRaw;
                }
                else
                {
                    usmVersionRaw = Globals.USMVersion;
                    Logger.Verbose("USM version is NOT null: {0}", usmVersionRaw);
                }

                // set event ini for versions activity
                args.ActualUSMVersion = Globals.USMVersionClean;

                // check if server version is unknown
                if ((null == Globals.ServerVersion) || (0 == String.Compare(Globals.ServerVersion, "")))
                {
                    Logger.Verbose("Server version is null, trying to fetch it from OX...");
                    serverVersionRaw = HttpAPI.GetServerVersion();
                    Logger.Verbose(string.Format("Server version is: {0}", serverVersionRaw));
                    Globals.ServerVersion = serverVersionRaw;
                }
                else
                {
                    serverVersionRaw = Globals.ServerVersion;
                    Logger.Verbose("Server version is NOT null: {0}", serverVersionRaw);
                }

                // set event ini for versions activity
                args.ActualOXVersion = serverVersionRaw;

                // get version limits from db
                Logger.Verbose(String.Format("Trying to get version info from server version {0}", Globals.ServerVersion));
                // GetServerVersionWithoutRev throws on a null server version; like a failed
                // lookup, that falls back to the default limits.
                try
                {
                    // OX server version without rev
                    string str_userver = GetServerVersionWithoutRev(serverVersionRaw);

                    Dictionary<string, string> versionInformation = VersionInfo.GetVersionLimitations(str_userver);

                    Logger.Verbose("Version limit are:");
                    // The log lines index all four keys before any global is assigned, so one
                    // missing key sends all four limits to the defaults rather than mixing fetched
                    // and default values.
                    Logger.Verbose("Hard version limit OX: {0}", versionInformation["MinOXVersionHard"]);
                    Logger.Verbose("Soft version limit OX: {0}", versionInformation["MinOXVersionSoft"]);
                    Logger.Verbose("Hard version limit USM: {0}", versionInformation["MinUSMVersionHard"]);
                    Logger.Verbose("Soft version limit USM: {0}", versionInformation["MinUSMVersionSoft"]);

                    Globals.MinOXVersionHard = versionInformation["MinOXVersionHard"];
                    Globals.MinOXVersionSoft = versionInformation["MinOXVersionSoft"];
                    Globals.MinUSMVersionHard = versionInformation["MinUSMVersionHard"];
                    Globals.MinUSMVersionSoft = versionInformation["MinUSMVersionSoft"];
                }
                catch (Exception ex)
                {
                    Logger.Error("Error getting version info from DB for server version {0}: {1} innerException: {2}", Globals.ServerVersion, ex.Message, null != ex.InnerException ? ex.InnerException.Message : string.Empty);
                    Logger.Error("Falling back to default values...");

                    // choose default values
                    Globals.MinOXVersionHard = "7.2.0";
                    // Default limits: hard 7.2.0 and soft 7.4.0, the same for OX and USM.
                    Globals.MinOXVersionSoft = "7.4.0";
                    Globals.MinUSMVersionHard = "7.2.0";
                    Globals.MinUSMVersionSoft = "7.4.0";
                }

                // OX server hard version limit check
                Logger.Info("----------Hard version limit check OX server version----------");
                if (!string.IsNullOrEmpty(serverVersionRaw))
                {
                    if (!string.IsNullOrEmpty(Globals.MinOXVersionHard))
                    {
                        Logger.Info(string.Format("Hard version limit for OX server version is: {0}", Globals.MinOXVersionHard));
                        Logger.Info(string.Format("Actual used OX server version is: {0}", serverVersionRaw));

                        // Limit first, actual second: Smaller or Equal means the actual version is
                        // at least the limit, e.g. limit "7.2.0" against "7.2.0-Rev42" gives
                        // Smaller and passes.
                        CompVersionResult = CompareVersionNumbers(Globals.MinOXVersionHard, serverVersionRaw);
                        if (CompVersionResult == CompareResult.Smaller || CompVersionResult == CompareResult.Equal)
                        {
                            // its ok
                            Logger.Info("Hard version limit check for OX server version passed");
                            args.HardLimitOXPassed = true;
                        }
                        else
                        {
                            // its not ok
                            Logger.Info("Hard version limit check for OX server version not passed");
                            // Only logged; ending the application is up to the VersionCheckReady
                            // handler that reads this flag.
                            Logger.Info("Terminate Application");
                            args.HardLimitOXPassed = false;
                        }
                    }
                    else
                    {
                        Logger.Info("Unable to find hard version limit for OX server. Won't check this.");
                        args.HardLimitOXPassed = true;
                    }
                }
                else
                {
                    Logger.Info("Unable to get version information from OX server. Won't check hard version limit for this.");
                    args.HardLimitOXPassed = true;
                }

                // usm hard version limit check
                Logger.Info("----------Hard version limit check USM version----------");
                if (!string.IsNullOrEmpty(Globals.USMVersionClean))
                {
                    // NotAvailable is the value GetUSMVersion returns on failure.
                    if (Globals.USMVersionClean != Properties.Resources.NotAvailable)
                    {
                        if (!string.IsNullOrEmpty(Globals.MinUSMVersionHard))
                        {
                            Logger.Info(string.Format("Hard version limit for USM version is: {0}", Globals.MinUSMVersionHard));
                            Logger.Info(string.Format("Actual used USM version is: {0}", Globals.USMVersionClean));

                            // USMVersionClean carries no build suffix, so this is a plain version
                            // comparison.
                            CompVersionResult = CompareVersionNumbers(Globals.MinUSMVersionHard, Globals.USMVersionClean);
                            if (CompVersionResult == CompareResult.Smaller || CompVersionResult == CompareResult.Equal)
                            {
                                // its ok
                                Logger.Info("Hard version limit check for USM version passed");
                                args.HardLimitUSMPassed = true;
                            }
                            else
                            {
                                // its not ok
                                Logger.Info("Hard version limit check for USM version not passed");
                                Logger.Info("Terminate Application");
                                args.HardLimitUSMPassed = false;
                            }
                        }
                        else
                        {
                            Logger.Info("Unable to find hard version limit for USM. Won't check this.");
                            args.HardLimitUSMPassed = true;
                        }
                    }
                    else
                    {
                        Logger.Info("USM version from server was not available. Won't check this.");
                        args.HardLimitUSMPassed = true;
                    }
                }
                else
                {
                    Logger.Info("Unable to get version information from USM. Won't check hard version limit for this.");
                    args.HardLimitUSMPassed = true;
                }

                // OX server soft version limit check
                Logger.Info("----------Soft version limit check OX server version----------");
                if (!string.IsNullOrEmpty(serverVersionRaw))
                {
                    if (!string.IsNullOrEmpty(Globals.MinOXVersionSoft))
                    {
                        Logger.Info(string.Format("Soft version limit for OX server version is: {0}", Globals.MinOXVersionSoft));
                        Logger.Info(string.Format("Actual used OX server version is: {0}", serverVersionRaw));

                        CompVersionResult = CompareVersionNumbers(Globals.MinOXVersionSoft, serverVersionRaw);
                        if (CompVersionResult == CompareResult.Smaller || CompVersionResult == CompareResult.Equal)
                        {
                            // its ok
                            Logger.Info("Soft version limit check for OX server version passed");
                            args.SoftLimitOXPassed = true;
                        }
                        else
                        {
                            // its not ok
                            Logger.Info("Soft version limit check for OX server version not passed");
                            args.SoftLimitOXPassed = false;
                        }
                    }
                    else
                    {
                        Logger.Info("Unable to find soft version limit for OX server. Won't check this.");
                        args.SoftLimitOXPassed = true;
                    }
                }
                else
                {
                    Logger.Info("Unable to get version information from OX server. Won't check soft version limit for this.");
                    args.SoftLimitOXPassed = true;
                }

                // usm soft version limit check
                Logger.Info("----------Soft version limit check USM version----------");
                if (!string.IsNullOrEmpty(Globals.USMVersionClean))
                {
                    if (Globals.USMVersionClean != Properties.Resources.NotAvailable)
                    {
                        if (!string.IsNullOrEmpty(Globals.MinUSMVersionSoft))
                        {
                            Logger.Info(string.Format("Soft version limit for USM version is: {0}", Globals.MinUSMVersionSoft));
                            Logger.Info(string.Format("Actual used USM version is: {0}", Globals.USMVersionClean));

                            CompVersionResult = CompareVersionNumbers(Globals.MinUSMVersionSoft, Globals.USMVersionClean);
                            if (CompVersionResult == CompareResult.Smaller || CompVersionResult == CompareResult.Equal)
                            {
                                // its ok
                                Logger.Info("Soft version limit check for USM version passed");
                                args.SoftLimitUSMPassed = true;
                            }
                            else
                            {
                                // its not ok
                                Logger.Info("Soft version limit check for USM version not passed");
                                args.SoftLimitUSMPassed = false;
                            }
                        }
                        else
                        {
                            Logger.Info("Unable to find soft version limit for USM. Won't check this.");
                            args.SoftLimitUSMPassed = true;
                        }
                    }
                    else
                    {
                        Logger.Info("USM version from server was not available. Won't check this.");
                        args.SoftLimitUSMPassed = true;
                    }
                }
                else
                {
                    Logger.Info("Unable to get version information from USM. Won't check soft version limit for this.");
                    args.SoftLimitUSMPassed = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Info(string.Format("Error checking version restrictions: {0}", ex.Message));
                Logger.Info("SELRITIX continues...");
                // we failed - SELRITIX should work anyway
                args.HardLimitOXPassed = true;
                args.HardLimitUSMPassed = true;
                args.SoftLimitOXPassed = true;
                args.SoftLimitUSMPassed = true;
            }
        }

        // actual function where the stuff happens
        private void CheckForSYTEVAN2ServerRestrictions()
        {
            // one can expect things to happen...
            try
            {
                // just as message incase anyone is reading...
                Logger.Info("----------Server restrictions check for client----------");

                // call helper function to call ox
                // needed versions in this function: Available (uphgrade not necessary), Required (upgrade IS optional), Actual (we shut down if available < actual)
                ServerSYTEVAN2Restrictions serverSYTEVAN2Restrictions = GetAvailableAndRequiredSYTEVAN2Version();

                // current SELRITIX version - cut build: Assembly Version: 2.0.0.11324 - we want to cut the 11324 part
                Version actualSYTEVAN2Version = new Version(AssemblyInfo.AssemblyVersion);
                // Keeps major.minor.build, e.g. "2.0.0.11324" becomes "2.0.0"; ToString(3) throws
                // if the assembly version has fewer than three components.
                Version actualSYTEVAN2VersionCleaned = new Version(actualSYTEVAN2Version.ToString(3));
                args.ActualSYTEVAN2Version = actualSYTEVAN2VersionCleaned.ToString();

                // available SELRITIX, which may differ from actual SELRITIX if manually updated
                Version availableSYTEVAN2Version = new Version(serverSYTEVAN2Restrictions.AvailableSYTEVAN2Version);
                // An empty or unparseable server string makes the Version constructor throw; the
                // catch then lets the client start with no update.
                args.AvailableSYTEVAN2Version = availableSYTEVAN2Version.ToString();

                // required SELRITIX, may lead to shutdown of SELRITIX - buuuh
                Version requiredSYTEVAN2Version = new Version(serverSYTEVAN2Restrictions.RequiredSYTEVAN2Version);
                args.RequiredSYTEVAN2Version = requiredSYTEVAN2Version.ToString();

                // DownloadURL and MD5 are passed through as read; both may be "".
                args.DownloadURL = serverSYTEVAN2Restrictions.URL;
                args.MD5 = serverSYTEVAN2Restrictions.MD5;

                // log informations
                Logger.Info(string.Format("Actual SELRITIX version is: {0}", actualSYTEVAN2VersionCleaned.ToString()));
                Logger.Info(string.Format("Required SELRITIX version is: {0}", requiredSYTEVAN2Version.ToString()));
                Logger.Info(string.Format("Available SELRITIX version is: {0}", availableSYTEVAN2Version.ToString()));

                // now lets compare the selritix versions!
                // first compare actual to required selritix
                switch (actualSYTEVAN2VersionCleaned.CompareTo(requiredSYTEVAN2Version))
                {
                    // Example: actual 2.0.0 against required 2.1.0 gives -1 and clears
                    // OXClientLimitPassed; actual 2.1.0 against required 2.1 counts as newer,
                    // since a missing component compares lower.
                    case -1: // actual selritix smaller required selritix!

                        // now check actual to available
                        if (availableSYTEVAN2Version.CompareTo(actualSYTEVAN2VersionCleaned) == 1)
                        {
                            // update available but shutdown!
                            args.OXClientLimitPassed = false;
                            args.UpdateAvailable = true;
                            args.UpdateVersion = availableSYTEVAN2Version.ToString();
                        }
                        else
                        {
                            // no update available - shutdown
                            args.OXClientLimitPassed = false;
                            // UpdateVersion stays null whenever the available version is not
                            // strictly newer than the actual one.
                            args.UpdateAvailable = false;
                        }

                        break;

                    // these two are ok
                    case 0:
                    // Actual at or above required keeps the client running; an update is still
                    // offered if the server has a newer version.
                    case 1:

                        // now check actual to available
                        if (availableSYTEVAN2Version.CompareTo(actualSYTEVAN2VersionCleaned) == 1)
                        {
                            // update available but start anyway
                            args.OXClientLimitPassed = true;
                            args.UpdateAvailable = true;
                            args.UpdateVersion = availableSYTEVAN2Version.ToString();
                        }
                        else
                        {
                            // no update, nothing anywhere, all ok
                            args.OXClientLimitPassed = true;
                            args.UpdateAvailable = false;
                        }

                        break;

                }
            }
            catch (Exception ex)
            {
                // oops - SELRITIX continues in case of error, but who knows...
                Logger.Info(string.Format("Error checking SELRITIX server restrictions: {0}", ex.Message));
                Logger.Info("SELRITIX continues...");
                // Fields set before the failure, such as DownloadURL, keep their values.
                args.OXClientLimitPassed = true;
                args.UpdateAvailable = false;
            }
        }

        /// <summary>
        /// this function takes the version returned by various ox server version calls and removes -Rev
        /// </summary>
        /// <param name="ServerVersion"></param>
        /// <returns></returns>
        private string GetServerVersionWithoutRev(string ServerVersion)
        {
            // find -Rev -> cut everything behind
            if (ServerVersion.IndexOf("-Rev") > -1)
            {
                // Everything from the first "-Rev" on is dropped, e.g. "7.2.0-Rev42" becomes
                // "7.2.0"; a null argument throws NullReferenceException.
                return ServerVersion.Substring(0, ServerVersion.IndexOf("-Rev"));
            }

            // return server version parameter if we found no reason to cut it.
            return ServerVersion;
        }
     }
}
