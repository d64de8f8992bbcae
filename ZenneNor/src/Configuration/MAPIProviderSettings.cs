/*
 * Holds the MAPI provider store settings and mirrors them into the current user's registry under a
 * fixed base key, with one subkey per section taken from each property's ConfigSection attribute.
 * The constructor fills in defaults, Load overwrites them with any values already stored, and Save
 * writes the current values back. Values are named by the lower-cased property name. Bools are
 * stored as 0/1 integers and turned back into bools on load. When a section key is missing, Load
 * calls Save first, so the defaults are written before anything is read.
 */
using System;
using System.IO;
using ZenneNor.Public;

namespace ZenneNor.Configuration {
	[Serializable()]
	public class MAPIProviderSettings : ICloneable {

		/// <summary>
		/// Root under HKCU; each section becomes a subkey, e.g. the "debug" properties are read
		/// from SOFTWARE\ZenneNor\OXtender2\store\debug.
		/// </summary>
		private const string BASEKEYNAME = @"SOFTWARE\ZenneNor\OXtender2\store";

		/// <summary>
		/// The explicit numbers 0 to 3 fix the integer each name maps to.
		/// </summary>
		public enum DebugLevel {
			Error = 0,
			Warning = 1,
			Debug = 2,
			Call = 3
		}

		/// <summary>
		/// Use configuration section "DEBUG" for {File, Level, Append}
		/// </summary>
		[ConfigSection("debug")]
		public string File { get; set; }
		[ConfigSection("debug")]
		public int Level { get; set; }
		[ConfigSection("debug")]
		public bool Append { get; set; }

		/// <summary>
		/// Use configuration section "CONFIG" for {SyncMsgMax}
		/// </summary>
		[ConfigSection("config")]
		public int SyncMsgMax { get; set; }

		/// <summary>
		/// File is set only when the user data directory under the local application data folder
		/// exists, giving a prefix such as "&lt;dir&gt;\oxstore_"; an exception from that lookup is
		/// swallowed and leaves File null.
		/// </summary>
		public MAPIProviderSettings ()
		{
			try {
				if (Settings.UserDataSubPath != null) {
					string DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Settings.UserDataSubPath);
					if (Directory.Exists(DataDir)) {
						File = string.Format("{0}\\oxstore_", DataDir);
					}
				}
			} catch {
			}
			// These values stay in place for anything Load finds missing, and they are what Save
			// writes when a section key is first created.
			SyncMsgMax = 50;
			Level = 0; Append = false;
		}

		#region ConfigSectionAttribute

		[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
		private class ConfigSectionAttribute : Attribute {
			public ConfigSectionAttribute () { }
			public ConfigSectionAttribute(string section) { this.Section = section; }

			public string Section { get; set; }

			/// <summary>
			/// Returns the Section of the first ConfigSectionAttribute on the property, inherited
			/// ones included, or null when there is none; an exception while reading attributes is
			/// logged and also yields null.
			/// </summary>
			public static string GetConfigSection (System.Reflection.PropertyInfo propertyInfo)
			{
				string section = null;
				try {
					Object[] attribs = propertyInfo.GetCustomAttributes(typeof(ConfigSectionAttribute), true);
					if (attribs != null && 0 < attribs.Length) {
						section = (attribs[0] as ConfigSectionAttribute).Section;
					}
				} catch (Exception e) {
					Tools.LogException(e, "Error determining config section");
				}
				return section;
			}
		}

		#endregion ConfigSectionAttribute

		/// <summary>
		/// Each property is read inside its own try, so a failing value is logged and the remaining
		/// properties still load.
		/// </summary>
		public void Load ()
		{
			Logger.Verbose("About to load MAPI provider settings from registry...");
			try {
				var properties = GetType().GetProperties();
				foreach (var property in properties) {
					try {
						string section = ConfigSectionAttribute.GetConfigSection(property);
						if (section == null) {
							Logger.Warning("Unable to get config section from {0}, skipping.", property.Name);
						}
						string key = string.Format("{0}\\{1}", BASEKEYNAME, section);

						Microsoft.Win32.RegistryKey userKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
						if (userKey == null) {
							Logger.Warning("Registry key {0} not found, saving defaults first.", key);
							// Save writes every property's current value, the constructor defaults
							// unless they were changed, and creates the section keys, so the
							// reopen below normally finds the key.
							Save();
							userKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
							if (userKey == null) {
								throw new ApplicationException(string.Format("Unable to open registry key {0}.", key));
							}
						}

						// Values are looked up by the lower-cased property name, as Save writes them.
						object value = userKey.GetValue(property.Name.ToLower());
						// A missing value keeps whatever the property already holds, usually the
						// constructor default.
						if (value == null) { // if nothing is set use defaults
							continue;
						}
						// Bools are stored as 0/1 DWORDs; any nonzero integer reads back as true,
						// e.g. 2 becomes true.
						if (property.PropertyType.IsAssignableFrom(typeof(bool))) {
							value = ((int)value == 0) ? false : true;
						}
						property.SetValue(this, value, null);
					} catch (Exception ex) {
						Tools.LogException(ex, string.Format("Unable to get configuration value {0}", property.Name));
					}
				}
				Logger.Info("MAPI provider settings loaded.");
			} catch (Exception ex) {
				Tools.LogException(ex, "Error loading settings from registry");
			}
		}

		/// <summary>
		/// CreateSubKey opens each section key or creates it when missing; the per-property try
		/// lets the other values still be written when one fails.
		/// </summary>
		public void Save ()
		{
			Logger.Verbose("About to save MAPI provider settings into registry...");
			try {
				var properties = GetType().GetProperties();
				foreach (var property in properties) {
					try {
						string section = ConfigSectionAttribute.GetConfigSection(property);
						if (section == null) {
							Logger.Warning("Unable to get config section from {0}, skipping.", property.Name);
						}
						string key = string.Format("{0}\\{1}", BASEKEYNAME, section);
						Microsoft.Win32.RegistryKey userKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
						if (userKey == null) {
							throw new ApplicationException(string.Format("Unable to open registry key {0}.", key));
						}

						object value = property.GetValue(this, null);
						// A null property, such as File when the data directory was absent,
						// removes any stored value instead of writing one; the false argument
						// keeps DeleteValue from throwing when nothing is stored.
						if (value == null) {
							userKey.DeleteValue(property.Name.ToLower(), false);
							continue;
						}

						// Enums are written as their integer value and bools as 1 or 0, the form
						// Load converts back from.
						if (property.PropertyType.IsEnum) {
							value = (int)value;
						} else if (property.PropertyType.IsAssignableFrom(typeof(bool))) {
							value = ((bool)value) ? 1 : 0;
						}

						userKey.SetValue(property.Name.ToLower(), value);

					} catch (Exception ex) {
						Tools.LogException(ex, string.Format("Unable to set configuration value {0}", property.Name));
					}
				}
				Logger.Info("MAPI provider settings saved.");
			} catch (Exception ex) {
				Tools.LogException(ex, "Error saving settings to registry");
			}
		}

		public object Clone ()
		{
			// all members are value types or immutable strings
			return MemberwiseClone();
		}
	}
}
