/*
 * Reads and writes Config settings in the registry across three levels: machine, user and profile.
 * Read starts from Config.GetDefaults, opens HKLM and HKCU at the config's RegistryKey plus an
 * optional profile subkey beneath the HKCU key, and fills each property according to its
 * ConfigScope attribute, trying the most specific level first. Write touches HKCU alone:
 * user-scoped properties go to the base key, profile-scoped ones go to the profile subkey, and
 * machine-scoped ones are skipped. Delete removes a profile subkey. Values are named by the exact
 * property name; bools are stored as 0/1 and enums as integers.
 */
using System;
using System.Security.AccessControl;
using Microsoft.Win32;
using ZenneNor.Public;

namespace ZenneNor.Configuration {

	internal class RegistryStore : IConfigStore {

		public RegistryStore ()
		{
		}

		/// <summary>
		/// No profile key is opened here, so profile-scoped properties come from HKCU or HKLM.
		/// </summary>
		public Config Load ()
		{
			Logger.Verbose("About to load the profile independant configuration...");

			Config newSettings = Read(null);

			Logger.Info("Profile independant configuration loaded.");
			return newSettings;
		}

		public Config Load (string profileName)
		{
			bool hasProfileKey;
			return Load(profileName, out hasProfileKey);
		}

		/// <summary>
		/// The initial true is always overwritten by Read, which sets it to whether the profile
		/// subkey could be opened.
		/// </summary>
		public Config Load (string profileName, out bool hasProfileSpecifics)
		{
			hasProfileSpecifics = true;

			Logger.Verbose("About to load configuration for profile {0}...", profileName);

			Config newSettings = Read(profileName, out hasProfileSpecifics);

			Logger.Info("Configuration for profile {0} loaded.", profileName);
			if (!hasProfileSpecifics) {
				Logger.Verbose("No profile specific settings found.");
			}
			return newSettings;
		}

		/// <summary>
		/// With a null or empty profileName, Write opens no profile key, so profile-scoped
		/// properties are skipped and only user-scoped ones reach HKCU.
		/// </summary>
		public void Save (Config config, string profileName)
		{
			Logger.Verbose("About to save configuration for profile {0}...", profileName);

			if (config == null) {
				Logger.Warning("Configuration settings are not assigned, falling back to defaults.");
				// Saving defaults here still writes every user-scoped default into HKCU.
				config = Config.GetDefaults();
			}

			Write(config, profileName);

			Logger.Info("Configuration for profile {0} saved.", profileName);
		}

		public void Delete (string profileName)
		{
			Logger.Verbose("About to delete configuration for profile {0}...", profileName);

			if (string.IsNullOrEmpty(profileName)) {
				Logger.Warning("Profile name is not assigned, unable to delete profile.");
				return ;
			}

			// This literal is used only when GetDefaults throws; otherwise it is replaced by the
			// default config's RegistryKey.
			string registryKeyStr = @"Software\ZenneNor\OXtender2\";
			try {
				//use within Properties Page; since Settings.RegistryKey 
				//isn't initialized during the loading of Properties Page
				registryKeyStr = Configuration.Config.GetDefaults().RegistryKey;
			} catch (Exception e) {
				Tools.LogException(e, "error getting default registry key");
			}


			Microsoft.Win32.RegistryKey registryKey = null, profileKey = null;
			try {

				registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryKeyStr, RegistryKeyPermissionCheck.ReadWriteSubTree);
				if (null == registryKey) {
					throw new ApplicationException("unable to open key " + registryKeyStr);
				}

				// Opened only to test whether the profile subkey exists, so a missing profile is
				// logged instead of making DeleteSubKey throw, which it does on a missing key when
				// its second argument is true.
				profileKey = registryKey.OpenSubKey(profileName);

				if (null == profileKey) {
					Logger.Info("No profile specific key found, nothing to do.");
				} else {
					registryKey.DeleteSubKey(profileName, true);
					Logger.Info("Profile specific key deleted successfully.");
					Logger.Info("Configuration for profile {0} removed.", profileName);
				}
			} catch (Exception e) {
				Tools.LogException(e, "error removing profile specific settings");
			} finally {
				// Both keys are closed even when opening or deleting throws.
				if (null != registryKey) {
					registryKey.Close();
				}
				if (null != profileKey) {
					profileKey.Close();
				}
			}
		}

		private void Write (Config config, string profileName)
		{
			RegistryKey userKey = null, profileKey = null;
			try {
				// CreateSubKey opens the base key or creates it when it is missing.
				userKey = Registry.CurrentUser.CreateSubKey(config.RegistryKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
				if (userKey == null) {
					throw new ApplicationException(
						string.Format("Unable to open 'HKCU\\{0}'.", config.RegistryKey)
					);
				}
				// profileKey stays null when no profile name is given, and the inner Write then
				// skips profile-scoped properties.
				if (!string.IsNullOrEmpty(profileName)) {
					profileKey = userKey.CreateSubKey(profileName, RegistryKeyPermissionCheck.ReadWriteSubTree);
					if (profileKey == null) {
						throw new ApplicationException(
							string.Format("Unable to open 'HKCU\\{0}\\{1}'.", config.RegistryKey, profileName)
						);
					}
				}

				Write(config, userKey, profileKey);
			} catch (Exception e) {
				Tools.LogException(e, "error writing configuration settings to registry");
			} finally {
				if (userKey != null) {
					userKey.Close();
				}
				if (profileKey != null) {
					profileKey.Close();
				}
			}
		}

		private void Write (Config config, RegistryKey userKey, RegistryKey profileKey)
		{
			// determine all properties of Settings via reflection
			System.Reflection.PropertyInfo[] properties = config.GetType().GetProperties();
			// iterate over all properties
			foreach (System.Reflection.PropertyInfo property in properties) {
				// Each property is written inside its own try, so one failing value is logged and
				// the rest are still written.
				try {
					// determine if this property has a relevant configuration scope
					ConfigScope scope = ConfigScopeAttribute.GetConfigScope(property);

					RegistryKey keyRef = null;
					switch (scope) {
					case ConfigScope.Ignore:
						continue;
					// Machine-scoped values are only read from HKLM; this class never writes them.
					case ConfigScope.Machine:
						Logger.Verbose("Skipping HKLM config property '{0}'", property);
						continue;
					case ConfigScope.Profile:
						keyRef = profileKey;
						break;
					case ConfigScope.User:
						keyRef = userKey;
						break;
					default:
						throw new System.NotSupportedException("unknown value for ConfigScope");
					}
					// skipping properties without a key to write to
					if (keyRef == null) {
						// Reached by profile-scoped properties when no profile key was opened.
						Logger.Verbose("Skipping config property '{0}'", property);
						continue;
					}

					// retrieve value of the property
					object value = property.GetValue(config, null);
					// A null value, e.g. CultureOverride in the defaults, deletes any stored value
					// so later reads fall back to the default; the false argument avoids an
					// exception when no value is stored.
					if (null == value) {
						keyRef.DeleteValue(property.Name, false);
						continue;
					}

					//  convert types, if necessary
					if (property.PropertyType.IsEnum) {
						// Enums are stored as their integer value, e.g. CommandBarPosition is
						// written as a number.
						value = (int)value;
					} else if (property.PropertyType.IsAssignableFrom(typeof(bool))) {
						// Bools become 1 or 0, which Read turns back into bools.
						value = ((bool)value) ? 1 : 0;
					}
					// store
					keyRef.SetValue(property.Name, value);
				} catch (Exception e) {
					Tools.LogException(e, "error setting config value");
				}
			}
		}

		private Config Read (string profileName)
		{
			bool hasProfileKey;
			return Read(profileName, out hasProfileKey);
		}

		private Config Read (string profileName, out bool hasProfileSpecifics)
		{

			// Because reading starts from the defaults, any property with no stored value at any
			// level keeps its default.
			Config config = Config.GetDefaults();


			RegistryKey machineKey = null, userKey = null, profileKey = null;

			// let's collect the settings from the registry..

			// HKLM -> machine wide settings
			try {
				// A failure to open a key is logged and leaves that key null, so that level is
				// simply not consulted; a key that does not exist also comes back as null.
				machineKey = Registry.LocalMachine.OpenSubKey(config.RegistryKey, RegistryKeyPermissionCheck.ReadSubTree);
			} catch (Exception e) {
				Tools.LogException(e, string.Format("Error opening 'HKLM\\{0}'.", config.RegistryKey));
			}

			// HKCU -> user settings
			try {
				userKey = Registry.CurrentUser.OpenSubKey(config.RegistryKey, RegistryKeyPermissionCheck.ReadSubTree);
			} catch (Exception e) {
				Tools.LogException(e, string.Format("Error opening 'HKCU\\{0}'.", config.RegistryKey));
			}

			// HKCU\...\ProfileName -> profile specific settings
			if (userKey != null && !string.IsNullOrEmpty(profileName)) {
				// The profile subkey lives under the HKCU key, so it is only tried once that key
				// is open.
				try {
					profileKey = userKey.OpenSubKey(profileName, RegistryKeyPermissionCheck.ReadSubTree);
				} catch (Exception e) {
					Tools.LogException(e, string.Format("Error opening 'HKCU\\{0}\\{1}'.", config.RegistryKey, profileName));
				}
			}
			// return false if no profile name is given or profile settings doesn't exist
			hasProfileSpecifics = (null != profileKey);

			try {
				// read out the values
				Read(config, machineKey, userKey, profileKey);
			} catch (Exception e) {
				Tools.LogException(e, "error reading configuration");
			} finally {
				// Errors while closing keys are swallowed, so the config read so far is still
				// returned.
				try {
					if (machineKey != null) {
						machineKey.Close();
					}
					if (userKey != null) {
						userKey.Close();
					}
					if (profileKey != null) {
						profileKey.Close();
					}
				} catch {
				}
			}

			return config;
		}

		private void Read (Config config, RegistryKey machineKey, RegistryKey userKey, RegistryKey profileKey)
		{
			// determine all properties of Settings via reflection
			System.Reflection.PropertyInfo[] properties = config.GetType().GetProperties();
			// iterate over all properties
			foreach (System.Reflection.PropertyInfo property in properties) {
				// Each property is read inside its own try, so a value of the wrong type is logged
				// and the others still load.
				try {
					// determine if this property has a relevant configuration scope
					ConfigScope scope = ConfigScopeAttribute.GetConfigScope(property);
					// retrieve value w.r.t the scope, or fallback to a default value
					object value = null;
					// Example for PollingInterval, which is profile-scoped: a value under the
					// profile key wins; otherwise HKCU, then HKLM; if none has it, the default of
					// 1000*60*60*4 = 14,400,000 stays.
					switch (scope) {
					case ConfigScope.Ignore:
						continue;
					case ConfigScope.Profile:
						if (profileKey != null) {
							value = profileKey.GetValue(property.Name);
						}
						if (value == null && userKey != null) {
							value = userKey.GetValue(property.Name);
						}
						if (value == null && machineKey != null) {
							value = machineKey.GetValue(property.Name);
						}
						break;
					// User scope never consults the profile key, so a user-scoped value stored
					// under a profile subkey is ignored.
					case ConfigScope.User:
						if (userKey != null) {
							value = userKey.GetValue(property.Name);
						}
						if (value == null && machineKey != null) {
							value = machineKey.GetValue(property.Name);
						}
						break;
					// Machine scope reads HKLM only; a value of the same name in HKCU has no
					// effect.
					case ConfigScope.Machine:
						if (machineKey != null) {
							value = machineKey.GetValue(property.Name);
						}
						break;
					default:
						throw new System.NotSupportedException("unknown value for ConfigScope");
					}
					// if nothing is set use defaults
					if (value == null) {
						Logger.Warning("No value for '{0}' found.", property.Name);
						continue;
					}

					//  convert types, if necessary
					if (property.PropertyType.IsAssignableFrom(typeof(bool))) {
						// Bools are stored as 0/1 DWORDs; any nonzero value reads back as true.
						value = ((int)value == 0) ? false : true;
					}

					// store new value to configuration entity
					property.SetValue(config, value, null);
				} catch (Exception e) {
					Tools.LogException(e, "error reading out config value");
				}
			}
		}
	}
}
