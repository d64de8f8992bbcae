using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Security.Authentication; 

using Office = Microsoft.Office.Core;
using System.Windows.Forms;
using System.Xml.XPath;

using ZenreNor;
using ZenneNor.Forms;
using ZenneNor.Public;
using ZenneNor.Interop;
using ZenneNor.Public.Ajax.Config;

namespace ZenneNor.AddInUI {
    using Outlook = Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// Convenience base class for OX UI implementation.
    /// This class contains all methods of the interface and
    /// provides several convenience methods to implement 
    /// the interface.
    /// </summary>
    public abstract class AddInUIBase : IAddInUI {
        /// <summary>
        /// Singleton tray icon instance.
        /// </summary>
        TrayIcon trayIcon;

        /// <summary>
        /// Sub-instance in charge of all OX error dialog handling.
        /// </summary>
        ErrorHandler errorHandler;

        /// <summary>
        /// Instance for retrieving the available modules.
        /// </summary>
        ConfigGetRequest availableModulesRequest = null;

        ConfigGetRequest contactCollectFolderDeleteDeniedRequest = null;
        ConfigGetRequest contactCollectFolderRequest = null;
        ConfigGetRequest serverVersionRequest = null;
        ZenneNor.Public.Ajax.Quota.MailQuotaRequest mailQuotaRequest = null;
        Outlook.Inspectors inspectors = null;
        
        /// <summary>
        /// Instance holding this application's main window handle
        /// </summary>
        protected WindowWrapper outlookWindow;

        /// <summary>
        /// Options command instance.
        /// </summary>
        protected OptionsCommand optionsCommand;

        /// <summary>
        /// MailFilter command instance.
        /// </summary>
        protected MailfilterCommand mailfilterCommand;

        /// <summary>
        /// Vacation notice command instance.
        /// </summary>
        protected VacationNoticeCommand vacationNoticeCommand;

        protected PasswordChangeCommand passwordChangeCommand;

        protected PersonalDataCommand personalDataCommand;

        protected PSTInfoCommand pstInfoCommand;

        /// <summary>
        /// Checks whether plugins like mailfilter or vacation notice are enabled
        /// </summary>
        protected bool PluginsEnabled { get; private set; }

        /// <summary>
        /// Initializes a new AddInUIBase instance.
        /// </summary>
        public AddInUIBase() {
        }

        /// <summary>
        /// Initializes for the user interface culture to use and sets the corresponding CultureInfo.<br />
        /// Either configured, from Outlook or the system culture is used.
        /// </summary>
        private void InitCulture(Outlook.Application application) {
           
            // Culture resolution order: a configured override first, then Outlook's UI language,
            // then the Office SKU language. If all three fail, the thread keeps its current UI
            // culture.
            CultureInfo culture = null;
            if (!string.IsNullOrEmpty(Configuration.Settings.CultureOverride)) {
                try {
                    //Check if avaiable
                    if (Directory.Exists(string.Format("{0}\\{1}", Configuration.Settings.AddinPath, Configuration.Settings.CultureOverride)) || "en" == Configuration.Settings.CultureOverride.ToLowerInvariant()) {
                        culture = new CultureInfo(Configuration.Settings.CultureOverride);
                    }

                } catch (Exception ex) {
                    Tools.LogException(ex);
                }
            }
            // A null application skips this step and falls through to the SKU language.
            if (null == culture && null != application) {
                try {
                    //Outlook 2007 allows us to select an user interface language other than the one
                    //used for the Outlook installation itself. Thus both values are retrieved.
                    var cultureAppId = application.LanguageSettings.get_LanguageID(
                        Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI);
                    culture = new CultureInfo(cultureAppId);
                } catch (Exception ex) {
                    Tools.LogException(ex);
                }
            }
            //Try SKULanguage if AppLanguage is neutral
            if (null == culture) {
                try {
                    //We use SKU because we get no other information where we could get this information from.
                    int iSKU = Configuration.OutlookRegistry.GetOfficeSKULanguage();
                    // A SKU language of 0 is treated as "not found", so no culture is built from
                    // it.
                    if (iSKU != 0) {
                        culture = new CultureInfo(iSKU);
                    }
                } catch (Exception ex) {
                    Tools.LogException(ex);
                }
            }
            // Determine Culture of Outlook and take Culture of this DLL as fallback
            if (null != culture) {
                Logger.Info("Using culture '{0}'.", culture.DisplayName);
                // Only the UI culture is changed, so resource lookups follow the chosen language
                // while number and date formatting stay with the thread's current culture.
                Thread.CurrentThread.CurrentUICulture = culture;
            } else {
                Logger.Info("Using default culture '{0}'.", Thread.CurrentThread.CurrentUICulture.DisplayName);
            }
        }

        /// <summary>
        /// Callback for the "serverVersion" config request. Whether it succeeds or fails, it
        /// continues the startup chain with the collected-addresses folder check.
        /// </summary>
        private void serverVersionReceived(IAsyncResult result)
        {
            try
            {
                ConfigGetResponse lResponse = serverVersionRequest.EndGetResponse(result);
                if (lResponse != null && !lResponse.HasErrors && lResponse.Data != null)
                {
                    string lData = (string)lResponse.Data;
                    Logger.Verbose("Server version received successfully: {0}", lData);

                    Version ServerVersion;
                    // The version string may carry a "-Rev" suffix that System.Version cannot
                    // parse, so it is cut off first. For example, "7.4.2-Rev5" is parsed as 7.4.2.
                    if (lData.IndexOf("-Rev") > -1)
                        ServerVersion = new Version(lData.Substring(0,lData.IndexOf("-Rev")));
                    else
                        ServerVersion = new Version(lData);

                    Version MinVersion = new Version("7.4.0");

                    // CompareTo returns -1 only when the server is older, so 7.4.0 itself and
                    // anything newer set the flag.
                    if (ServerVersion.CompareTo(MinVersion) != -1)
                    {
                        Logger.Verbose("7.4 private flag support available");
                        Globals.ServerVersionBiggerOrEqual7Dot4 = true;
                    }
                    else
                    {
                        Logger.Verbose("7.4 private flag support not available");                                            
                        Globals.ServerVersionBiggerOrEqual7Dot4 = false;
                    }
                }
                else
                {
                    Logger.Verbose("Error getting server version. No 7.4 private flag support...");
                    Globals.ServerVersionBiggerOrEqual7Dot4 = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an unparsable version string, leaves the 7.4 private flag
                // support switched off.
                Logger.Verbose("Error getting server version. No 7.4 private flag support: {0}", ex.Message);
                Globals.ServerVersionBiggerOrEqual7Dot4 = false;
            }

            // This call sits outside the try block so that the chain continues even when version
            // detection fails.
            InitContactCollectFolderDeleteDenied();
        }

        /// <summary>
        /// Callback for the "availableModules" request. It enables each command whose server module
        /// is listed. Commands for unlisted modules stay disabled, as created by InitAddInCommands.
        /// </summary>
        private void AvailableModulesReceived(IAsyncResult result) {
            // Check if subscription folder modules are available
            string[] modules = null;
         
            try {
                ConfigGetResponse response = availableModulesRequest.EndGetResponse(result);
                if (null != response && !response.HasErrors && null != response.Data) {
                    Logger.Verbose("Available modules received successfully");
                    modules = (string[])response.Data;
                }
            } catch (System.Net.WebException wex) {
                Tools.LogException(wex,  string.Format(Properties.Resources.ErrorGettingAvailableModules, Configuration.Settings.ServerURL));
                // A TLS or certificate failure is shown to the user with extra tips. Other web
                // errors are only logged.
                AuthenticationException ae = wex.InnerException as AuthenticationException;
                if (ae != null) {
                    MessageBox.Show(string.Format("{0}{1}{1}{2}{1}{1}{3}{1}{1}{4}", string.Format(Properties.Resources.ErrorGettingAvailableModules, Configuration.Settings.ServerURL), Environment.NewLine, wex.Message, ae.Message, Properties.Resources.ErrorCertificateAuthenticationTips), Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }catch (Exception ex) {
                Tools.LogException(ex, string.Format(Properties.Resources.ErrorGettingAvailableModules, Configuration.Settings.ServerURL));
            }

            // When no module list arrives, this returns early, so the mail quota and server
            // version checks that follow in the chain are never started.
            if (null == modules) {
                Logger.Error("Unable to get available modules from server, plugins will be deactivated.");
                return;
            }

            // The ribbon is invalidated only if at least one command actually changed state, which
            // avoids needless refreshes.
            bool refreshUi = false;
            foreach (string module in modules) {
                // The commands are dereferenced here without a null check. They exist only if
                // InitAddInCommands ran with commandsAvailable true. A failure for one module is
                // logged, and the loop continues with the next.
                try {
                    switch (module) {
                        case "com.openexchange.user.personaldata":
                            if (!personalDataCommand.Enabled) {
                                personalDataCommand.Enabled = true;
                                refreshUi = true;
                            }
                            break;
                        case "com.openexchange.user.passwordchange":
                            if (!passwordChangeCommand.Enabled) {
                                passwordChangeCommand.Enabled = true;
                                refreshUi = true;
                            }
                            break;
                        case "com.openexchange.mail.filter":
                            if (!mailfilterCommand.Enabled) {
                                mailfilterCommand.Enabled = true;
                                refreshUi = true;
                            }
                            // The vacation notice shares the mail filter module. It is enabled
                            // only if the server's mail filter config also lists the "vacation"
                            // action command.
                            if (!vacationNoticeCommand.Enabled && SupportsVacationCommand()) {
                                vacationNoticeCommand.Enabled = true;
                                refreshUi = true;
                            }
                            break;
                        default:
                        break;
                    }
                } catch (Exception ex) {
                    Tools.LogException(ex,"error enabling addin command");
                }
            }

            if (refreshUi) {
                try {
                    Invalidate();
                } catch (Exception ex) {
                    Tools.LogException(ex,"error invalidating ui");
                }
            }

            Logger.Info("Available commands enabled.");

            InitMailQuotaCheck();
        }

        /// <summary>
        /// Returns true only when the mail filter config lists an action command of exactly
        /// "vacation". A failed config request, a null config or a null command list all give
        /// false.
        /// </summary>
        private bool SupportsVacationCommand() {
            ZenneNor.Public.Ajax.MailFilter.MailFilterConfig config = null;
            try {
                config = ZenneNor.Public.HttpAPI.GetMailFilterConfig();
            } catch (ZenneNor.Public.OXException ex) {
                Logger.Error("Unable to retrieve mail filter config.");
                ex.LogError();
            }
            if (config != null && config.ActionCommands != null) {
                foreach (string command in config.ActionCommands) {
                    if ("vacation".Equals(command)) {
                        return true;
                    }
                }
            } else {
                Logger.Error("Unable to detect mail filter capabilities, vacation notice will be disabled.");
            }
            return false;
        }

        /// <summary>
        /// Shows a modal dialog on the UI thread.
        /// This method takes care of all synchronization and priority concerns 
        /// for modal dialogs in Outlook 2007.
        /// </summary>
        /// <param name="dialog">Form instance to show.</param>
        /// <param name="owner">Win32 handle of main window.</param>
        /// <returns>Win32 result of the dialog as in <see cref="System.Windows.Forms.Form.ShowDialog(System.Windows.Forms.IWin32Window)"/>.</returns>
        protected DialogResult ShowDialog(OXDialogBase dialog, IWin32Window owner) {
            // The wait cursor is shown while the dialog is built and displayed. The finally block
            // always restores the previous cursor, even after an exception.
            DialogResult result = DialogResult.None;
            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try {
                // The theming scope stays open for the whole ShowDialog call, so the dialog's
                // controls are created with visual styles.
                using (EnableThemingInScope enableThemingScope = new EnableThemingInScope(true)) {
                    if (null != owner) {
                        Logger.Verbose("About to show dialog '{0}', parent handle is '{1}'.", dialog.Text, owner.Handle);
                        result = dialog.ShowDialog(owner);
                    } else {
                        Logger.Verbose("About to show dialog '{0}'.", dialog.Text);
                        result = dialog.ShowDialog();
                    }

                    Logger.Verbose("Dialog '{0}' closed, dialog result is '{1}'", dialog.Text, result);
                }
            } catch (Exception ex) {
                // Exceptions are reported to the user rather than rethrown, and the result then
                // stays DialogResult.None.
                Utils.ShowException(owner, ex);
            } finally {
                Cursor.Current = previousCursor;
            }

            return result;
        }

        /// <summary>
        /// The options command always exists, but it is enabled only when commands are available.
        /// The plugin commands are created only in that case, and they start disabled until
        /// AvailableModulesReceived enables them.
        /// </summary>
        private void InitAddInCommands(bool commandsAvailable) {
            
            optionsCommand = new OptionsCommand();
            optionsCommand.Visible = true;
            optionsCommand.Enabled = commandsAvailable;

            if (commandsAvailable) {

                mailfilterCommand = new MailfilterCommand();
                mailfilterCommand.Visible = true;
                mailfilterCommand.Enabled = false;

                vacationNoticeCommand = new VacationNoticeCommand();
                vacationNoticeCommand.Visible = true;
                vacationNoticeCommand.Enabled = false;

                passwordChangeCommand = new PasswordChangeCommand();
                passwordChangeCommand.Visible = true;
                passwordChangeCommand.Enabled = false;
                
                personalDataCommand = new PersonalDataCommand();
                personalDataCommand.Visible = true;
                personalDataCommand.Enabled = false;

                // With the version check on, the module request is deferred until
                // check_VersionCheckReady. Requesting it here as well would run the module check
                // twice.
                if (!Configuration.Settings.VersionCheck) {
                    Logger.Verbose("Begin requesting available modules from server...");
                    availableModulesRequest = new ConfigGetRequest("availableModules");
                    availableModulesRequest.BeginGetResponse(new AsyncCallback(this.AvailableModulesReceived), null);
                }
            }
        }

        /// <summary>
        /// Callback for the contactCollectFolderDeleteDenied setting. The folder ID is requested
        /// only when deletion is denied, because the ID is needed only then.
        /// </summary>
        private void ContactCollectFolderDeleteDeniedReceived(IAsyncResult result)
        {
            try
            {
                ConfigGetResponse lResponse = contactCollectFolderDeleteDeniedRequest.EndGetResponse(result);
                if (lResponse != null && !lResponse.HasErrors && lResponse.Data != null)
                {
                    Logger.Verbose("ContactCollectFolderDeleteDenied received successfully");

                    ZenreNor.Globals.ContactCollectFolderDeleteDenied = Convert.ToBoolean(lResponse.Data);
                    if (ZenreNor.Globals.ContactCollectFolderDeleteDenied)
                    {
                        Logger.Verbose("Begin requesting of collected adresses folder id...");
                        contactCollectFolderRequest = new ConfigGetRequest("modules/mail/contactCollectFolder");
                        contactCollectFolderRequest.BeginGetResponse(new AsyncCallback(this.ContactCollectFolderReceived), null);
                    }
                }
                else
                {
                    // This dereferences lResponse, so a null response throws here. The exception
                    // is then caught and logged below.
                    if (lResponse.HasErrors)
                        Logger.Error("Response of ContactCollectFolderDeleteDenied request has following error: {0}", lResponse.Error);
                }                      
            }
            catch (Exception ex)
            {
                Logger.Error("Error receiving config modules/mail/contactCollectFolderDeleteDenied: {0}", ex.Message);                            
            }
        }

        private void ContactCollectFolderReceived(IAsyncResult result)
        {
            try
            {
                ConfigGetResponse lResponse = contactCollectFolderRequest.EndGetResponse(result);
                if (lResponse != null && !lResponse.HasErrors && lResponse.Data != null)
                {
                    Logger.Verbose("Collected adresses folder id received successfully");
                    ZenreNor.Globals.ContactCollectFolderID = Convert.ToString(lResponse.Data);                   
                }
                else
                {
                    if (lResponse.HasErrors)
                        Logger.Error("Response of ContactCollectFolder request has following error: {0}", lResponse.Error);
                }                
            }
            catch (Exception ex)
            {
                Logger.Error("Error getting id of collected adresses folder: {0}", ex.Message);                
            }                        
        }

        /// <summary>
        /// The result arrives asynchronously through the VersionCheckReady event, and the rest of
        /// the startup continues from that handler.
        /// </summary>
        private void InitVersionCheck() {
            OXVersionChecker vc = new OXVersionChecker();
            vc.VersionCheckReady += new EventHandler<MyEventArgs>(this.check_VersionCheckReady);
            vc.BeginCheck();
        }

        private void InitAvailableModulesCheck() 
        {
            Logger.Verbose("Begin requesting available modules from server...");
            availableModulesRequest = new ConfigGetRequest("availableModules");
            availableModulesRequest.BeginGetResponse(new AsyncCallback(this.AvailableModulesReceived), null);
        }

        /// <summary>
        /// The startup chain runs as follows: available modules, then mail quota, then server
        /// version, then contactCollectFolderDeleteDenied, then the contactCollectFolder ID. Each
        /// step is started from the previous step's callback.
        /// </summary>
        private void InitMailQuotaCheck()
        {
            Logger.Info("Start getting quota information");

            mailQuotaRequest = new ZenneNor.Public.Ajax.Quota.MailQuotaRequest();
            mailQuotaRequest.BeginGetResponse(new AsyncCallback(this.MailQuotaReceived), null);
        }

        private void InitServerVersionCheck() 
        {
          // An already known server version skips the request, and the 7.4 flag is evaluated right
          // away. The same "-Rev" stripping and comparison are used as in serverVersionReceived.
          if (String.IsNullOrEmpty(ZenreNor.Globals.ServerVersion))
          {            
            Logger.Verbose("Begin requesting server version...");
            serverVersionRequest = new ConfigGetRequest("serverVersion");            
            serverVersionRequest.BeginGetResponse(new AsyncCallback(this.serverVersionReceived), null);
          }
          else
          {
              Version ServerVersion;
              if (ZenreNor.Globals.ServerVersion.IndexOf("-Rev") > -1)
                  ServerVersion = new Version(ZenreNor.Globals.ServerVersion.Substring(0, ZenreNor.Globals.ServerVersion.IndexOf("-Rev")));
              else
                  ServerVersion = new Version(ZenreNor.Globals.ServerVersion);
              Version MinVersion = new Version("7.4.0");

              if (ServerVersion.CompareTo(MinVersion) != -1)
              {
                  Logger.Verbose("7.4 private flag support available");
                  Globals.ServerVersionBiggerOrEqual7Dot4 = true;
              }
              else
              {
                  Logger.Verbose("7.4 private flag support not available");
                  Globals.ServerVersionBiggerOrEqual7Dot4 = false;
              }                            
              // This continues the chain at the same point that serverVersionReceived does.
              InitContactCollectFolderDeleteDenied();
          }
        }

        private void InitContactCollectFolderDeleteDenied()
        {
            try
            {
                Logger.Verbose("Begin requesting if deleting of collected adresses folder is denied...");
                contactCollectFolderDeleteDeniedRequest = new ConfigGetRequest("modules/mail/contactCollectFolderDeleteDenied");
                contactCollectFolderDeleteDeniedRequest.BeginGetResponse(new AsyncCallback(this.ContactCollectFolderDeleteDeniedReceived), null);
            }
            catch (Exception ex)
            {
                Logger.Error("Error getting config modules/mail/contactCollectFolderDeleteDenied: {0}", ex.Message);    
            }
        }

        /// <summary>
        /// Called by VersionCheck when the answer from the check server is complete.
        /// </summary>
        private void check_VersionCheckReady(object sender, MyEventArgs e) {
            //
            // Evaluate OX Server version
            //
            if (e.HardLimitOXPassed == false || e.HardLimitUSMPassed == false) {
                if (e.HardLimitOXPassed == false && e.HardLimitUSMPassed == true) {
                    MessageBox.Show(Properties.Resources.ServerOutdated + "\r\n\r\n" +
                                    string.Format(Properties.Resources.HardLimitFailedServer, e.ActualOXVersion, Globals.MinOXVersionHard) + "\r\n\r\n" +
                                    Properties.Resources.OutlookOffline,
                                    Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (e.HardLimitOXPassed == true && e.HardLimitUSMPassed == false) {
                    MessageBox.Show(Properties.Resources.ServerOutdated + "\r\n\r\n" +
                                    string.Format(Properties.Resources.HardLimitFailedUSM, e.ActualUSMVersion, Globals.MinUSMVersionHard) + "\r\n\r\n" +
                                    Properties.Resources.OutlookOffline,
                                    Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (e.HardLimitOXPassed == false && e.HardLimitUSMPassed == false) {
                    MessageBox.Show(Properties.Resources.ServerOutdated + "\r\n\r\n" +
                                    string.Format(Properties.Resources.HardLimitFailedServer, e.ActualOXVersion, Globals.MinOXVersionHard) + "\r\n" +
                                    string.Format(Properties.Resources.HardLimitFailedUSM, e.ActualUSMVersion, Globals.MinUSMVersionHard) + "\r\n\r\n" +
                                    Properties.Resources.OutlookOffline,
                                    Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                ToggleOffline();
            }

            // Soft limit failures only warn, and synchronization stays on.
            if (e.SoftLimitOXPassed == false || e.SoftLimitUSMPassed == false) {
                if (e.SoftLimitOXPassed == false && e.SoftLimitUSMPassed == true) {
                    MessageBox.Show(Properties.Resources.ServerOutdated + "\r\n\r\n" +
                                    string.Format(Properties.Resources.SoftLimitFailedServer, e.ActualOXVersion, Globals.MinOXVersionSoft),
                                    Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                if (e.SoftLimitOXPassed == true && e.SoftLimitUSMPassed == false) {
                    MessageBox.Show(Properties.Resources.ServerOutdated + "\r\n\r\n" +
                                    string.Format(Properties.Resources.SoftLimitFailedUSM, e.ActualUSMVersion, Globals.MinUSMVersionSoft),
                                    Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                if (e.SoftLimitOXPassed == false && e.SoftLimitUSMPassed == false) {
                    MessageBox.Show(Properties.Resources.ServerOutdated + "\r\n\r\n" +
                                    string.Format(Properties.Resources.SoftLimitFailedServer, e.ActualOXVersion, Globals.MinOXVersionSoft) + "\r\n" +
                                    string.Format(Properties.Resources.SoftLimitFailedUSM, e.ActualUSMVersion, Globals.MinUSMVersionSoft),
                                    Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }


            //
            // Evaluate Client version
            //
            if (e.UpdateAvailable) {
                // What the update balloon's click hands to the updater.
                Globals.updateDownloadURL = e.DownloadURL;
                Globals.updateAvailableVersion = e.UpdateVersion;
                Globals.updateMD5 = e.MD5;
                if (e.OXClientLimitPassed)
                    ShowBalloonTip(5000, Configuration.Settings.ProductName, string.Format(Properties.Resources.ClientUpdateAvailable, e.UpdateVersion), ToolTipIcon.Info);
            }
            if (e.OXClientLimitPassed == false) {
                if (e.UpdateAvailable == true) {
                    MessageBox.Show(string.Format(Properties.Resources.ServerClientRestrictionFailed, e.ActualSYTEVAN2Version, e.RequiredSYTEVAN2Version) + "\r\n" +
                        Properties.Resources.OutlookOffline + "\r\n\r\n" +
                        string.Format(Properties.Resources.ClientUpdateAvailable, e.UpdateVersion),
                        Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ToggleOffline();
                } else {
                    MessageBox.Show(string.Format(Properties.Resources.ServerClientRestrictionFailed, e.ActualSYTEVAN2Version, e.RequiredSYTEVAN2Version) + "\r\n" +
                        Properties.Resources.OutlookOffline,
                        Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ToggleOffline();
                }
            }

            // The module check starts only after the version dialogs have been shown, and only
            // when plugins are enabled.
            if (PluginsEnabled) {
                InitAvailableModulesCheck();
            }
        }

        /// <summary>
        /// A message of the form "%LABEL%rest" is split into a resource key and a suffix. The key
        /// is returned through syncLabel, and its localized text is joined with the rest. For
        /// example, "%MSG_SYNC_IDLE%" yields the label "MSG_SYNC_IDLE" and its resource string.
        /// Messages without a leading '%' or a closing '%' are returned unchanged, with syncLabel
        /// set to null.
        /// </summary>
        private string I18nStatusMessage(string message, out string syncLabel) {
            syncLabel = null;
            if (!string.IsNullOrEmpty(message) && '%' == message[0]) {
                int iEnd = message.IndexOf('%', 1);
                if (0 < iEnd) {
                    syncLabel = message.Substring(1, iEnd-1);
                    string s = I18nStrings.GetResourceString(syncLabel);
                 
                    // When the closing '%' is the last character, there is no suffix to append.
                    if (1 + iEnd != message.Length)
                        return string.Format("{0}{1}", s, message.Substring(1 + iEnd));
                    else
                        return s;
                }
            }

            return message;
        }

#region IAddInUI implementation
        /// <summary>
        /// Tells the UI to show a status message.
        /// It supposed to show the given message in all status display areas
        /// (status/tool bar, tray icon) of the UI, but it does not strictly
        /// have to. 
        /// </summary>
        /// <param name="message">Status message to display</param>
        public void SetStatusMessage(string message) {
            string syncLabel;
            string statusMessage = I18nStatusMessage(message, out syncLabel);

            if (Configuration.Settings.ShowStatusInStatusBar) {
                // The status bar text is set only when the Outlook version is unknown or its major
                // version is 14 or lower.
                if (ZenreNor.Globals.OutlookVersion == null || ZenreNor.Globals.OutlookVersion.Major <= 14) {
                    Interop.StatusBar.SetText(statusMessage);
                }
            }

            // The tray icon is created lazily on the first status message and is disposed as soon
            // as the setting is turned off. A later message then creates it again.
            if (Configuration.Settings.ShowStatusInTray) {
                if (null == trayIcon) {
                    Logger.Info("Creating tray icon.");
                    trayIcon = new TrayIcon();
                    trayIcon.Visible = true;
                }
                trayIcon.SetStatusText(syncLabel, statusMessage);
            } else { // hide, when unselected
                if (null != trayIcon) {
                    trayIcon.Visible = false;
                    trayIcon.Dispose();
                    trayIcon = null;
                }
            }
        }

        /// <summary>
        /// Initialize the interface.
        /// 
        /// When ZenreNor is active, the supplied explorer object will be valid. If
        /// this OX add-in connector is disabled, Explorer will be <c>null</c>.
        /// </summary>
        public virtual void Init(Outlook.Explorer explorer, bool disabled) {
            // The culture is set first, so that all resources loaded afterwards use the chosen
            // language.
            Logger.Info("OX User Interface initializing{0}.", disabled ? " (disabled mode)" : "");
            InitCulture(ZenreNor.Globals.Application);

            PluginsEnabled = !disabled;

            if (null != explorer) {
                Logger.Verbose("Parent Outlook window is '{0}'.", explorer.Caption);
                outlookWindow = new WindowWrapper(explorer);
                // Commands and the version check need the main explorer window. Without it, only
                // the error handler is set up, and it receives a null owner window.
                InitAddInCommands(PluginsEnabled); //Init commands only when main explorer is available

                if (!disabled) {
                    SetStatusMessage("");
                    // Wraps the explorer and each inspector opened later (their integrity checks); the
                    // field keeps the inspectors collection, so that NewInspector stays connected.
                    new ZenneNor.Outlook.ExplorerWrapper(explorer);
                    (inspectors = ZenreNor.Globals.Application.Inspectors).NewInspector += ZenneNor.Outlook.InspectorWrapper.Wrap;
                }

                // When the version check is off, InitAddInCommands has already started the module
                // request itself.
                if (Configuration.Settings.VersionCheck && !disabled) {
                    InitVersionCheck();                    
                }
            } else {
                Logger.Verbose("No parent Outlook window set.");
            }

            // The error handler is always created, even when disabled. ShowErrorDialog throws
            // until it exists.
            errorHandler = new ErrorHandler(outlookWindow);

            Logger.Info("OX User Interface initialized.");
        }

        /// <summary>
        /// Same as Init(null, true), for backwards compatibiltiy.
        /// </summary>
        public void Init() {
            Init(null, true);
        }

        /// <summary>
        /// Callback for the mail quota request. It warns when at least 90 % of the quota is used,
        /// then always continues with the server version check.
        /// </summary>
        private void MailQuotaReceived(IAsyncResult result)
        {
            try
            {
                ZenneNor.Public.Ajax.Quota.MailQuotaResponse lResponse = mailQuotaRequest.EndGetResponse(result);

                Logger.Info("Quota maximum: {0} - quota used: {1}", lResponse.Data.Quota, lResponse.Data.Use);

                // A value of -1024 in either field is skipped and never used in the calculation.
                if (lResponse.Data.Use != -1024L &&
                    lResponse.Data.Quota != -1024L)
                {

                    // For example, Use 950 MB and Quota 1000 MB give a rate of 95.0, so a warning
                    // is shown. A Quota of 0 yields Infinity or NaN rather than an exception,
                    // because the division is done in double.
                    double lQuotaRate = lResponse.Data.Use * 100.0 / lResponse.Data.Quota;

                    Logger.Info("Quota rate: {0}", lQuotaRate.ToString());

                    if (lQuotaRate >= 90.0)
                    {
                        //Round to 2 decimal places and convert to MB
                        double lUsed = Math.Round((double)(lResponse.Data.Use / 1024.0 / 1024.0), 2);
                        double lMax  = Math.Round((double)(lResponse.Data.Quota / 1024.0 / 1024.0), 2);

                        MessageBox.Show(string.Format(Properties.Resources.WarningMailQuota, lUsed.ToString(), "\r\n\r\n", lMax.ToString()),
                            Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }                
            }
            catch (Exception ex)
            {
                Logger.Error("Error getting quota information from server: {0}", ex.Message);
            }
                   
            // This call sits outside the try block, so a quota failure does not break the startup
            // chain.
            InitServerVersionCheck();
        }

        /// <summary>
        /// Clean up. Resources should be released and threads stopped.
        /// </summary>
        public virtual void Shutdown() {
            // Any exception during cleanup is swallowed, so shutdown always completes.
            try {
                if (null != outlookWindow) {
                    outlookWindow = null;
                }
                if (null != trayIcon) {
                    trayIcon.Visible = false;
                    trayIcon.Dispose();
                    trayIcon = null;
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Shows a UI dialogue that corresponds to the handling of the
        /// given error, then returns the dialogue's serialized result.
        /// </summary>
        /// <param name="jsonArg">Error dialogue CLR type instance, serialized in JSON.</param>
        /// <returns>Error dialogue CLR type result instance, serialized in JSON.</returns>
        public string ShowErrorDialog(string jsonArg) {
            // Error dialogs require Init to have run, because the handler is created there.
            if (null == errorHandler) {
                throw new InvalidOperationException("addin ui not yet initialized.");
            }

            using (EnableThemingInScope themingScope = new EnableThemingInScope(true)) {
                if (null != outlookWindow) {
                    try {
                        // The status is switched to "sync error" while the dialog is shown. The
                        // finally block below replaces it afterwards, even if deserialization or
                        // handling throws.
                        SetStatusMessage("%MSG_SYNC_ERROR%");
                    }
                    catch {
                    }
                }

                ZenneNor.AddInCall.ErrorDialogResult errorDialogResult = null;
                try {
                    //Deserialize
                    ZenneNor.AddInCall.ErrorDialogCall errorDialogCall =
                        ZenneNor.AddInCall.AddInCall<ZenneNor.AddInCall.ErrorDialogCall>.FromJSON(jsonArg);
                    errorDialogResult = this.errorHandler.HandleDialog(errorDialogCall);
                    if (errorDialogResult != null) {
                        Logger.Info("ErrorHandler: Error dialog call handled successfully.");
                        return errorDialogResult.ToString();
                    } else {
                        Logger.Verbose("ErrorHandler: Error dialog call not handled.");
                        return null;
                    }
                } finally {
                    if (null != outlookWindow) {
                        try {
                            // The final status follows the chosen action: delay, stop, or
                            // otherwise idle. It is also set to idle when no result was produced.
                            if (errorDialogResult != null && errorDialogResult.Action == SYTENOR.ERRORACTION.EA_DELAY) {
                                SetStatusMessage("%MSG_SYNC_DELAYED%");
                            }
                            else if (errorDialogResult != null && errorDialogResult.Action == SYTENOR.ERRORACTION.EA_STOP) {
                                SetStatusMessage("%MSG_SYNC_STOPPED%");
                            }
                            else {
                                SetStatusMessage("%MSG_SYNC_IDLE%");
                            }
                        }
                        catch {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows an OX dialog that represents the .NETs framework messageboxes,
        /// then returns the dialogue's serialized result.
        /// </summary>
        /// <param name="jsonArg">Messagebox dialog CLR type instance, serialized in JSON.</param>
        /// <returns>Messagebox dialog CLR type result instance, serialized in JSON.</returns>
        public string ShowMessageBox(string jsonArg) {
            ZenneNor.AddInCall.MessageBoxCall messageBoxCall =
                    ZenneNor.AddInCall.AddInCall<ZenneNor.AddInCall.MessageBoxCall>.FromJSON(jsonArg);
            using (EnableThemingInScope themingScope = new EnableThemingInScope(true)) {
                OXMessageBox messageBox = new OXMessageBox(messageBoxCall);
                Logger.Verbose("Messagebox dialog created successfully.");

                Logger.Verbose("About to show modal messagebox dialog, parent handle is {0}", null == outlookWindow ? IntPtr.Zero : outlookWindow.Handle);
                // A null outlookWindow is passed through as the owner, and the log entry then
                // shows IntPtr.Zero.
                DialogResult result = messageBox.ShowDialog(outlookWindow);
                Logger.Verbose("Messagebox dialog closed, dialog result was '{0}'", result);

                return new ZenneNor.AddInCall.MessageBoxResult(result).ToString();
            }
        }

        /// <summary>
        /// Adds the property pages for the given folder to the property page view in Outlook 
        /// to display the '...->Properties->OX Sync...' dialog.
        /// </summary>
        public void AddPropertyPages(Outlook.PropertyPages pages, Outlook.MAPIFolder folder) {
            Logger.Verbose("About to get IOXSimpleFolder with entry ID '{0}' from OXSync interface...", folder.EntryID);
            // All pages share the same native folder looked up from the Outlook entry ID. If the
            // lookup throws, no page is added.
            ZenneNor.Interop.OXSimpleFolder nativeFolder = Utils.GetSimpleFolder(folder.EntryID);
            Logger.Verbose("Successfully got IOXSimpleFolder from entry ID '{0}'.", folder.EntryID);

            // Permissions
            Logger.Verbose("About to add permissions property page...");
            // Each page is added in its own try block, so one failing page does not prevent the
            // others from being added.
            try {
                pages.Add(new FolderPermissionsPage(nativeFolder), Properties.Resources.PermissionsPropertyPageTitle);
                Logger.Info("Added property page: '{0}'", Properties.Resources.PermissionsPropertyPageTitle);
            }
            catch (Exception ex) {
                Tools.LogException(ex,"error adding permissions page");
            }

            // Subscriptions
            bool subscriptionsAvailable = true;
            // Subscriptions are offered only for mail folders.
            if(nativeFolder.IsMailFolder){
                if (subscriptionsAvailable) {
                        Logger.Verbose("About to add subscriptions property page...");
                        try {
                            pages.Add(new ZenneNor.Forms.SubscriptionsPage(), Properties.Resources.PropertyPageSubscriptions);
                            Logger.Info("Added property page: '{0}'", Properties.Resources.PropertyPageSubscriptions);
                        }
                        catch (Exception ex) {
                            Tools.LogException(ex ,"error adding subscriptions page");
                        }
                    }
                }

            // Resync, always offer
            Logger.Verbose("About to add resync property page...");
            try {
                pages.Add(new FolderResyncPage(nativeFolder), Properties.Resources.ResyncPropertyPageTitle);
                Logger.Info("Added property page: '{0}'", Properties.Resources.ResyncPropertyPageTitle);
            }
            catch (Exception ex) {
                Tools.LogException(ex,"error adding resync page");
            }
        }

        /// <summary>
        /// Returns a single instance of a property page for the given folder.
        /// </summary>
        public Outlook.PropertyPage GetPropertyPage(Outlook.MAPIFolder folder) {
            Logger.Verbose("About to get IOXSimpleFolder with entry ID '{0}' from OXSync interface...", folder.EntryID);
            ZenneNor.Interop.OXSimpleFolder nativeFolder = Utils.GetSimpleFolder(folder.EntryID);
            Logger.Verbose("Successfully got IOXSimpleFolder from entry ID '{0}'.", folder.EntryID);

            return new FolderPermissionsPage(nativeFolder);
        }

        //-------------------------------------------------------
        // Ribbon API Callbacks
        //-------------------------------------------------------

        /// <summary>
        /// Supposed to return the complete UI definition from the given "RibbonID" assembly resource file.
        /// </summary>
        public virtual string GetCustomUI(string RibbonID) {
            return null;
        }

        /// <summary>
        /// Called when one of the UI elements is activated by the user.
        /// </summary>
        public virtual void OnAction(Office.IRibbonControl control) {
        }

        /// <summary>
        /// Called when a UI element representing a toggle button receives is activated by the user.
        /// </summary>
        public virtual void OnToggleAction(Office.IRibbonControl control, bool pressed, ref bool cancelDefault) {
        }

        /// <summary>
        /// Called when the UI element is about to be shown and the UI needs information
        /// about whether to enable or disable the element.
        /// </summary>
        public virtual bool GetVisible(Office.IRibbonControl control) {
            return false;
        }

        /// <summary>
        /// Hands the CLR a reference to the internal IRibbonUI instance used for invalidating UI parts.
        /// </summary>
        public virtual void OnLoad(Office.IRibbonUI ribbonUI) {

        }

        /// <summary>
        /// Called when the UI element is about to be executed and the UI needs information
        /// about whether to enable or disable the element.
        /// </summary>
        /// <param name="control">UI element.</param>
        /// <returns>True if the element is to be enabled.</returns>
        public virtual bool GetEnabled(Office.IRibbonControl control) {
            return false;
        }

        /// <summary>
        /// Called when the UI needs an image for the given UI element.
        /// </summary>
        public virtual stdole.IPictureDisp GetImage(Office.IRibbonControl control) {
            return null;
        }

        /// <summary>
        /// Called when the UI needs a label for the given UI element.
        /// </summary>
        public virtual string GetLabel(Office.IRibbonControl control) {
            return null;
        }

        /// <summary>
        /// Called when the UI needs a screen tip for the given UI element.
        /// </summary>
        public virtual string GetScreentip(Office.IRibbonControl control) {
            return null;
        }

        /// <summary>
        /// Called when the UI needs a super tip for the given UI element.
        /// </summary>
        public virtual string GetSupertip(Office.IRibbonControl control) {
            return null;
        }

        /// <summary>
        /// Called when the internal state of the UI changed.
        /// </summary>
        public virtual void Invalidate() {
        }
#endregion

        /// <summary>
        /// Shows a balloon tip in the tray icon.
        /// </summary>
        /// <param name="timeout">Timeout in ms.</param>
        /// <param name="tipTitle">Title of the tool tip window.</param>
        /// <param name="tipText">Text to display in the tool tip window.</param>
        /// <param name="tipIcon">Icon to display.</param>
        public void ShowBalloonTip(int timeout, string tipTitle, string tipText, ToolTipIcon tipIcon) {
            try {
                if (Configuration.Settings.ShowStatusInTray) {
                    // The version check calls this on its own thread, and Mono's NotifyIcon makes
                    // the balloon on the calling thread: it is shown on the UI thread.
                    Utils.InvokeUI(delegate {
                        if (null == trayIcon) {
                            Logger.Info("Creating tray icon.");
                            trayIcon = new TrayIcon();
                            trayIcon.Visible = true;
                        }
                        trayIcon.ShowBalloonTip(timeout, tipTitle, tipText, tipIcon);
                    });
                }
            }
            catch (Exception ex) {
                Tools.LogException(ex , "error showing balloon tip");
            }
        }

        /// <summary>
        /// Called by VersionCheck when the OX server requested fallback to restricted mode
        /// </summary>
        public static void ToggleOffline() {
            try {
                // The SyncOn change is marshalled onto the UI dispatcher at idle priority.
                // Utils.InvokeUI blocks the calling thread until it has run.
                Utils.InvokeUI(
                       delegate {
                           ZenreNor.Globals.OXSync.SyncOn = 3;
                       }
                   );
            }
            catch (Exception ex) {
                Tools.LogException(ex ,"error toggling offline state");
            }
        }
        
    } // class AddInUIBase
} // namespace ZenneNor.AddInUI
