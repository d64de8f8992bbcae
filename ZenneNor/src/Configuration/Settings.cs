/*
 * Holds process-wide configuration and session identity: an IConfigStore created once in the
 * static constructor loads a Config object, and most properties here read or write straight
 * through that object. Load first copies the profile, user, password, server URL and user ID from
 * an OXSync object when one is given, then loads either profile-specific or general settings. If
 * loading throws, it falls back to the defaults, and it always marks the settings as loaded. Save
 * and Delete pass a profile name through to the store, and the no-argument Save reuses the
 * ProfileName captured by the last Load(oxSync).
 */
using System;
using System.Reflection;
using ZenneNor.Interop;
using ZenneNor.Public;

namespace ZenneNor.Configuration {

	/// <summary>
	/// Process-wide access to the loaded configuration plus session data from the sync object;
	/// every config backed property dereferences config, which is null until Load runs or Config is
	/// assigned.
	/// </summary>
	public static class Settings {

		/// <summary>
		/// Shared by Load, Save and Delete; the static constructor assigns it before any member
		/// runs.
		/// </summary>
		private static IConfigStore store = null;
		private static ZenneNor.Configuration.Config config = null;
		/// <summary>
		/// Stays null until AddinPath is first read, then keeps that path for the life of the
		/// process.
		/// </summary>
		private static string addinPath = null;

		static Settings ()
		{
			store = new RegistryStore();
		}

		/// <summary>
		/// Assigning a new Config here does not set Loaded or update the Ajax certificate flag;
		/// only Load does those.
		/// </summary>
		public static Config Config {
			get { return config; }
			set { config = value; }
		}

		public static bool Loaded {
			get; private set;
		}

		public static bool HasProfileSpecifics  {
			get; private set;
		}

		public static bool ShuttingDown {
			get; set;
		}


		/// <summary>
		/// Passing null skips the session copy, so ProfileName keeps whatever an earlier
		/// Load(oxSync) set and picks the profile-specific load if that is non-empty.
		/// </summary>
		public static void Load ()
		{
			Load(null);
		}

		public static void Load (OXSync oxSync)
		{
			if (oxSync != null) {
				// All five copies share one try block, so an exception part way through leaves the
				// earlier fields updated and the later ones at their previous values.
				try {
					Settings.ProfileName = oxSync.Profile;
					Settings.Username = oxSync.User;
					Settings.Password = oxSync.Password;
					Settings.ServerURL = oxSync.ServerURL.Replace("usm-json", string.Empty).TrimEnd(new char[] { '/' }); // cut "/usm-json" some parts need just the base path
					Settings.UserID = oxSync.UserID;
				} catch (Exception e) {
					Tools.LogException(e, "Error accessing oxSync settings");
				}
			}

			// Starts as true so the path without a profile, which never sets it, reports true.
			bool hasProfileSpecifics = true;
			try {
				// Without a profile name only machine and user values are read, and
				// HasProfileSpecifics stays true.
				config = string.IsNullOrEmpty(ProfileName) ? store.Load() : store.Load(ProfileName, out hasProfileSpecifics);
			} catch (Exception e) {
				Tools.LogException(e, string.Format("Unable to load the settings for {0}, falling back to defaults.", ProfileName));
				config = ZenneNor.Configuration.Config.GetDefaults();
			}

			// This flag is copied only here, so changing BypassInvalidCertificates later does not
			// reach the Ajax settings until the next Load.
			Public.Ajax.Settings.BypassInvalidCertificates = config.BypassInvalidCertificates;

			// Loaded is set even after a failed load, because config then holds the defaults.
			HasProfileSpecifics = hasProfileSpecifics;
			Loaded = true;
		}

		public static void Save (string profileName)
		{
			try {
				// Writes the whole in-memory config under the given name, whatever profile it was
				// loaded for.
				store.Save(config, profileName);
			} catch (Exception e) {
				// Store errors are mostly logged inside the store itself, so this only catches
				// what escapes it.
				Logger.Error("Unable to save the settings for {0}: {1}", profileName, e.Message);
			}
		}

		public static void Delete (string profileName)
		{
			try {
				// Removes only the stored copy; the config already in memory is left as it is.
				store.Delete(profileName);
			} catch (Exception e) {
				Tools.LogException(e, string.Format("Unable to delete the settings for {0}", profileName));
			}
		}

		public static void Save ()
		{
			// Uses the profile from the last Load(oxSync), which is null if no sync object was
			// ever given.
			Settings.Save(Settings.ProfileName);
		}

		public static string CultureOverride {
			get { return config.CultureOverride; }
			set { config.CultureOverride = value; }
		}

		public static System.Diagnostics.TraceLevel LogLevel {
			get { return config.LogLevel; }
			set { config.LogLevel = value; }
		}

		public static bool LogAutoFlush {
			get { return config.LogAutoFlush; }
			set { config.LogAutoFlush = value; }
		}

		public static string LogTextFile {
			// Built from DataDir each time, so it follows a changed DataDir.
			get { return string.Format(@"{0}\{1}.log", DataDir, Public.AssemblyInfo.AssemblyName); }
		}

		/// <summary>
		/// Same form as LogTextFile with "COM" added; a DataDir of "C:\d" and assembly name "X"
		/// give "C:\d\XCOM.log".
		/// </summary>
		public static string LogTextFileCOM {
			get { return string.Format(@"{0}\{1}COM.log", DataDir, Public.AssemblyInfo.AssemblyName); }
		}

		/// <summary>
		/// Setting this moves both log file paths, since they read DataDir on every call.
		/// </summary>
		public static string DataDir {
			get { return config.DataDir; }
			set { config.DataDir = value; }
		}

		public static string UserDataSubPath {
			get { return config.UserDataSubPath; }
			set { config.UserDataSubPath = value; }
		}

		public static bool LogConsole {
			get { return config.LogConsole; }
			set { config.LogConsole = value; }
		}

		public static bool BypassInvalidCertificates {
			get { return config.BypassInvalidCertificates; }
			set { config.BypassInvalidCertificates = value; }
		}

		public static Microsoft.Office.Core.MsoBarPosition CommandBarPosition {
			get { return config.CommandBarPosition; }
			set { config.CommandBarPosition = value; }
		}

		public static int CommandBarRowIndex {
			get { return config.CommandBarRowIndex; }
			set { config.CommandBarRowIndex = value; }
		}

		public static int CommandBarTop {
			get { return config.CommandBarTop; }
			set { config.CommandBarTop = value; }
		}

		public static int CommandBarLeft {
			get { return config.CommandBarLeft; }
			set { config.CommandBarLeft = value; }
		}

		public static bool CommandBarVisible {
			get { return config.CommandBarVisible; }
			set { config.CommandBarVisible = value; }
		}


		public static string ProductName {
			get { return config.ProductName; }
			set { config.ProductName = value; }
		}

		public static string ProductNameShort {
			get { return config.ProductNameShort; }
			set { config.ProductNameShort = value; }
		}

		public static string FeedbackEMail {
			get { return config.FeedbackEMail; }
			set { config.FeedbackEMail = value; }
		}

		public static bool FeedbackPageEnabled {
			get { return config.FeedbackPageEnabled; }
			set { config.FeedbackPageEnabled = value; }
		}

		public static bool DebugPageEnabled {
			get { return config.DebugPageEnabled; }
			set { config.DebugPageEnabled = value; }
		}


		public static bool MailfilterEnabled {
			get { return config.MailfilterEnabled; }
			set { config.MailfilterEnabled = value; }
		}

		public static bool PasswordEnabled {
			get { return config.PasswordEnabled; }
			set { config.PasswordEnabled = value; }
		}

		public static bool VacationEnabled {
			get { return config.VacationEnabled; }
			set { config.VacationEnabled = value; }
		}

		public static bool PersonalEnabled {
			get { return config.PersonalEnabled; }
			set { config.PersonalEnabled = value; }
		}

		public static bool PSTInfoEnabled {
			get { return config.PSTInfoEnabled; }
			set { config.PSTInfoEnabled = value; }
		}

		public static bool PollingEnabled {
			get { return config.PollingEnabled; }
			set { config.PollingEnabled = value; }
		}

		public static int PollingInterval {
			get { return config.PollingInterval; }
			set { config.PollingInterval = value; }
		}

		public static bool VersionCheck {
			get { return config.VersionCheck; }
			set { config.VersionCheck = value; }
		}

		public static int DelayTime {
			get { return config.DelayTime; }
			set { config.DelayTime = value; }
		}

		public static bool DisableIntegrityChecks {
			get { return config.DisableIntegrityChecks; }
			set { config.DisableIntegrityChecks = value; }
		}

		public static bool ShowStatusInStatusBar {
			get { return config.ShowStatusInStatusBar; }
			set { config.ShowStatusInStatusBar = value; }
		}

		public static bool ShowStatusInTray {
			get { return config.ShowStatusInTray; }
			set { config.ShowStatusInTray = value; }
		}

		public static string ProgID {
			get { return config.ProgID; }
			set { config.ProgID = value; }
		}

		public static int OLRegistry {
			get { return config.OLRegistry; }
			set { config.OLRegistry = value; }
		}

		/// <summary>
		/// Only Load(oxSync) sets this, and it decides which store overload Load uses.
		/// </summary>
		public static string ProfileName {
			get; private set;
		}

		public static string Username {
			get; private set;
		}

		/// <summary>
		/// Unlike the other session values, this can be set from outside as well as by Load.
		/// </summary>
		public static string Password {
			get; set;
		}

		public static string UserID {
			get;
			private set;
		}

		/// <summary>
		/// Load never assigns this; it is null until other code sets it.
		/// </summary>
		public static string SessionId {
			get;
			set;
		}

		public static string ServerURL {
			get; private set;
		}

		public static string AddinPath {
			// we cache this information, because it doesn't change during runtime
			get {
				// No lock is taken; simultaneous first reads each compute the same path, and the
				// last write wins.
				if (addinPath == null) {
					// The folder is taken from the local path, not from the URI text: Mono folds the
					// URI's "file:///" when it is handled as a path.
					System.Uri uri = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase);
					// LocalPath turns the file URI into a file-system path, and GetDirectoryName
					// drops the assembly's file name, leaving its folder.
					addinPath = System.IO.Path.GetDirectoryName(uri.LocalPath);
				}
				return addinPath;
			}
		}

		/// <summary>
		/// Rebuilt on each call, but it rests on the cached AddinPath, so it does not change during
		/// a run.
		/// </summary>
		public static string ThemePath {
			get { return string.Format("{0}\\Theme", Settings.AddinPath); }
		}
	}


}
