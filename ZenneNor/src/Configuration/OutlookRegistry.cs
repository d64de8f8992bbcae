/*
 * Prepares the registry for Outlook once, tracked by the Settings.OLRegistry counter. The Outlook
 * version comes from the Outlook.Application\CurVer class key and picks the Office version folder.
 * That folder decides which per-user MSHTML international values and which folder move preference
 * are written, before the MAPI provider, polling and logging settings are changed. Adjust stores
 * counter value 5 whether it succeeds or not, so AdjustIfNeeded skips it afterwards. The class can
 * also find the mail profile holding a service id and read the Office SKU language, logging
 * failures and returning null or 0.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using ZenneNor.Public;

namespace ZenneNor.Configuration {
	public static class OutlookRegistry {

		public static bool NeedsAdjustments {
			// True for any stored value of 4 or below; Adjust stores 5, so after one run this
			// turns false.
			get { return 4 >= Settings.OLRegistry; }
		}

		public static void AdjustIfNeeded() {
			if (NeedsAdjustments) {
				Logger.Verbose("OLRegistry is '{0}', adjustments needed.", Settings.OLRegistry);
				Adjust();
			}
			else {
				Logger.Verbose("OLRegistry is '{0}', no adjustments needed.", Settings.OLRegistry);
			}
		}

		/// <summary>
		/// Steps run in order and the first exception aborts the rest; it is logged, not rethrown.
		/// </summary>
		public static void Adjust() {
			try {
				try {
					Logger.Info("Preparing registry...");

					bool hasInternationalOptions = false;
					bool hasReliableMoveEvent = false;

					// set international options
					Logger.Verbose("Setting international options...");
					string outlookVer = GetOutlookVersion();
					Logger.Verbose("Detected '{0}' as outlook version.", outlookVer);
					// Only 14.0 and 12.0 also get Last Code Page, and only 12.0 gets the move
					// preference; 15.0, 11.0 and 10.0 get just the two values written below.
					hasInternationalOptions = ("14.0" == outlookVer) || ("12.0" == outlookVer);
					hasReliableMoveEvent = "12.0" == outlookVer;
					string subKey = string.Format("Software\\Microsoft\\Office\\{0}\\Outlook\\Options\\MSHTML\\International", outlookVer);
					// CreateSubKey creates the whole path when it is missing, so the values are
					// written even if Outlook never created the key.
					RegistryKey outlookInternationalKey = Registry.CurrentUser.CreateSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
					if (null == outlookInternationalKey) throw new ApplicationException("unable to access outlook international key");
					outlookInternationalKey.SetValue("Default_CodePageOut", 65001, RegistryValueKind.DWord);
					outlookInternationalKey.SetValue("Autodetect_CodePageOut", 0, RegistryValueKind.DWord);
					if (hasInternationalOptions) {
						RegistryKey codepageKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Nls\CodePage", RegistryKeyPermissionCheck.ReadSubTree);
						if (null == codepageKey) throw new ApplicationException("unable to access acp codepage key");
						// ACP is stored as a string; a value such as "1252" is parsed and written
						// back as DWORD 1252, while a missing or non-numeric value aborts every
						// later step.
						string curACP = codepageKey.GetValue("ACP") as string;
						codepageKey.Close();
						int ACP;
						if (null == curACP || !int.TryParse(curACP, out ACP)) throw new ApplicationException("unable to read out acp codepage");
						outlookInternationalKey.SetValue("Last Code Page", ACP, RegistryValueKind.DWord);
					}
					outlookInternationalKey.Close();
					Logger.Verbose("Setting international options completed.");

					// set ReliableFolderMoveEvent
					if (hasReliableMoveEvent) {
						Logger.Verbose("Setting ReliableFolderMoveEvent...");
						subKey = string.Format("Software\\Microsoft\\Office\\{0}\\Outlook\\Preferences", outlookVer);
						RegistryKey outlookPreferencesKey = Registry.CurrentUser.CreateSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
						if (null == outlookPreferencesKey) throw new ApplicationException("unable to access outlook preferences key");
						// a workaround for a undetected move operation in OL 2007
						outlookPreferencesKey.SetValue("ReliableFolderMoveEvent", 1, RegistryValueKind.DWord);
						outlookPreferencesKey.Close();
						Logger.Verbose("Setting ReliableFolderMoveEvent completed.");
					}

					// prepare registry for mapi provider manager
					MAPIProviderSettings mapi = new MAPIProviderSettings();
					// An exception here skips the polling and logging changes below, yet the
					// finally block still marks the registry as prepared.
					mapi.Load();
					mapi.Level = 0;
					mapi.Append = false;
					mapi.Save();

					// prepare registry for OXLogin manager
					if (ZenneNor.Configuration.Settings.OLRegistry < 3) {
						// we need to fix the polling interval
						ZenneNor.Configuration.Settings.PollingInterval = 4 * 60 * 60 * 1000;
					}
					// Thresholds stack: below 3 also sets the polling interval to 4*60*60*1000 =
					// 14,400,000, and below 5 lowers logging to errors only, so a stored 2 gets
					// both changes and a 4 only the log level.
					if (ZenneNor.Configuration.Settings.OLRegistry < 5) {
						// prepare logging in OXLogin manager
						ZenneNor.Configuration.Settings.LogLevel = TraceLevel.Error;
					}
					Logger.Info("Registry prepared successfully.");
				}
				catch (Exception ex) {
					Public.Tools.LogException(ex, "error preparing registry");
				}
			}
			finally {
				// Runs after a logged failure too, so AdjustIfNeeded does not retry a failed
				// preparation.
				Settings.OLRegistry = 5;
				Settings.Save();
			}
		}

		/// <summary>
		/// Returns the name of the first profile with a subkey named exactly serviceID
		/// (case-sensitive), or null when none matches or the profiles key is unreadable.
		/// </summary>
		public static string DetermineProfileName(string serviceID) {
			RegistryKey profilesKey = null;
			try {
				Logger.Verbose("About to determine profile name for service id '{0}'...", serviceID);
				// gain access to the profiles key
				profilesKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\Windows Messaging Subsystem\\Profiles", false);
				if (null == profilesKey) throw new ApplicationException(@"Unable to open key 'Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles'");
				// get a list of the profiles
				string[] profileKeyNames = profilesKey.GetSubKeyNames();
				if (null == profileKeyNames) throw new ApplicationException(@"Unable to get subkeys from 'Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles'");
				Logger.Verbose("Probing {0} profile keys.", profileKeyNames.Length);
				foreach (string profileKeyName in profileKeyNames) {
					RegistryKey profileKey = null;
					// A failure while probing one profile is logged and the loop continues with
					// the next profile.
					try {
						// get access to the profile key
						profileKey = profilesKey.OpenSubKey(profileKeyName, false);
						if (null == profileKey) throw new ApplicationException(String.Format(@"Unable to open key 'Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\{0}'", profileKeyName));
						Logger.Verbose("Probing '{0}'...", profileKey.ToString());
						// get a list of the services in this profile
						string[] serviceKeyNames = profileKey.GetSubKeyNames();
						// check all subkeys wether this is our service id
						if (null != serviceKeyNames && 0 < serviceKeyNames.Length) {
							foreach (string skey in serviceKeyNames) {
								if (string.Equals(skey, serviceID)) {
									Logger.Info("Found service id '{0}' in profile '{1}.", serviceID, profileKeyName);
									Logger.Info("Successfully determined profile name '{0}'.", profileKeyName);
									return profileKeyName;
								}
							}
						}
					}
					catch (Exception ex) {
						Public.Tools.LogException(ex, "error determining profile name");
					}
					finally {
						try {
							if (null != profileKey) {
								profileKey.Close();
								profileKey = null;
							}
						}
						catch { }
					}
				}
				// This throw is caught just below, logged and turned into a null result.
				throw new ApplicationException(string.Format("No matching mail profile found with service id '{0}'.", serviceID));
			}
			catch (Exception ex) {
				Public.Tools.LogException(ex, "error determining profile name");
			}
			finally {
				try {
					if (null != profilesKey) {
						profilesKey.Close();
						profilesKey = null;
					}
				}
				catch { }
			}
			return null;
		}

		/// <summary>
		/// Reads SKULanguage from the LanguageResources key of the detected Office version; a
		/// missing key or value, a non-integer value or an unknown Outlook version is logged and
		/// yields 0.
		/// </summary>
		public static int GetOfficeSKULanguage() {
			int lang = 0;
			try {
				string outlookVer = GetOutlookVersion();
				string subKey = string.Format(@"SOFTWARE\Microsoft\Office\{0}\Common\LanguageResources", outlookVer);
				RegistryKey outlookPreferencesKey = Registry.LocalMachine.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadSubTree);
				if (null == outlookPreferencesKey) throw new ApplicationException("unable to access sku language key");
				lang = (int)outlookPreferencesKey.GetValue("SKULanguage");
			}
			catch (Exception ex) {
				Public.Tools.LogException(ex, "error getting office sku language");
			}
			return lang;
		}

		/// <summary>
		/// Maps the default value of Outlook.Application\CurVer, e.g. "Outlook.Application.14", to
		/// "14.0"; a missing value or a version other than 10, 11, 12, 14 or 15 throws.
		/// </summary>
		private static string GetOutlookVersion() {
			string versionStr = null;
			string version = null;
			RegistryKey key = Registry.ClassesRoot.OpenSubKey("Outlook.Application\\CurVer", RegistryKeyPermissionCheck.ReadSubTree);
			if (null != key) {
				versionStr = key.GetValue("") as string;
				key.Close();
			}
			if (null == versionStr) throw new ApplicationException("unable to read outlook version from registry");
			switch (versionStr) {
				case "Outlook.Application.15": version = "15.0"; break;
				case "Outlook.Application.14": version = "14.0"; break;
				case "Outlook.Application.12": version = "12.0"; break;
				case "Outlook.Application.11": version = "11.0"; break;
				case "Outlook.Application.10": version = "10.0"; break;
				default: throw new ApplicationException("unknown Outlook version");
			}
			return version;
		}

	}
}
