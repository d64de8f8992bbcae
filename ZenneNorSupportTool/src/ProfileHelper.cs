/*
 * Inspects and changes the mail setup this tool troubleshoots. It enumerates mail profiles through
 * the ProfMan collections and finds, adds or removes the SYTENOR_SVC service in a profile. It
 * matches files in the OXSTORE2 folder and lines of its ctx.ini against a server URL and user
 * name, and it ends processes whose names come from provider debug log files. Cache names are
 * compared only after DecodeCacheFileName turns each underscore-plus-four-hex-digit sequence back
 * into one character. ListProfiles(true) feeds GetAccountsInProfiles, and GetSYTENORService
 * supplies the 1-based index that RemoveOXtenderService deletes. All members are static, and
 * WindowHandle is the only shared state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using ProfMan;
using ZenneNor.Configuration;
using ZenneNor.Public;

namespace ZenneNor.SupportTool
{
    /// <summary>
    /// Static helpers for mail profiles, the SYTENOR_SVC service, the OXSTORE2 cache folder and
    /// provider-related processes. Profile and service collections are indexed from 1.
    /// </summary>
    public class ProfileHelper
    {
        #region constants
        /// <summary>
        /// Property tags written into the PropertyBag by AddOXtenderService. They hold the server
        /// URL, the server-wins flag, the user name and the password of the service.
        /// </summary>
        private const int PR_ASERV_USER = 0x6601001F;
        private const int PR_ASERV_SERVER = 0x6600001E;
        private const int PR_ASERV_SERVERWINS = 0x6605000B;
        private const int PR_ASERV_PASSWORD = 0x67F0001F;
        /// <summary>
        /// Compared with IService.ServiceName when searching profiles. When adding, it is passed as
        /// both of the first two arguments of Services.Add.
        /// </summary>
        private const string OXSTORE_SERVICE_NAME = "SYTENOR_SVC";
        #endregion

        /// <summary>
        /// Parent window handle passed to Services.Add and Service.Configure after ToInt32. It is
        /// static, so every caller shares the value, and it stays IntPtr.Zero until something
        /// assigns it.
        /// </summary>
        public static IntPtr WindowHandle = IntPtr.Zero;

        #region public 

        /// <summary>
        /// Gets a list of potentially used MAPI processes to kill
        /// </summary>
        /// <returns></returns>
        public static string[] GetPotentialMAPIProcesses()
        {
            // Passing true leaves out the entry named SupportTool, so the parameterless
            // KillProcesses never targets a process of that name.
            return GetPotentialMAPIProcesses(true);
        }

        /// <summary>
        /// Gets a list of potentially used MAPI processes to kill
        /// </summary>
        /// <returns></returns>
        public static string[] GetPotentialMAPIProcesses(bool excludeSupportTool)
        {
            // Process names are derived from debug log files lying next to the provider file, not
            // from the running processes. Each log file name is the provider file name, then a
            // middle part, then ".dbg.txt".
            List<string> result = new List<string>();
            string fileName;
            string fileExtension;
            try
            {
                // get mapi configuration
                MAPIProviderSettings provider = new MAPIProviderSettings();
                // Load fills provider.File. If it stays null or empty, nothing is scanned and an
                // empty array is returned.
                provider.Load();
                if (!string.IsNullOrEmpty(provider.File))
                {
                    fileName = Path.GetFileName(provider.File);
                    // The wildcard only narrows the search to the provider file's own folder; the
                    // StartsWith and EndsWith checks below decide which files count.
                    string[] files = Directory.GetFiles(Path.GetDirectoryName(provider.File), string.Format("{0}*", Path.GetFileName(provider.File)));
                    string debugFile;
                    foreach (string file in files)
                    {
                        debugFile = Path.GetFileName(file);
                        if (debugFile.StartsWith(fileName) && debugFile.EndsWith(".dbg.txt"))
                        {
                            // The 8 is the length of ".dbg.txt", so only the middle part remains.
                            // For example, fileName "prov.dll" and file
                            // "prov.dllOUTLOOK.exe.dbg.txt" (27 characters) give Substring(8, 27 -
                            // 8 - 8 = 11), which is "OUTLOOK.exe".
                            fileExtension = debugFile.Substring(fileName.Length, debugFile.Length - 8 - fileName.Length);
                            // Drops the last extension, so "OUTLOOK.exe" becomes "OUTLOOK", the
                            // form Process.GetProcessesByName expects.
                            debugFile = Path.GetFileNameWithoutExtension(fileExtension);
                            // Several log files can yield the same name; each name is kept once.
                            if (!result.Contains(debugFile))
                            {
                                if (!excludeSupportTool || "SupportTool" != debugFile)
                                {
                                    result.Add(debugFile);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, and whatever names were collected up to that point are
                // still returned.
                Tools.LogException(ex, "Error getting provider logfiles information");
            }
            return result.ToArray();
        }

        /// <summary>
        /// Standard account id, as seen in cache file names
        /// </summary>
        /// <param name="serverURL"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        public static string GetAccountID(string serverURL, string username)
        {
            // For example, serverURL "srv" and username "u1" give "@@srv@@u1". The format is
            // fixed, so profiles with the same server and user always map to the same key.
            return string.Format("@@{0}@@{1}", serverURL, username);
        }

        /// <summary>
        /// Groups the profiles that contain SYTENOR_SVC by account ID. A list with more than one
        /// entry means the same server and user pair is configured in several profiles.
        /// </summary>
        public static Dictionary<string, List<IProfile>> GetAccountsInProfiles()
        {
            Dictionary<string, List<IProfile>> result = new Dictionary<string, List<IProfile>>();
            // Only profiles with a SYTENOR_SVC entry are returned by ListProfiles(true), so other
            // profiles never appear in the result.
            List<IProfile> oxtenderProfiles = ListProfiles(true);

            OXtenderProfile oxProfile;
            string accountID = null;
            foreach (IProfile profile in oxtenderProfiles)
            {
                // The wrapper is used only to read ServerURL and Username for the key; the list
                // stores the original IProfile.
                oxProfile = new OXtenderProfile(profile);
                accountID = GetAccountID(oxProfile.ServerURL, oxProfile.Username);
                if (!result.ContainsKey(accountID))
                {
                    // A key is created on its first occurrence, and later profiles with the same
                    // account are appended to that list.
                    result[accountID] = new List<IProfile>();
                }
                result[accountID].Add(profile);
            }
            return result;
        }

        /// <summary>
        /// Deletes any existiong OXtender service
        /// </summary>
        /// <param name="profile"></param>
        public static void RemoveOXtenderService(ref IProfile profile)
        {
            if (null == profile)
            {
                throw new ArgumentNullException("profile");
            }
            // GetSYTENORService leaves the index at -1 both when the service is absent and when
            // the lookup threw, because it logs the exception itself.
            int oxServiceIndex = -1;
            GetSYTENORService(profile, out oxServiceIndex);
            // Valid indexes start at 1, so any value below 1 means nothing to delete, and an
            // ApplicationException reaches the caller.
            if (1 > oxServiceIndex)
            {
                throw new ApplicationException("No service found in profile");
            }
            Logger.Info("Profile contains {0} services.", profile.Services.Count);
            Logger.Info("Deleting service {0} from profile...", oxServiceIndex);
            // Only the first SYTENOR_SVC entry found is removed. The service count is logged
            // before and after so the change shows in the trace.
            profile.Services.Delete(oxServiceIndex);
            Logger.Info("Profile now contains {0} services.", profile.Services.Count);
        }

        /// <summary>
        /// Adds the OXtender MAPI service to a profile
        /// </summary>
        /// <param name="profile">profile to add the service to</param>
        /// <param name="serverURL">server URL for service configuration</param>
        /// <param name="username">username for service configuration</param>
        /// <param name="password">password for service configuration</param>
        /// <param name="serverWins">true = cache this URL, false = profile URL wins</param>
        public static void AddOXtenderService(ref IProfile profile, string serverURL, string username, string password, bool serverWins)
        {
            if (null == profile)
            {
                throw new ArgumentNullException("profile");
            }
            IService service;
            PropertyBag properties;
            Logger.Info("Profile contains {0} services.", profile.Services.Count);
            Logger.Info("Adding service {0} to profile...", OXSTORE_SERVICE_NAME);
            // The service is added without checking whether the profile already holds a
            // SYTENOR_SVC entry. WindowHandle is converted to a 32-bit int for the ProfMan call.
            service = profile.Services.Add(OXSTORE_SERVICE_NAME, OXSTORE_SERVICE_NAME, false, ((IntPtr)WindowHandle).ToInt32());
            Logger.Info("About to configure message service, using '{0}'...", ServiceConfigureUIEnum.ModelessConfig);
            // The bag is filled before Configure because Configure reads the settings from it.
            properties = ProfManLoader.new_PropertyBag();
            properties.Add(PR_ASERV_SERVER, serverURL);
            // serverWins is stored as a boolean property. Per the summary, true means the cache
            // keeps this URL and false means the profile URL wins.
            properties.Add(PR_ASERV_SERVERWINS, serverWins);
            properties.Add(PR_ASERV_USER, username);
            properties.Add(PR_ASERV_PASSWORD, password);
            // Configure receives the bag and the same parent handle as Add; any exception it
            // throws is not caught here and reaches the caller.
            service.Configure(ServiceConfigureUIEnum.ModelessConfig, ((IntPtr)WindowHandle).ToInt32(), properties);
            Logger.Info("Profile now contains {0} services.", profile.Services.Count);
        }

        /// <summary>
        /// List info on the cache files on disk
        /// </summary>
        public static void ListCacheFileInfo()
        {
            // The cache folder is OXSTORE2 under the current user's local application data. Every
            // cache method builds this same path independently.
            string cacheFilePath = System.Environment.ExpandEnvironmentVariables(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "OXSTORE2"));
            string[] files;
            string contextReferenceFile;

            Logger.Info("Using path '{0}' to local cache files.", cacheFilePath);
            // This method only logs. It stops early, with a log line, when the folder is missing,
            // when it is empty or when ctx.ini is absent.
            if (!Directory.Exists(cacheFilePath))
            {
                Logger.Info("Directory '{0}' does not exists, no cache file info available.", cacheFilePath);
                return;
            }

            // get all files matching the provided criteria
            files = Directory.GetFiles(cacheFilePath);
            if (null == files || 0 == files.Length)
            {
                Logger.Info("Directory '{0}' is empty, no cache file info available.", cacheFilePath);
                return;
            }
            Logger.Info("Contents of '{0}':", cacheFilePath);
            // print content of folder
            foreach (string file in files)
            {
                Logger.Info(file);
            }

            // check for context reference
            contextReferenceFile = Path.Combine(cacheFilePath, "ctx.ini");
            if (!File.Exists(contextReferenceFile))
            {
                Logger.Info("File '{0}' not found, no further info available.", contextReferenceFile);
                return;
            }

            // display file
            Logger.Info("Contents of '{0}':", contextReferenceFile);
            // The whole ctx.ini is logged as one text block, so every reference line appears in
            // the trace.
            Logger.Info(File.ReadAllText(contextReferenceFile));
        }

        /// <summary>
        /// Tries to find matching provider cache files for the provided user and server URL 
        /// </summary>
        /// <param name="serverURL">base server URL</param>
        /// <param name="userName">username</param>
        /// <returns>list of matching file names (no treepath; may be empty <see cref="List.Count"/>)</returns>
        public static string[] GetExistingCacheFileReferences(string serverURL, string userName)
        {
            // Each line of ctx.ini is treated as one encoded cache file name. The lines that match
            // are returned as read, still encoded.
            List<string> result = new List<string>();

            string cacheFilePath = System.Environment.ExpandEnvironmentVariables(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "OXSTORE2"));
            string contextReferenceFile;
            string[] references;
            string decodedFileName;

            if (!Directory.Exists(cacheFilePath))
            {
                Logger.Info("Directory '{0}' does not exists, no cache file info available.", cacheFilePath);
                return result.ToArray();
            }

            // check for context reference
            contextReferenceFile = Path.Combine(cacheFilePath, "ctx.ini");
            // Without ctx.ini there are no references to match, so an empty array is returned even
            // when cache files exist.
            if (!File.Exists(contextReferenceFile))
            {
                Logger.Info("File '{0}' not found, no further info available.", contextReferenceFile);
                return result.ToArray();
            }
            references = File.ReadAllLines(contextReferenceFile);
            foreach (string reference in references)
            {
                try
                {
                    decodedFileName = DecodeCacheFileName(reference);
                    // Contains is an ordinal, case-sensitive substring test. A user "ann"
                    // therefore also matches a name holding "anna", while "Ann" does not.
                    if (decodedFileName.Contains(serverURL) && decodedFileName.Contains(userName))
                    {
                        Logger.Verbose("Found matching reference in ctx.ini: '{0}' / '{1}", reference, decodedFileName);
                        result.Add(reference);
                    }
                }
                catch (Exception ex)
                {
                    // A line that cannot be decoded, such as one with fewer than four characters
                    // after an underscore, is logged and skipped. The remaining lines are still
                    // checked.
                    Tools.LogException(ex, "error processing cache file");
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Tries to find matching provider cache files for the provided user and server URL 
        /// </summary>
        /// <param name="serverURL">base server URL</param>
        /// <param name="userName">username</param>
        /// <returns>list of matching file names (no treepath; may be empty <see cref="List.Count"/>)</returns>
        public static string[] GetExistingCacheFiles(string serverURL, string userName)
        {
            // Uses the same decode-and-match rule as GetExistingCacheFileReferences but scans the
            // folder itself. It returns the full paths produced by Directory.GetFiles.
            List<string> result = new List<string>();

            string cacheFilePath = System.Environment.ExpandEnvironmentVariables(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "OXSTORE2"));
            string[] files;
            string decodedFileName;

            if (!Directory.Exists(cacheFilePath))
            {
                Logger.Info("Directory '{0}' does not exists, no cache file info available.", cacheFilePath);
                return result.ToArray();
            }

            // get all files matching the provided criteria
            files = Directory.GetFiles(cacheFilePath);
            // An empty folder returns an empty array, so callers can always iterate the result.
            if (null == files || 0 == files.Length)
            {
                Logger.Info("Directory '{0}' is empty, no cache file info available.", cacheFilePath);
                return result.ToArray();
            }
            // print content of folder
            foreach (string file in files)
            {
                try
                {
                    // The entries here are full paths; only the file name is decoded and matched.
                    decodedFileName = DecodeCacheFileName(Path.GetFileName(file));
                    if (decodedFileName.Contains(serverURL) && decodedFileName.Contains(userName))
                    {
                        Logger.Verbose("Found matching cache file: '{0}' / '{1}", file, decodedFileName);
                        // The undecoded path is stored, so the caller can open or delete the file
                        // directly.
                        result.Add(file);
                    }
                }
                catch (Exception ex)
                {
                    // A file whose name fails to decode is logged and skipped without stopping the
                    // scan.
                    Tools.LogException(ex, "error processing cache file");
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Translates "encoded" invalid filename characters to their originals
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string DecodeCacheFileName(string filename)
        {
            // Every underscore starts an escape made of exactly four hex digits; other characters
            // are copied unchanged. For example, "a_0040b" has an underscore at index 1, "0040" is
            // 0x40 = 64, which is "@", and the result is "a@b".
            StringBuilder result = new StringBuilder();

            for (int charIdx = 0; charIdx < filename.Length; charIdx++)
            {
                char currentChar = filename[charIdx];
                if ('_' == currentChar)
                {
                    // Fewer than four characters after an underscore make Substring throw
                    // ArgumentOutOfRangeException. Callers catch this and skip the name.
                    string hexValue = filename.Substring(charIdx + 1, 4);
                    // AllowHexSpecifier parses bare hex digits such as "00e9" without a "0x"
                    // prefix. Non-hex text throws FormatException.
                    int charCode = int.Parse(hexValue, NumberStyles.AllowHexSpecifier);
                    // Four digits cover code points up to 0xFFFF. ConvertFromUtf32 throws for the
                    // surrogate range 0xD800 to 0xDFFF.
                    result.Append(Char.ConvertFromUtf32(charCode));
                    // Together with the loop's own increment, this skips the four digits just
                    // consumed.
                    charIdx += 4;
                }
                else
                {
                    result.Append(currentChar);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Gets a list of available profiles
        /// </summary>
        /// <returns></returns>
        public static List<IProfile> ListProfiles(bool oxtenderOnly)
        {
            // The count is used only for the log message below.
            int oxProfilesCount;
            List<IProfile> result = new List<IProfile>();
            Profiles profiles = null;

            Logger.Info("Listing all mail profiles...");
            try
            {
                // On failure the collection is fetched once more. That second attempt is not
                // guarded, so a repeated failure propagates to the caller.
                profiles = ProfManLoader.new_Profiles();
                oxProfilesCount = profiles.Count;
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error accessing mail profiles collection");
                Logger.Info("Trying again.");
                profiles = ProfManLoader.new_Profiles();
                oxProfilesCount = profiles.Count;
            }
            if (null == profiles || 0 == profiles.Count)
            {
                Logger.Info("No profiles found.");
            }
            else
            {
                Logger.Info("Found {0} installed mail profiles.", oxProfilesCount);
                // ProfMan collections are indexed from 1, so the loop runs from 1 through Count
                // inclusive.
                for (int profileIndex = 1; profileIndex <= profiles.Count; profileIndex++)
                {
                    try
                    {
                        // A profile that fails to cast or to read is logged by the outer catch and
                        // skipped, and the loop continues with the next index.
                        Profile currentProfile = (Profile)profiles[profileIndex];
                        if (!oxtenderOnly)
                        {
                            Logger.Info("Adding profile '{0}'.", currentProfile.Name);
                            result.Add(currentProfile);
                        }
                        else
                        {
                            Logger.Verbose("Checking services of profile '{0}'...", currentProfile.Name);
                            // With oxtenderOnly set, a profile without services or without a
                            // SYTENOR_SVC entry is left out of the result.
                            if (null != currentProfile.Services && 0 < currentProfile.Services.Count)
                            {
                                for (int serviceIndex = 1; serviceIndex <= currentProfile.Services.Count; serviceIndex++)
                                {
                                    Service service = (Service)currentProfile.Services[serviceIndex];
                                    if (null != service && OXSTORE_SERVICE_NAME == service.ServiceName)
                                    {
                                        try
                                        {
                                            Logger.Info("Service '{0}' detected in profile '{1}', adding.", OXSTORE_SERVICE_NAME, currentProfile.Name);
                                            result.Add(currentProfile);
                                        }
                                        catch (Exception ex)
                                        {
                                            Tools.LogException(ex, "error adding profile");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "error processing profile");
                    }
                }
            }
            Logger.Info("Got {0} profile(s).", (null == result ? 0 : result.Count));
            return result;
        }

        /// <summary>
        /// Kills all potential process
        /// </summary>
        public static void KillProcesses(string[] processNames)
        {
            // kill all processes with the given names
            foreach (string name in processNames)
            {
                // The private overload's result is ignored here. A null or empty name throws
                // ArgumentException and ends the loop, so the remaining names are not processed.
                KillProcesses(name);
            }
        }

        /// <summary>
        /// Kills all potential process
        /// </summary>
        public static void KillProcesses()
        {
            // Targets the names derived from the provider debug logs, with SupportTool excluded.
            KillProcesses(GetPotentialMAPIProcesses());
        }

        /// <summary>
        /// Gets the specified profile or null if it could not be found
        /// </summary>
        /// <param name="profileName">name of the profile to find</param>
        /// <returns>found profile or null</returns>
        public static IProfile GetProfile(string profileName)
        {
            if (string.IsNullOrEmpty(profileName))
            {
                // A null or empty name is rejected before the profiles collection is opened.
                throw new ArgumentException("profileName");
            }
            Profiles profiles = null;

            Logger.Verbose("About to search for profile '{0}'...", profileName);
            try
            {
                profiles = ProfManLoader.new_Profiles();
                if (null != profiles && 0 < profiles.Count)
                {
                    for (int profileIdx = 1; profileIdx <= profiles.Count; profileIdx++)
                    {
                        Profile currentProfile = (Profile)profiles[profileIdx];
                        // check if validity of returned profile profile
                        if (null != currentProfile && currentProfile.Name == profileName)
                        {
                            Logger.Info("Successfully found profile '{0}'.", profileName);
                            return currentProfile;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while reading profiles is logged, and the method then returns null,
                // the same result as when no profile matches.
                Tools.LogException(ex, "error getting profile");
            }
            finally
            {
                profiles = null;
            }
            Logger.Warning("No profile '{0}' found.", profileName);
            return null;
        }

        /// <summary>
        /// Gets the OXtender service
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="serviceIndex"></param>
        /// <returns></returns>
        public static IService GetSYTENORService(IProfile profile, out int serviceIndex)
        {
            if (null == profile)
            {
                throw new ArgumentException("profile");
            }
            // The out parameter starts at -1 and changes only when a match is found. An exception
            // therefore leaves -1 alongside the null result.
            serviceIndex = -1;
            Logger.Verbose("About to search for service '{0}'...", OXSTORE_SERVICE_NAME);
            try
            {
                if (null != profile.Services && 0 < profile.Services.Count)
                {
                    for (int serviceIdx = 1; serviceIdx <= profile.Services.Count; serviceIdx++)
                    {
                        // The index is the 1-based position in profile.Services.
                        // RemoveOXtenderService passes it to Services.Delete, so the first match
                        // wins.
                        Service currentService = (Service)profile.Services[serviceIdx];
                        // check if validity of returned profile profile
                        if (null != currentService && OXSTORE_SERVICE_NAME == currentService.ServiceName)
                        {
                            Logger.Info("Successfully found service '{0}'.", OXSTORE_SERVICE_NAME);
                            serviceIndex = serviceIdx;
                            return currentService;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Lookup errors are logged and not rethrown. Callers must check both the null
                // return and the index.
                Tools.LogException(ex, "error probing for SYTENOR_SVC");
            }
            Logger.Warning("No service '{0}' found.", OXSTORE_SERVICE_NAME);
            return null;
        }
        #endregion

        #region internal

        /// <summary>
        /// Kills a particular process
        /// </summary>
        /// <param name="processName">name of the process</param>
        /// <returns>true = process was successfully killed, false = no success</returns>
        private static bool KillProcesses(string processName)
        {
            // An empty name is rejected because GetProcessesByName would otherwise be called with
            // nothing to match.
            if (string.IsNullOrEmpty(processName))
            {
                throw new ArgumentException("processName");
            }

            Logger.Info("About to kill all processes with name '{0}'...", processName);

            // get provider processes
            Process[] returnEmptyProcs = Process.GetProcessesByName(processName);
            if (null != returnEmptyProcs && 0 < returnEmptyProcs.Length)
            {
                Logger.Verbose("Detected {0} running processes with name '{1}'.", returnEmptyProcs.Length, processName);
                // kill all detected processes
                foreach (Process prc in returnEmptyProcs)
                {
                    try
                    {
                        Logger.Verbose("Killing process [{0}].", prc.Id);
                        // A failed kill, for example when access is denied or the process has
                        // already exited, is logged, and the loop goes on to the next process.
                        prc.Kill();
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "error killing process");
                    }
                }
                // Process.Kill does not wait for the process to exit, so a process that is still
                // shutting down can be counted here and make the result false.
                returnEmptyProcs = Process.GetProcessesByName(processName);
                if (null == returnEmptyProcs || 0 == returnEmptyProcs.Length)
                {
                    Logger.Info("Success, no more running processes with name '{0}' detected.", processName);
                    return true;
                }
                Logger.Error("No success, still detected {0} running processes with name '{1}'.", returnEmptyProcs.Length, processName);
                return false;
            }
            Logger.Info("No running processes with name '{0}' detected, nothing to do.", processName);
            // No running process of that name counts as success.
            return true;
        }

        /// <summary>
        /// Gets the temp cache file for the profile
        /// </summary>
        /// <param name="UID"></param>
        /// <returns></returns>
        public static string GetTempProviderCacheFile(string UID)
        {
            // Returns the first file in the OXSTORE2 folder whose name begins with "~" and
            // contains the UID, ignoring case. Returns null when there is no such file.
            Logger.Info("Searching for profile's temporary cache file...");
            string cacheFilePath = System.Environment.ExpandEnvironmentVariables(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "OXSTORE2"));
            string[] files;
            string cacheFileName;

            if (!Directory.Exists(cacheFilePath))
            {
                Logger.Info("Directory '{0}' does not exists, no temporary profile cache file available.", cacheFilePath);
                return null;
            }

            // get all files matching the provided criteria
            files = Directory.GetFiles(cacheFilePath);
            if (null == files || 0 == files.Length)
            {
                Logger.Info("Directory '{0}' is empty, no temporary profile cache file available.", cacheFilePath);
                return null;
            }
            foreach (string file in files)
            {
                try
                {
                    cacheFileName = Path.GetFileName(file).ToLower();
                    // Both sides are lowercased, so UID "AB12" matches a file named "~ab12.dat". A
                    // name that does not start with "~" never matches, even when it contains the
                    // UID.
                    if (cacheFileName.StartsWith("~") && cacheFileName.Contains(UID.ToLower()))
                    {
                        Logger.Verbose("Found matching temporary profile cache file: '{0}' / '{1}", file, UID);
                        return file;
                    }
                }
                catch (Exception ex)
                {
                    // An error on one file is logged and the search continues with the next file,
                    // returning null when no file matches.
                    Tools.LogException(ex, "error searching temporary profile cache file");
                }
            }

            return null;
        }
        #endregion
    }
}
