/*
 * Command-line tool that creates a mail profile through the ProfMan profile library, adds a
 * message service to it and configures that service. Main sets up file logging, then parses "-name
 * value" pairs into the shared Config.Default object by reflection. It then either logs a listing
 * of existing profiles or runs CreateProfile. On a 0 result it writes follow-up registry values
 * for the profile name. CreateProfile sends each failure through ExitWithException, which logs,
 * may show a message box, and hands back the exit code to return.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;

using ProfMan;

using Microsoft.Win32;
using System.Security.AccessControl;
using ZenneNor.Public;

namespace ZenneNor.OXProfileHelper
{
	public class Program
	{
		/// <summary>
		/// Property tags used as keys in the property bag given to the service's Configure call;
		/// the server-wins flag is always added, the other three only when their config value is
		/// non-null.
		/// </summary>
		const int PR_ASERV_USER = 0x6601001F;
		const int PR_ASERV_SERVER = 0x6600001E;
		const int PR_ASERV_SERVERWINS = 0x6605000B;
		const int PR_ASERV_PASSWORD = 0x67F0001F;

		/// <summary>
		/// HRESULT matched against COMException.ErrorCode when Configure fails; unchecked is needed
		/// because the literal is above int.MaxValue, so it is stored as a negative int.
		/// </summary>
		const int CVT_E_PROFILE_CONFIG_FAIL = unchecked((int) 0x800F0006);

		/// <summary>
		/// Supplies the candidate owner window for the message boxes shown by ExitWithException and
		/// DisplayUsage.
		/// </summary>
		[DllImport("user32.dll")]
		extern static IntPtr GetForegroundWindow();

		/// <summary>
		/// Wraps a raw window handle as an IWin32Window so it can be passed to MessageBox.Show as
		/// owner.
		/// </summary>
		public class WindowWrapper : IWin32Window
		{
			public WindowWrapper(IntPtr handle)
			{
				Handle = handle;
			}

			public IntPtr Handle { get; protected set; }
		}

		// отработка выхода с ошибкой
		static int ExitWithException(Exception e, string msg, int result)
		{
			// Logging comes first so the failure is recorded even if the UI check or the message
			// box throws; the caller's result code is returned unchanged on every path, which lets
			// callers write return ExitWithException(...).
			Tools.LogException(e, msg);

			// UI is off by default, so if reading ShowUI throws, no message box is shown.
			bool bAllowUI = false;
			try
			{
				ServiceConfigureUIEnum ui = (ServiceConfigureUIEnum) Config.Default.ShowUI;
				// Any ShowUI value other than never-show permits the box.
				bAllowUI = (ServiceConfigureUIEnum.fNeverShowUI != ui);
			}
			catch (Exception eUI)
			{
				Tools.LogException(eUI, "error checking if ui allowed");
			}

			if (bAllowUI)
			{
				try
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.AppendLine(Properties.Resources.ERROR_PROFILE_CREATION);
					sb.AppendLine();
					// The "msg: " prefix appears only for a non-empty msg, giving e.g. header,
					// blank line, "msg: exception text".
					if (!string.IsNullOrEmpty(msg))
						sb.Append(msg).Append(": ");
					sb.AppendLine(e.Message);
					sb.AppendLine();
					// The details line, formatted with the log file path, is added only when that
					// file exists on disk.
					if (null != Logger.LogTextFile && !string.IsNullOrEmpty(Logger.LogTextFile) && File.Exists(Logger.LogTextFile))
						sb.AppendFormat(Properties.Resources.EXCEPTION_DETAILS, Logger.LogTextFile).AppendLine().AppendLine();

					// Control.FromHandle returns a control only for windows of this process's
					// Windows Forms, so a foreign foreground window falls back to no owner.
					Program.WindowWrapper wnd = new Program.WindowWrapper(GetForegroundWindow());
					// Mono's MessageBox takes only its own windows as owner and throws for any other.
					MessageBox.Show(null != Control.FromHandle(wnd.Handle) ? wnd : null, sb.ToString(), AssemblyInfo.AssemblyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (Exception eMsgBox)
				{
					// A failing message box is only logged; the result code is still returned.
					Tools.LogException(eMsgBox, "error displaying error message");
				}
			}

			return result;
		}

		// die main methode
		[STAThread]
		public static int Main(string[] args)
		{
			// Must run before any window is created, including the usage box that ProcessArgs may
			// show.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Done before the first Logger call and before argument parsing, so parse errors reach
			// the log file.
			InitLogger();

			Logger.Info("{0} starting.", AssemblyInfo.AssemblyName);
			Logger.Info("Current directory is {0}", System.Environment.CurrentDirectory);
			Logger.Info("Executing assembly: {0}", System.Reflection.Assembly.GetExecutingAssembly().FullName);
			Logger.Info("Assembly location: {0}", System.Reflection.Assembly.GetExecutingAssembly().Location);

			// GetCommandLineArgs puts the executable path at index 0, which ProcessArgs skips.
			if (ProcessArgs(System.Environment.GetCommandLineArgs()))
			{
				string sCommandLine = System.Environment.CommandLine;
				// Every occurrence of the password text is replaced, so "-password s3cret" is
				// logged as "-password ***".
				if (!string.IsNullOrEmpty(sCommandLine) && !string.IsNullOrEmpty(Config.Default.Password))
					sCommandLine = sCommandLine.Replace(Config.Default.Password, "***");
				Logger.Info("Commandline was {0}", sCommandLine);

				// Listing mode only logs the dump and returns 0 without touching any profile.
				if (Config.Default.ListProfiles)
				{
					Logger.Info(GetProfileInfo());
					Logger.Info("Exiting.");
					return 0;
				}

				// CreateProfile also returns 0 when an existing profile is kept, so the registry
				// steps below run in that case too.
				int cp = CreateProfile(Config.Default);

				if (0 == cp)
				{
					// Both follow-up steps catch and log their own errors, so they never change
					// the exit code.
					DisableOXtender(Config.Default.ProfileName);

					if (!string.IsNullOrEmpty(Config.Default.PickLogonProfile))
						SetPickLogonProfile(Config.Default.PickLogonProfile);
				}

				return cp;
			}

			// Reached whenever ProcessArgs returns false, which happens after the usage box has
			// been shown.
			return (int)ErrorValue.INVALID_COMMANDLINE_ARGS;
		}

		private static void InitLogger()
		{
			// Log folder is chosen in three steps: the HKCU DataDir value; else
			// LocalApplicationData combined with the HKLM UserDataSubPath value; else a fixed
			// folder under LocalApplicationData. Both keys are opened read-only.
			RegistryKey oxtenderKey2 = null;
			try
			{
				string dataDir = null;
				oxtenderKey2 = Registry.CurrentUser.OpenSubKey(@"Software\ZenneNor\OXtender2", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
				if (null != oxtenderKey2)
					dataDir = oxtenderKey2.GetValue("DataDir") as string;
				if (string.IsNullOrEmpty(dataDir))
				{
					string sSubPath = null;
					RegistryKey hklm = null;
					try
					{
						hklm = Registry.LocalMachine.OpenSubKey(@"Software\ZenneNor\OXtender2", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
						if(null != hklm)
						{
							sSubPath = hklm.GetValue("UserDataSubPath") as string;
							if (null != sSubPath)
								dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), sSubPath);
						}
					}
					finally
					{
						if (null != hklm)
							hklm.Close();
					}
					if(string.IsNullOrEmpty(dataDir))
						dataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\ZenneNor\OXtender 2 for Microsoft Outlook";
				}
				// Environment variables in the folder are expanded, so a stored "%LOCALAPPDATA%\x"
				// works; the file is "<folder>\<AssemblyName>.log".
				Logger.Init(
					TraceLevel.Verbose,
					true,
					string.Format(@"{0}\{1}.log", Environment.ExpandEnvironmentVariables(dataDir), AssemblyInfo.AssemblyName),
					true);
			}
			catch (Exception e_log)
			{
				// A logging setup failure goes only to the console; Main carries on.
				Console.WriteLine("Error initializing log subsystem: {0}", e_log);
			}
			finally
			{
				if (null != oxtenderKey2)
					oxtenderKey2.Close();
			}
		}

		private static string GetProfileInfo()
		{
			// Builds an indented text tree of profiles, their services and their providers. Any
			// failure after the single retry of opening the collection lands in the outer catch,
			// which returns whatever text was built so far.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			try
			{
				Logger.Info("About to list mail profiles...");

				ProfMan.Profiles profiles = null;
				try
				{
					profiles = ProfMan.ProfManLoader.new_Profiles();
					// Count is read here so that a failing first access throws inside this try,
					// where it gets exactly one retry.
					int pc = profiles.Count;
				}
				catch (Exception eA)
				{
					Tools.LogException(eA, "error accessing mail profiles collection");

					Logger.Info("Trying again.");

					profiles = ProfMan.ProfManLoader.new_Profiles();
					int pc = profiles.Count;
				}

				// Indices run from 1 to Count inclusive, matching the 1-based indexers used
				// throughout this listing.
				for (int pi = 1; pi <= profiles.Count; pi++)
				{
					sb.AppendFormat("- Profile {0}/{1}:", pi, profiles.Count).AppendLine();
					// A failure in one profile is logged and the loop moves on; that profile's
					// text stays partial and the blank separator line is still added.
					try
					{
						ProfMan.Profile profile = profiles[pi];
						sb.Append("  - Name: ").Append(profile.Name).AppendLine();
						sb.Append("  - Default: ").Append(profile.Default).AppendLine();

						ProfMan.Services services = profile.Services;
						// A null services or providers collection yields a "No ... found" line
						// instead of an exception.
						if (null != services)
						{
							for (int si = 1; si <= services.Count; si++)
							{
								sb.AppendFormat("  - Service {0}/{1}:", si, services.Count).AppendLine();
								ProfMan.Service service = services[si];
								sb.Append("    - DisplayName: ").Append(service.DisplayName).AppendLine();
								sb.Append("    - DLLName: ").Append(service.DLLName).AppendLine();
								sb.Append("    - ServiceName: ").Append(service.ServiceName).AppendLine();
								sb.Append("    - ServiceEntryName: ").Append(service.ServiceEntryName).AppendLine();
								sb.Append("    - ServiceSupportFiles: ").Append(service.ServiceSupportFiles).AppendLine();

								ProfMan.Providers providers = service.Providers;
								if (null != providers)
								{
									for (int pri = 1; pri <= providers.Count; pri++)
									{
										sb.AppendFormat("    - Provider {0}/{1}:", pri, providers.Count).AppendLine();
										ProfMan.Provider provider = providers[pri];
										sb.Append("      - DisplayName: ").Append(provider.DisplayName).AppendLine();
										sb.Append("      - ProviderDisplay: ").Append(provider.ProviderDisplay).AppendLine();
										sb.Append("      - ProviderDLLName: ").Append(provider.ProviderDLLName).AppendLine();
										sb.Append("      - ResourceFlags: ").Append(provider.ResourceFlags).AppendLine();
										sb.Append("      - ResourceType: ").Append(provider.ResourceType).AppendLine();
										sb.Append("      - ServiceName: ").Append(provider.ServiceName).AppendLine();
										sb.Append("      - UID: ").Append(provider.UID).AppendLine();
									}
								}
								else
								{
									sb.AppendLine("    - No providers found");
								}
							}
						}
						else
						{
							sb.AppendLine("  - No services found");
						}
					}
					catch (Exception eP)
					{
						Tools.LogException(eP, "error listing profile info");
					}
					sb.AppendLine();
				}
			}
			catch (Exception e)
			{
				Tools.LogException(e, "error listing profiles");
			}
			return sb.ToString();
		}

		// Erstellung eines neuen Profils
		private static int CreateProfile(Config config)
		{
			// Steps run in order: open the collection with one retry, look for a same-named
			// profile, add the profile, add the service, build the property bag, configure
			// according to ShowUI. Each step that fails returns through ExitWithException with its
			// own code. Anything else, such as the retry of new_Profiles failing, reaches the
			// outer catch and returns ERROR_GETTING_HELPER_CLASS.
			try
			{
				Logger.Info("About to create mail profile...");

				ProfMan.Profiles profiles = null;
				try
				{
					profiles = ProfMan.ProfManLoader.new_Profiles();
					int pc = profiles.Count;
				}
				catch (Exception eA)
				{
					Tools.LogException(eA, "error accessing mail profiles collection");

					Logger.Info("Trying again.");

					profiles = ProfMan.ProfManLoader.new_Profiles();
					int pc = profiles.Count;
				}

				// nach Profil mit angegebenem Namen suchen
				ProfMan.Profile profile = null;
				try
				{
					Logger.Verbose("Searching for an existing profile with name '{0}'...", config.ProfileName);
					// Any exception from the name lookup is swallowed, so a failed lookup is
					// treated as "no such profile".
					profile = profiles[config.ProfileName];
				}
				catch
				{
				}
				if (null != profile)
				{
					Logger.Info("Found existing profile '{0}'.", config.ProfileName);

					// An existing profile is either deleted and recreated below, or left alone
					// with a return of 0 that skips the service setup.
					if (config.OverWriteProfile)
					{
						Logger.Warning("Using experimantal function 'OverWriteProfile'.");

						Logger.Verbose("About to delete existing profile '{0}'...", config.ProfileName);
						try
						{
							// A failed delete returns the ERROR_ADDING_PROFILE code with the
							// deleting message.
							profiles.Delete(config.ProfileName);
							Logger.Info("Successfully deleted profile '{0}'.", config.ProfileName);
						}
						catch (Exception e)
						{
							// Problemabfrage: Abbruch
							return ExitWithException(e, Properties.Resources.ERROR_DELETING_PROFILE, (int)ErrorValue.ERROR_ADDING_PROFILE);
						}
					}
					else
					{
						Logger.Info("Profile creation aborted due to existing profile '{0}'.", config.ProfileName);
						return 0;
					}
				}
				else
				{
					Logger.Info("No existing profile with name '{0}' found.", config.ProfileName);
				}

				Logger.Verbose("Adding profile '{0}' to profiles collection...", config.ProfileName);
				try
				{
					// Names over 63 characters keep their first 63. The cut is written back into
					// config, so later log lines and DisableOXtender in Main use the shortened
					// name.
					if(config.ProfileName.Length > 63)
						config.ProfileName = config.ProfileName.Substring(0, 63);
					profile = profiles.Add(config.ProfileName, false, false, config.ParentHandle);
					// A null result becomes an exception so it takes the same error path as a
					// thrown failure.
					if (null == profile)
						throw new ApplicationException(Properties.Resources.ERROR_PROFILE_NOT_ADDED);

					// Default is set only after the add succeeds; a failure here is also reported
					// as an add error.
					if (config.DefaultProfile)
					{
						Logger.Info("Marking profile '{0}' as default profile.", config.ProfileName);
						profile.Default = true;
					}
				}
				catch (Exception e)
				{
					// Problemabfrage: Abbruch
					return ExitWithException(e, Properties.Resources.ERROR_ADDING_PROFILE, (int)ErrorValue.ERROR_ADDING_PROFILE);
				}
				Logger.Info("Profile '{0}' added successfully.", config.ProfileName);

				Logger.Verbose("About to add \"SYTENOR_SVC\" service to new profile...");
				ProfMan.Service service = null;
				try
				{
					service = profile.Services.Add(@"SYTENOR_SVC", @"SYTENOR_SVC", false, config.ParentHandle);

					// A null service becomes an exception, reported as ERROR_ADDING_SERVICE.
					if (null == service)
						throw new ApplicationException(Properties.Resources.ERROR_SERVICE_NOT_ADDED);
				}
				catch (Exception e)
				{
					// Problemabfrage: Abbruch
					return ExitWithException(e, Properties.Resources.ERROR_ADDING_SERVICE, (int)ErrorValue.ERROR_ADDING_SERVICE);
				}
				Logger.Info("Service \"SYTENOR_SVC\" added successfully.");

				// The three branches below differ in what they require before Configure and in
				// whether they retry.
				ProfMan.ServiceConfigureUIEnum sui = (ProfMan.ServiceConfigureUIEnum) config.ShowUI;
				Logger.Verbose("About to configure message service, using '{0}'...", sui);

				// Property Bag mit allen (Pflicht-)Parametern vorbereiten
				ProfMan.PropertyBag propBag = null;
				try
				{
					// The URL passes through AutoCorrectServerURL first. Null config values are
					// left out of the bag, while empty strings are added as they are.
					propBag = ProfMan.ProfManLoader.new_PropertyBag();
					if(null != config.ServerURL)
						propBag.Add(PR_ASERV_SERVER, AutoCorrectServerURL(config.ServerURL));
					propBag.Add(PR_ASERV_SERVERWINS, config.ServerWins);
					if (null != config.UserName)
						propBag.Add(PR_ASERV_USER, config.UserName);
					if (null != config.Password)
						propBag.Add(PR_ASERV_PASSWORD, config.Password);
				}
				catch (Exception e)
				{
					// Problemabfrage: Abbruch
					return ExitWithException(e, Properties.Resources.ERROR_PREPARING_PROPERTY_BAG, (int)ErrorValue.ERROR_CONFIGURING_SERVICE);
				}

				// Always-show mode calls Configure with the bag as it stands, with no check of
				// which values are present.
				if (ServiceConfigureUIEnum.fAlwaysShowUI == sui)
				{
					try
					{
						// Konfiguration des Services anstoßen
						service.Configure(sui, config.ParentHandle, propBag);
						Logger.Info("Service \"SYTENOR_SVC\" configured successfully.");
					}
					catch (Exception e)
					{
						// Problemabfrage: Abbruch
						if (null != e && e is COMException && CVT_E_PROFILE_CONFIG_FAIL == ((COMException)e).ErrorCode)
							return ExitWithException(e, string.Format(Properties.Resources.ERROR_CONFIGURATION, Environment.NewLine), (int)ErrorValue.ERROR_CONFIGURING_SERVICE);
						// The special HRESULT gets ERROR_CONFIGURATION, formatted with a newline;
						// any other failure gets the generic message. Both return
						// ERROR_CONFIGURING_SERVICE.
						return ExitWithException(e, Properties.Resources.ERROR_CONFIGURING_SERVICE, (int)ErrorValue.ERROR_CONFIGURING_SERVICE);
					}
				}
				else if (sui == ServiceConfigureUIEnum.fNeverShowUI)
				{
					try
					{
						// Never-show mode needs a non-empty URL, user name and password. Otherwise
						// it fails before Configure, through the catch below.
						if (string.IsNullOrEmpty(config.ServerURL) || string.IsNullOrEmpty(config.UserName) || string.IsNullOrEmpty(config.Password))
						{
							// hier haben wir ein Problem => Abbruch
							throw new ApplicationException(Properties.Resources.ERROR_CONFIGURATION_WITHOUT_UI);
						}

						// Konfiguration des Services anstoßen
						service.Configure(sui, config.ParentHandle, propBag);
						Logger.Info("Service \"SYTENOR_SVC\" configured successfully.");
					}
					catch (Exception e)
					{
						// Problemabfrage: Abbruch
						if (null != e && e is COMException && CVT_E_PROFILE_CONFIG_FAIL == ((COMException)e).ErrorCode)
							return ExitWithException(e, string.Format(Properties.Resources.ERROR_CONFIGURATION, Environment.NewLine), (int)ErrorValue.ERROR_CONFIGURING_SERVICE);
						return ExitWithException(e, Properties.Resources.ERROR_CONFIGURING_SERVICE, (int)ErrorValue.ERROR_CONFIGURING_SERVICE);
					}
				}
				else
				{
					try
					{
						// Any other ShowUI value switches to always-show when a value is missing.
						// If Configure still fails, it is retried once with always-show, and only
						// that second failure exits.
						if (string.IsNullOrEmpty(config.ServerURL) || string.IsNullOrEmpty(config.UserName) || string.IsNullOrEmpty(config.Password))
						{
							// hier haben wir ein Problem => UI erzwingen
							sui = ServiceConfigureUIEnum.fAlwaysShowUI;
							Logger.Warning("Need at least server url, username and password, using '{0}' instead.", sui);
						}

						// Konfiguration des Services anstoßen
						service.Configure(sui, config.ParentHandle, propBag);
						Logger.Info("Service \"SYTENOR_SVC\" configured successfully.");
					}
					catch (Exception e)
					{
						// Problemabfrage: Abbruch
						Tools.LogException(e, "Error configuring \"SYTENOR_SVC\" service");
						// The retry happens even if the first attempt already used always-show.
						Logger.Info("Trying again using '{0}'", ServiceConfigureUIEnum.fAlwaysShowUI);

						// erneuter Versuch, diesmal mit UI
						sui = ServiceConfigureUIEnum.fAlwaysShowUI;
						// Konfiguration des Services anstoßen
						try
						{
							service.Configure(sui, config.ParentHandle, propBag);
							Logger.Info("Service \"SYTENOR_SVC\" configured successfully.");
						}
						catch(Exception e2)
						{
							// Problemabfrage: Abbruch
							if (null != e2 && e2 is COMException && CVT_E_PROFILE_CONFIG_FAIL == ((COMException)e2).ErrorCode)
								return ExitWithException(e2, string.Format(Properties.Resources.ERROR_CONFIGURATION, Environment.NewLine), (int)ErrorValue.ERROR_CONFIGURING_SERVICE);
							return ExitWithException(e2, Properties.Resources.ERROR_CONFIGURING_SERVICE, (int)ErrorValue.ERROR_CONFIGURING_SERVICE);
						}
					}
				}

				Logger.Info("Finished, profile '{0}' created successfully.", config.ProfileName);

				// Main runs its follow-up registry steps only when this value equals 0.
				return (int)ErrorValue.NO_ERROR;
			}
			catch (Exception e)
			{
				// Problemabfrage: Abbruch
				return ExitWithException(e, Properties.Resources.ERROR_CREATING_PROFILE, (int)ErrorValue.ERROR_GETTING_HELPER_CLASS);
			}
		}

		private static void SetPickLogonProfile(string value)
		{
			// Only exactly "1" or "0" is written; for example "true" or "" is logged as a warning
			// and skipped.
			if(string.IsNullOrEmpty(value) || !("1" == value || "0" == value))
			{
				Logger.Warning("Not setting invalid value '{0}' for 'PickLogonProfile'.", value);
				return;
			}

			try
			{
				// CreateSubKey opens the key under HKCU, creating it if missing, with write
				// access.
				RegistryKey rkoe = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Exchange\Client\Options", RegistryKeyPermissionCheck.ReadWriteSubTree);
				if (null == rkoe)
					throw new ApplicationException(Properties.Resources.ERROR_OPEN_REGISTRY);

				if (null != rkoe)
				{
					// A value stored as a non-string type reads as null here, so it differs from
					// value and is overwritten as a string.
					string PickLogonProfile = rkoe.GetValue("PickLogonProfile") as string;
					// The write is skipped when the stored string already equals the requested
					// one.
					if (PickLogonProfile != value)
					{
						rkoe.SetValue("PickLogonProfile", value);
						Logger.Verbose("Set 'HKCU\\Software\\Microsoft\\Exchange\\Client\\Options\\PickLogonProfile' to '{0}'.", value);
					}
					rkoe.Close();
				}
			}
			catch (Exception e)
			{
				// Registry errors are only logged, so Main still returns the profile result.
				Tools.LogException(e, "Error disabling OXtender 1");
			}
		}

		// Deaktivierung der alten OXtender-Einbindung im angegebenen Namen
		private static void DisableOXtender(string profileName)
		{
			// An empty name does nothing.
			if (string.IsNullOrEmpty(profileName))
				return;

			try
			{
				// Acts only if the parent key already exists; the per-profile subkey under it is
				// created if missing.
				RegistryKey rkox = Registry.CurrentUser.OpenSubKey(@"Software\zennenor\oxlook", true);
				if (null != rkox)
				{
					Logger.Info("About to disable OXtender for profile '{0}'...", profileName);
					RegistryKey rkpsx = rkox.CreateSubKey(profileName);
					if (null != rkpsx)
					{
						// activate becomes the integer 0, and the user name and password values
						// are overwritten with fixed placeholder text.
						rkpsx.SetValue("activate", 0);
						rkpsx.SetValue("username", "deactivated");
						rkpsx.SetValue("password", "deactivated");
						Logger.Info("OXtender deactivated for profile '{0}'", profileName);

						rkpsx.Close();
					}
					rkox.Close();
				}
			}
			catch (Exception e)
			{
				Tools.LogException(e, "Error disbaling OXtender");
			}
		}

		private static string AutoCorrectServerURL(string serverURL)
		{
			string result = serverURL;
			if (!string.IsNullOrEmpty(serverURL))
			{
				try
				{
					result = serverURL.TrimEnd(new char[] { '/' });
					Uri uri = new Uri(result);
					if (string.IsNullOrEmpty(uri.AbsolutePath) || "/" == uri.AbsolutePath)
						result = string.Format("{0}/usm-json", result);
				}
				catch (Exception e)
				{
					// If Uri parsing fails the trimmed string is kept, so "host/" becomes "host".
					Tools.LogException(e, "error auto correcting server url");
				}
			}
			// A change is logged only when the result differs from the input, including a change
			// made by trimming alone.
			if (result != serverURL)
				Logger.Info("Auto corrected server URL to '{0}'.", result);
			return result;
		}

		// Anzeige einer MessageBox mit diversen Optionen
		private static bool DisplayUsage()
		{
			// Bracketed values come from Config.GetDefaults, not from Config.Default, so they do
			// not show values set by earlier arguments. SetConfigValue accepts any public Config
			// property, not just those listed here.
			Config defaultConfig = Config.GetDefaults();
			System.Text.StringBuilder s = new System.Text.StringBuilder();
			s.AppendFormat("{0} Version {1}", AssemblyInfo.AssemblyName, AssemblyInfo.AssemblyVersion);
			s.AppendLine().AppendFormat("{0} {1}", AssemblyInfo.AssemblyCopyright, AssemblyInfo.AssemblyCompany);
			s.AppendLine();
			s.AppendLine().AppendFormat("Usage: {0} [<options>]", AssemblyInfo.AssemblyName);
			s.AppendLine();
			s.AppendLine().AppendFormat("Known Options (values in square brackets indicate default values):");
			s.AppendLine();
			s.AppendLine().AppendFormat(@"-profilename <Name of the profile to be created> [{0}]", defaultConfig.ProfileName);
			s.AppendLine().AppendFormat(@"-defaultprofile <true/false> [{0}]", defaultConfig.DefaultProfile);
			s.AppendLine().AppendFormat(@"-overwriteprofile <true/false> [{0}] (experimental)", defaultConfig.OverWriteProfile);
			s.AppendLine().AppendFormat(@"-serverurl <URL of the OX server> [{0}]", defaultConfig.ServerURL);
			s.AppendLine().AppendFormat(@"-username <Username on the OX server> [{0}]", defaultConfig.UserName);
			s.AppendLine().AppendFormat(@"-password <Password on the OX server> [{0}]", defaultConfig.Password);
			s.AppendLine().AppendFormat(@"-serverwins <true/false> [{0}]", defaultConfig.ServerWins);
			s.AppendLine().AppendFormat(@"-showui <0 = never, 1 = allowed, 2 = always> [{0}]", defaultConfig.ShowUI);
			s.AppendLine().AppendFormat(@"-parenthandle <Handle of the parent window> [{0}]", defaultConfig.ParentHandle);
			s.AppendLine().AppendFormat(@"-picklogonprofile <Sets PickLogonProfile in the registry> [{0}]", defaultConfig.PickLogonProfile);
			string usage = s.ToString();
			
			Program.WindowWrapper wnd = new Program.WindowWrapper(GetForegroundWindow());
			// Mono's MessageBox takes only its own windows as owner and throws for any other.
			MessageBox.Show(null != Control.FromHandle(wnd.Handle) ? wnd : null, usage, AssemblyInfo.AssemblyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			
			// Always false, so callers can return DisplayUsage() directly as a failed parse.
			return false;
		}

		private static bool ProcessArgs(string[] args)
		{
			// Index 0 is the executable path and the rest are name/value pairs. Fewer than two
			// elements means no option was given, and the usage box is shown.
			Logger.Info("Processing commandline arguments.");
			
			// Überprüfung der Parameteranzahl: geht nicht unter 2
			if (null == args || 2 > args.Length)
			{
				Logger.Error("No commandline args set.");
				return DisplayUsage();
			}

			// Steps by two: "app.exe -profilename Work /showui 2" yields the pairs (profilename,
			// Work) and (showui, 2).
			for (int i = 1; i < args.Length; i += 2)
			{
				string name = args[i];
				if (string.IsNullOrEmpty(name))
				{
					Logger.Error("Illegal argument.");
					return DisplayUsage();
				}
				// An odd count leaves a final name with no value.
				if ((i + 1) == args.Length)
				{
					Logger.Error("Missing value for '{0}'", name);
					return DisplayUsage();
				}

				// All leading '-' and '/' are removed, so "--showui" and "/showui" both become
				// "showui".
				name = name.TrimStart(new char[] { '-', '/' });
				string value = args[i + 1];
				string printValue = "password" != name.ToLower() ? value : "***";
				
				Logger.Verbose("About to set '{0}' to '{1}'...", name, printValue);
				// The first failing pair stops parsing, while pairs already applied stay in
				// Config.Default.
				if (!SetConfigValue(name, value))
				{
					Logger.Error("Unable to set config value '{0}' to '{1}'.", name, printValue);
					return DisplayUsage();
				}
				
				Logger.Info("Successfully set '{0}' to '{1}'.", name, printValue);
			}

			Logger.Info("Commandline arguments processed successfully.");
			
			return true;
		}

		// versuchen, die Konfiguration per Reflection zu setzen
		private static bool SetConfigValue(string name, string value)
		{
			// Matches a public instance property of Config by name, ignoring case, so "ShowUI" and
			// "showui" are the same.
			PropertyInfo pi = typeof(Config).GetProperty(
				name,
				BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
			string msg;
			try
			{
				if (null == pi)
					throw new ArgumentException(string.Format("Property '{0}' not found", name));

				// Types are tried in order: bool, string, long, int, enum, DateTime. bool.Parse
				// accepts "true" or "False" but not "1", and Enum.Parse here ignores case and also
				// takes numeric strings.
				if (pi.PropertyType.IsAssignableFrom(typeof(bool)))
				{
					pi.SetValue(Config.Default, bool.Parse(value), null);
					return true;
				}
				if (pi.PropertyType.IsAssignableFrom(typeof(string)))
				{
					pi.SetValue(Config.Default, value, null);
					return true;
				}
				if (pi.PropertyType.IsAssignableFrom(typeof(long)))
				{
					pi.SetValue(Config.Default, long.Parse(value), null);
					return true;
				}
				if (pi.PropertyType.IsAssignableFrom(typeof(int)))
				{
					pi.SetValue(Config.Default, int.Parse(value), null);
					return true;
				}
				if (pi.PropertyType.IsEnum)
				{
					pi.SetValue(Config.Default, Enum.Parse(pi.PropertyType, value, true), null);
					return true;
				}
				if (pi.PropertyType.IsAssignableFrom(typeof(DateTime)))
				{
					pi.SetValue(Config.Default, DateTime.Parse(value), null);
					return true;
				}
				// Any other property type fails through the catch below.
				throw new ArgumentException(string.Format("Unable to set property type '{0}'", pi.PropertyType.ToString()));
			}
			catch(Exception e)
			{
				// The value is masked in the log when the name is password, in any letter case.
				msg = string.Format("Error setting '{0}' to '{1}': {2}", name, "password" != name.ToLower() ? value : "***", e.Message);
				Tools.LogException(e, msg);
			}
			// Every failure returns false: an unknown name, an unsupported type, or an unparsable
			// value such as "yes" for a bool.
			return false;
		}
	}
}
