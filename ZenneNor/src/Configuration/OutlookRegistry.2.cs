/*
 * Prepares the current user's Outlook registry settings once, and looks up mail profile and Office
 * language values. AdjustIfNeeded runs Adjust while the stored Settings.OLRegistry marker is 4 or
 * below. Adjust gets the version string from GetOutlookVersion, writes code page values under that
 * version's key, sets one preference for "12.0", resets the MAPI provider settings and lowers some
 * stored application settings. It then always sets the marker to 5 and saves it.
 * DetermineProfileName and GetOfficeSKULanguage log and swallow their errors, returning null or 0
 * instead of throwing.
 */
using Microsoft.Win32;
using ZenneNor.Public;
using System;
using System.Diagnostics;

namespace ZenneNor.Configuration
{
    public static class OutlookRegistry
    {
        public static bool NeedsAdjustments
        {
            // Adjust sets the marker to 5 even when it fails, so this returns false after the
            // first run.
            get { return (Settings.OLRegistry <= 4); }
        }


        public static void AdjustIfNeeded()
        {
            if (NeedsAdjustments)
            {
                Logger.Verbose("OLRegistry is '{0}', adjustments needed.", Settings.OLRegistry);

                Adjust();
            }
            else
                Logger.Verbose("OLRegistry is '{0}', no adjustments needed.", Settings.OLRegistry);
        }

        public static void Adjust()
        {
            try
            {
                Logger.Info("Preparing registry...");

                bool exception;

                // is Outlook 2007?
                bool is2003;

                // the international settings

                Logger.Verbose("Setting international options...");
                string version = GetOutlookVersion();
                Logger.Verbose("Detected '{0}' as outlook version.", version);

                // For example "15.0" or "11.0" leave this false and skip the ACP copy below, while
                // "14.0" and "12.0" both take it.
                exception = (version == "14.0" || version == "12.0");
                is2003 = version == "12.0";

                // For version "14.0" this becomes
                // Software\Microsoft\Office\14.0\Outlook\Options\MSHTML\International under
                // HKEY_CURRENT_USER.
                string path = string.Format(@"Software\Microsoft\Office\{0}\Outlook\Options\MSHTML\International", version);
                // CreateSubKey opens the key or creates it when missing, so a fresh profile
                // without the key still gets the values.
                RegistryKey subkey = Registry.CurrentUser.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (subkey == null)
                    throw new ApplicationException("unable to access outlook international key");
                // Writes a fixed outgoing code page and sets autodetection to 0, both as DWORDs.
                subkey.SetValue("Default_CodePageOut", 65001, RegistryValueKind.DWord);
                subkey.SetValue("Autodetect_CodePageOut", 0, RegistryValueKind.DWord);

                if (exception)
                {
                    using (RegistryKey ackey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Nls\CodePage", RegistryKeyPermissionCheck.ReadSubTree))
                    {
                        if (ackey == null)
                            throw new ApplicationException("unable to access acp codepage key");
                        // The system ACP is stored as a string, so it is parsed before it is
                        // written. For example, "1252" is written as the DWORD 1252 under "Last
                        // Code Page". A missing or non-numeric value throws and ends Adjust.
                        string acp = ackey.GetValue("ACP") as string;
                        ackey.Close();
                        if (acp == null)
                            throw new ApplicationException("unable to read out acp codepage");
                        int acpLast;
                        if (!int.TryParse(acp, out acpLast))
                            throw new ApplicationException("unable to read out acp codepage");

                        subkey.SetValue("Last Code Page", acpLast, RegistryValueKind.DWord);
                    }
                }
                subkey.Close();

                Logger.Verbose("Setting international options completed.");


                if (is2003)
                {
                    Logger.Verbose("Setting ReliableFolderMoveEvent...");

                    // it's Outlook 2007, so we need to set ReliableFolderMoveEvent = 1
                    path = string.Format(@"Software\Microsoft\Office\{0}\Outlook\Preferences", version);
                    // Reuses the path and subkey variables for the Preferences key of the same
                    // version.
                    subkey = Registry.CurrentUser.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (subkey == null)
                        throw new ApplicationException("unable to access outlook preferences key");
                    subkey.SetValue("ReliableFolderMoveEvent", 1, RegistryValueKind.DWord);
                    subkey.Close();

                    Logger.Verbose("Setting ReliableFolderMoveEvent completed.");
                }

                // Load runs before Level and Append are changed, and Save then writes the result
                // back.
                MAPIProviderSettings settings = new MAPIProviderSettings();
                settings.Load();
                settings.Level = 0;
                settings.Append = false;
                settings.Save();

                // Only markers 0 to 2 get the polling interval. 4 * 60 * 60 * 1000 = 14,400,000
                // ms.
                if (Settings.OLRegistry < 3)
                    // set to something more reasonable
                    Settings.PollingInterval = 4 * 60 * 60 * 1000; // 4 hours

                // Every call that comes through AdjustIfNeeded passes this test, because the
                // marker is at most 4 there. A direct call to Adjust with a marker of 5 or more
                // skips it.
                if (Settings.OLRegistry < 5)
                    // downsize logging
                    Settings.LogLevel = System.Diagnostics.TraceLevel.Error;

                Logger.Info("Registry prepared successfully.");
            }
            catch (Exception e)
            {
                // Any failure is logged and not rethrown, so callers cannot tell success from
                // failure.
                Tools.LogException(e, "error preparing registry");
            }
            finally
            {
                // Runs after success and after a logged failure alike, so the adjustments are not
                // tried again on later AdjustIfNeeded calls.
                Settings.OLRegistry = 5;
                Settings.Save();
            }
        }


        /// <summary>
        /// Returns the profile name for the given MAPI service id.
        /// </summary>
        public static string DetermineProfileName(string serviceID)
        {
            RegistryKey profilesKey = null;
            try
            {
                Logger.Verbose("About to determine profile name for service id '{0}'...", serviceID);

                // Opened read-only; the method only reads subkey names.
                profilesKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles", false);
                if (profilesKey == null)
                    throw new ApplicationException(@"Unable to open key 'Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles'");

                string[] profileNames = profilesKey.GetSubKeyNames();
                if (profileNames == null)
                    throw new ApplicationException(@"Unable to get subkeys from 'Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles'");

                Logger.Verbose("Probing {0} profile keys.", profileNames.Length);

                // Profiles are probed in the order GetSubKeyNames returns them. The first profile
                // with a direct subkey named exactly serviceID is returned.
                foreach (string profileName in profileNames)
                {
                    RegistryKey profileKey = null;
                    try
                    {
                        profileKey = profilesKey.OpenSubKey(profileName, false);
                        if (profileKey == null)
                            throw new ApplicationException(string.Format(@"Unable to open key 'Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\{0}'", profileName));

                        Logger.Verbose("Probing '{0}'...", profileKey.ToString());

                        string[] serviceKeys = profileKey.GetSubKeyNames();
                        if (serviceKeys != null && 0 < serviceKeys.Length)
                        {
                            foreach (string serviceKey in serviceKeys)
                            {
                                // string.Equals does an ordinal, case-sensitive match, so a
                                // service id that differs only in letter case is not found.
                                if (string.Equals(serviceKey, serviceID))
                                {
                                    Logger.Info("Found service id '{0}' in profile '{1}.", serviceID, profileName);

                                    Logger.Info("Successfully determined profile name '{0}'.", profileName);

                                    return profileName;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An error in one profile is logged, and the loop goes on to the next
                        // profile.
                        Tools.LogException(e, "error determining profile name");
                    }
                    finally
                    {
                        // Closing errors are ignored so that one profile key cannot stop the scan.
                        try
                        {
                            if (profileKey != null)
                            {
                                profileKey.Close();
                                profileKey = null;
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Reached only when no profile matched. The catch below logs this, and the method
                // returns null.
                throw new ApplicationException(string.Format("No matching mail profile found with service id '{0}'.", serviceID));
            }
            catch (Exception e)
            {
                Tools.LogException(e, "error determining profile name");
            }
            finally
            {
                try
                {
                    if (profilesKey != null)
                    {
                        profilesKey.Close();
                        profilesKey = null;
                    }
                }
                catch
                {
                }
            }

            // Null means either that no profile matched or that the Profiles key could not be
            // read.
            return null;
        }


        /// <summary>
        /// Returns the detected SKU language.
        /// </summary>
        public static int GetOfficeSKULanguage()
        {
            // Stays 0 when the version, the key or the value cannot be read.
            int language = 0;

            try
            {
                // An unknown or missing Outlook version throws here and is caught below, giving 0.
                string version = GetOutlookVersion();
                string path = string.Format(@"SOFTWARE\Microsoft\Office\{0}\Common\LanguageResources", version);
                RegistryKey subkey = Registry.LocalMachine.OpenSubKey(path, RegistryKeyPermissionCheck.ReadSubTree);
                if (subkey == null)
                    throw new ApplicationException("unable to access sku language key");

                // The cast needs a DWORD value. A missing value or one of another type throws and
                // is caught, leaving 0.
                language = (int)subkey.GetValue("SKULanguage");
            }
            catch (Exception e)
            {
                Tools.LogException(e, "error getting office sku language");
            }

            return language;
        }


        private static string GetOutlookVersion()
        {
            string curVer = null;
            string version = null;

            // Reads the default value of HKEY_CLASSES_ROOT\Outlook.Application\CurVer.
            RegistryKey subkey = Registry.ClassesRoot.OpenSubKey(@"Outlook.Application\CurVer", RegistryKeyPermissionCheck.ReadSubTree);
            if (subkey != null)
            {
                curVer = subkey.GetValue("") as string;
                subkey.Close();
            }
            if (curVer == null)
                throw new ApplicationException("unable to read outlook version from registry");

            // Maps the ProgID suffix to a registry version, for example "Outlook.Application.14"
            // to "14.0". Any other string, such as "Outlook.Application.16", leaves version null.
            switch (curVer)
            {
                case "Outlook.Application.15":
                    version = "15.0";
                    break;

                case "Outlook.Application.14":
                    version = "14.0";
                    break;

                case "Outlook.Application.12":
                    version = "12.0";
                    break;

                case "Outlook.Application.11":
                    version = "11.0";
                    break;

                case "Outlook.Application.10":
                    version = "10.0";
                    break;
            }

            // Both exceptions reach the caller. Adjust and GetOfficeSKULanguage catch and log
            // them.
            if (version == null)
                throw new ApplicationException("unknown Outlook version");

            return version;
        }
    }
}
