using System;
using System.IO;
using System.Diagnostics;

namespace ZenneNor.Configuration {
	/// <summary>
	/// Settings container whose properties are persisted by reflection; each property's ConfigScope
	/// decides which registry level it is read from and written to, and properties without a known
	/// scope are skipped or rejected by the store.
	/// </summary>
	[Serializable()]
	public class Config : ICloneable {

		/// <summary>
		/// Registry key where we store our settings
		/// </summary>
		[ConfigScope(ConfigScope.Ignore)]
		public string RegistryKey { get; private set; }

		/// <summary>
		/// Culture to use instead of CurrentUICulture
		/// </summary>
		[ConfigScope(ConfigScope.User)]
		public string CultureOverride { get; set; }

		/// <summary>
		/// path to the user data sub directory
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public string UserDataSubPath { get; set; }

		/// <summary>
		/// Directory for storing data
		/// </summary>
		[ConfigScope(ConfigScope.User)]
		public string DataDir { get; set; }

		/// <summary>
		/// Set the log level
		/// </summary>
		[ConfigScope(ConfigScope.User)]
		public TraceLevel LogLevel { get; set; }

		/// <summary>
		/// Autoflush logfile
		/// </summary>
		[ConfigScope(ConfigScope.User)]
		public bool LogAutoFlush { get; set; }

		/// <summary>
		/// enable console logging
		/// </summary>
		[ConfigScope(ConfigScope.User)]
		public bool LogConsole { get; set; }

		/// <summary>
		/// Accept invalid certificates
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public bool BypassInvalidCertificates { get; set; }

		/// <summary>
		/// Position of the command bar
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public Microsoft.Office.Core.MsoBarPosition CommandBarPosition { get; set; }

		/// <summary>
		/// Row index of the command bar
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public int CommandBarRowIndex { get; set; }

		/// <summary>
		/// Top position of the command bar
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public int CommandBarTop { get; set; }

		/// <summary>
		/// Left position of the command bar
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public int CommandBarLeft { get; set; }

		/// <summary>
		/// Visibility of the command bar
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool CommandBarVisible { get; set; }

		/// <summary>
		/// product name to display
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public string ProductName { get; set; }

		/// <summary>
		/// short version of the product name to display
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public string ProductNameShort { get; set; }

		/// <summary>
		/// version of the product, gets set at runtime
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public string ProductVersion { get; set; }

		/// <summary>
		/// directory in which the addin gets installed, gets set at runtime
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public string InstallDir { get; set; }

		/// <summary>
		/// Email address for feedback
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public string FeedbackEMail { get; set; }

		/// <summary>
		/// enable Feedback page where the user can enter a message and click a button to mail an eml to the specified address
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool FeedbackPageEnabled { get; set; }

		/// <summary>
		/// enable debug page where the user can save private information for debugging
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool DebugPageEnabled { get; set; }


		/// <summary>
		/// enable mailfilter
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool MailfilterEnabled { get; set; }

		/// <summary>
		/// enable password changing
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool PasswordEnabled { get; set; }

		/// <summary>
		/// enable vacation rights
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool VacationEnabled { get; set; }

		/// <summary>
		/// enable personal settings (signatures)
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool PersonalEnabled { get; set; }

		/// <summary>
		/// status page is visible
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool PSTInfoEnabled { get; set; }

		/// <summary>
		/// polling is active
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool PollingEnabled { get; set; }

		/// <summary>
		/// the polling interval
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public int PollingInterval { get; set; }

		/// <summary>
		/// if the servers version is lower than this the addin gets deactivated
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public string MinUSMVersionHard { get; set; }

		/// <summary>
		/// if the servers version is lower than this the addin gets deactivated
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public string MinOXVersionHard { get; set; }

		/// <summary>
		/// if the servers version is lower than this the addin asks for upgrade
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public string MinUSMVersionSoft { get; set; }

		/// <summary>
		/// if the servers version is lower than this the addin asks for upgrade
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public string MinOXVersionSoft { get; set; }

		/// <summary>
		/// check servers version
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public bool VersionCheck { get; set; }

		/// <summary>
		/// the progid for the com addon
		/// </summary>
		[ConfigScope(ConfigScope.Machine)]
		public string ProgID { get; set; }

		/// <summary>
		/// see DOCU for Outlooks COMRegistry
		/// </summary>
		[ConfigScope(ConfigScope.User)]
		public int OLRegistry { get; set; }

		/// <summary>
		/// polling/progress delay time when Outlook shuts down
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public int DelayTime { get; set; }

		/// <summary>
		/// show sync status in system tray
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool ShowStatusInTray { get; set; }

		/// <summary>
		/// show sync status in status bar
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool ShowStatusInStatusBar { get; set; }

		/// <summary>
		/// disable internal integrity checks
		/// </summary>
		[ConfigScope(ConfigScope.Profile)]
		public bool DisableIntegrityChecks { get; set; }

		/// <summary>
		/// Clone is shallow, which is enough because every property is a value type, an enum or a
		/// string.
		/// </summary>
		public object Clone ()
		{
			// all members are value types or immutable strings
			return MemberwiseClone();
		}

		/// <summary>
		/// Builds a fresh instance holding the product defaults; the registry store starts from
		/// this object and overwrites only the values it finds, so anything not set here stays at
		/// the CLR default.
		/// </summary>
		public static Config GetDefaults ()
		{
			Config cfg = new Config();
			// The trailing backslash is kept; this path is opened under both HKLM and HKCU, and
			// profile keys are created beneath it.
			cfg.RegistryKey = @"Software\ZenneNor\OXtender2\";
			cfg.CultureOverride = null;

			// Verbose logging and autoflush are on by default, so every trace line is written out
			// immediately.
			cfg.LogLevel = TraceLevel.Verbose;
			cfg.LogAutoFlush = true;
			cfg.LogConsole = false;
			cfg.BypassInvalidCertificates = false;

			cfg.CommandBarPosition = Microsoft.Office.Core.MsoBarPosition.msoBarTop;
			// A row index of -1 together with zero top and left is the starting state for the
			// bar's placement.
			cfg.CommandBarRowIndex = -1; cfg.CommandBarTop = cfg.CommandBarLeft = 0; cfg.CommandBarVisible = true;

			cfg.DisableIntegrityChecks = false;
			// Value is in milliseconds: 60000 is one minute.
			cfg.DelayTime = 60000;
			cfg.ShowStatusInTray = true;
			cfg.ShowStatusInStatusBar = true;
			cfg.OLRegistry = 0;

			// This sub path feeds DataDir below and the store file path in MAPIProviderSettings,
			// so changing it moves both.
			cfg.UserDataSubPath = @"ZenneNor\OXtender 2 for Microsoft Outlook";
			cfg.ProductName = "OXtender 2 for Microsoft Outlook";
			cfg.ProductNameShort = "OXtender 2";
			cfg.ProgID = "ZenreNor.Connect";
			cfg.FeedbackEMail = "feedback@mail.example";
			cfg.FeedbackPageEnabled = true;
			cfg.DebugPageEnabled = true;
			cfg.MailfilterEnabled = true;
			cfg.PasswordEnabled = true;
			cfg.VacationEnabled = true;
			cfg.PersonalEnabled = true;
			cfg.PSTInfoEnabled = true;
			cfg.PollingEnabled = true;
			// Interval in milliseconds: 1000 * 60 * 60 * 4 = 14,400,000, i.e. four hours; it still
			// fits in an int.
			cfg.PollingInterval = 1000 * 60 * 60 * 4;

			// DataDir is derived from UserDataSubPath at default time only; a later change to
			// UserDataSubPath does not update it.
			cfg.DataDir = Environment.ExpandEnvironmentVariables(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), cfg.UserDataSubPath));

			return cfg;
		}
	}

}
