/*
 * Implements the logic of a tabbed options dialog for an Outlook add-in. It reads add-in and MAPI
 * provider settings into controls, writes changed values back on OK, and also offers about, debug,
 * feedback and sync-issue pages. Pages are filled lazily: tabControl_SelectedIndexChanged runs a
 * page's Insert or Init method the first time that page is shown and records this in a per-page
 * flag, and OnButtonOKClick applies only the pages whose flag is set. The providerSettings
 * property creates and loads the provider settings object once, and both settings pages share it.
 * Server details for the about page are fetched on a worker thread, and the feedback page builds a
 * mail item with zipped attachments and exposes it through ComposedMail.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Diagnostics;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using ZenneNor.Configuration;
using ZenneNor.Outlook;
using ZenneNor.AddInUI;
using ZenneNor.Public;
using ZenreNor;
using System.Text.RegularExpressions;
using Exception = System.Exception;

namespace ZenneNor.Forms
{
    /// <summary>
    /// Dialog to show the options.
    /// </summary>
    public partial class OptionsDialog : OXDialogBase
    {
        /// <summary>
        /// <para>The default constructor.</para>
        /// </summary>
        public OptionsDialog()
        {
            // Builds the designer controls only; the content of every page beyond the designer
            // defaults is filled later by the lazy page initializers.
            InitializeComponent();
        }

        /// <summary>
        /// If options dialog was open as result of the compose new mail functionality the composed mail is returned here.
        /// </summary>
        public MailItem ComposedMail { get; private set; }

        /// <summary>
        /// Backing field for providerSettings. It is null until first access, and it stays null if
        /// the constructor throws, so the next access tries again.
        /// </summary>
        private MAPIProviderSettings _providerSettings;
        /// <summary>
        /// Gets the mapi provider settings.
        /// </summary>
        protected MAPIProviderSettings providerSettings
        {
            get
            {
                // Creation and Load happen once per dialog. If Load throws, the exception is
                // logged and the constructed but unloaded instance is still kept and returned. If
                // the constructor throws, null is returned, and the callers in this class all
                // access it inside their own try blocks.
                if (_providerSettings == null)
                {
                    try
                    {
                        _providerSettings = new MAPIProviderSettings();

                        _providerSettings.Load();
                    }
                    catch (Exception exp)
                    {
                        Tools.LogException(exp, "Error getting provider settings");
                    }
                }

                return _providerSettings;
            }
        }

        /// <summary>
        /// Handles the Load-Event of the dialog.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void OptionsDialog_Load(object sender, EventArgs e)
        {
            // Skips runtime initialization when hosted in the designer, so the designer does not
            // touch settings or Outlook globals.
            if (DesignMode)
            {
                return;
            }

            // A wait cursor and suspended layout cover the tab removals below; both are restored
            // in finally, even when the catch block closes the dialog.
            Cursor savedCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            SuspendLayout();

            try
            {
                // The product title and the optional feedback and debug pages depend on loaded
                // configuration; when settings are not loaded, all of those pages stay.
                if (ZenneNor.Configuration.Settings.Loaded)
                {
                    this.Text = ZenneNor.Configuration.Settings.ProductName;

                    if (!ZenneNor.Configuration.Settings.FeedbackPageEnabled && this.tabControl.TabPages.Contains(this.tabPageFeedback))
                    {
                        this.tabControl.TabPages.Remove(this.tabPageFeedback);
                    }

                    if (!ZenneNor.Configuration.Settings.DebugPageEnabled && this.tabControl.TabPages.Contains(this.tabPageDebug))
                    {
                        this.tabControl.TabPages.Remove(this.tabPageDebug);
                    }
                }

                // The sync issues page is kept only when at least one handled error exists, since
                // otherwise it would have nothing to list.
                if (0 == ZenneNor.AddInUI.HandledErrors.Count && this.tabControl.TabPages.Contains(this.tabPageSyncIssues))
                {
                    this.tabControl.TabPages.Remove(this.tabPageSyncIssues);
                }

                // The provider settings page is always removed. Its setting controls live on the
                // add-in settings page, which is why selecting that page also runs
                // InsertProviderSettings.
                this.tabControl.TabPages.Remove(this.tabPageProviderSettings);

                // Cleared so that a caller only sees a mail item created by
                // buttonSendFeedback_Click during this showing of the dialog.
                ComposedMail = null;


                // The handler is called directly so that the page shown first is filled even if no
                // selection change event has been raised.
                tabControl_SelectedIndexChanged(this, null);
            }
            catch (Exception exp)
            {
                // Any failure while preparing the pages is reported, and the dialog closes instead
                // of staying open half-initialized.
                Utils.ShowException(exp, Properties.Resources.GenericErrorMessage);

                Close();
            }
            finally
            {
                ResumeLayout();
                Cursor.Current = savedCursor;
            }
        }

        /// <summary>
        /// One flag per page, set after that page's initializer has run. The flags keep
        /// initializers from running twice and tell OnButtonOKClick which settings were loaded into
        /// controls and may be applied.
        /// </summary>
        protected bool aboutInitilized;
        protected bool addinSettingsInitilized;
        protected bool debugInitilized;
        protected bool providerSettingsInitilized;
        protected bool supportInitilized;
        protected bool syncIssuesInitilized;

        /// <summary>
        /// Handles the SelectedIndexChanged-Event of the tabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }

            // Each branch sets the sub header for the selected page and initializes that page only
            // on its first selection; returning to a page keeps whatever the user has already
            // edited.
            if (this.tabControl.SelectedTab == this.tabPageAddInSettings)
            {
                this.labelSubHeader.Text = Properties.Resources.MenuInfoAddinSettings;

                if (!addinSettingsInitilized)
                {
                    InsertAddinSettings();

                    addinSettingsInitilized = true;

                    /* also init provider settings -> redundant neede to make take general operation settings into account for changes */
                    InsertProviderSettings();
                    // Marking provider settings as initialized here makes OnButtonOKClick also
                    // apply the SyncMsgMax and append-log controls, which sit on this page.
                    providerSettingsInitilized = true;
                }
            }
            else if (this.tabControl.SelectedTab == this.tabPageProviderSettings)
            {
                this.labelSubHeader.Text = Properties.Resources.MenuInfoProviderSettings;

                // Because Load removes this tab, this branch is only reached if the tab is added
                // back.
                if (!providerSettingsInitilized)
                {
                    InsertProviderSettings();
                    providerSettingsInitilized = true;
                }
            }
            else if (this.tabControl.SelectedTab == this.tabPageDebug)
            {
                this.labelSubHeader.Text = Properties.Resources.MenuInfoDebug;

                if (!debugInitilized)
                {
                    InitDebugPage();
                    debugInitilized = true;
                }
            }
            else if (this.tabControl.SelectedTab == this.tabPageFeedback)
            {
                this.labelSubHeader.Text = Properties.Resources.MenuInfoSupport;

                if (!supportInitilized)
                {
                    InitFeedbackPage();
                    supportInitilized = true;
                }
            }
            else if (this.tabControl.SelectedTab == this.tabPageAbout)
            {
                // The product name comes from the loaded settings, or from the configuration
                // defaults if settings never loaded.
                this.labelSubHeader.Text = Tools.EscapeAmpersands(string.Format(Properties.Resources.MenuInfoAbout, Configuration.Settings.Loaded ? Configuration.Settings.ProductName : Configuration.Config.GetDefaults().ProductName));

                if (!aboutInitilized)
                {
                    // InitAboutPage starts a background fetch, so this flag limits that network
                    // request to one per dialog.
                    InitAboutPage();
                    aboutInitilized = true;
                }
            }
            else if (this.tabControl.SelectedTab == this.tabPageSyncIssues)
            {
                this.labelSubHeader.Text = Properties.Resources.MenuInfoSyncIssues;

                if (!syncIssuesInitilized)
                {
                    // Builds one control per handled error; running this only once keeps duplicate
                    // controls from stacking on the page.
                    InitSyncIssuesPage();
                    syncIssuesInitilized = true;
                }
            }
        }

        /// <summary>
        /// Handles the OnButtonOKClick-Event of the message control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnButtonOKClick(object sender, EventArgs e)
        {
            // Both flags start false, so a page that was never opened contributes no change and no
            // restart notice.
            bool addinSettingsChanged = false, providerSettingsChanged = false;

            // Only pages whose controls were filled are applied. Applying an unvisited page would
            // write designer defaults, such as a polling interval of 5 minutes, over the stored
            // settings.
            if (addinSettingsInitilized)
            {
                ApplyAddinSettings(out addinSettingsChanged);
            }
            if (providerSettingsInitilized)
            {
                ApplyProviderSettings(out providerSettingsChanged);
            }


            // DialogResult is set before the message box and Close, so the caller sees OK whether
            // or not the restart notice appears.
            this.DialogResult = DialogResult.OK;

            if (addinSettingsChanged || providerSettingsChanged)
                //we have to report a restart needed, even if only the provider settings changed
            {
                // One restart notice covers both kinds of change, and it is shown with this dialog
                // as its owner before the dialog closes.
                MessageBox.Show(this, Properties.Resources.OutlookRestartNeeded, Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            this.Close();
        }
        #region General methods
        private void checkBoxEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The interval label and field follow the checkbox, so the interval can only be edited
            // while polling is enabled.
            labelPollingInterval.Enabled = checkBoxPollingEnabled.Checked;
            numericUpDownPollingInterval.Enabled = checkBoxPollingEnabled.Checked;
        }

        private void numericUpDownPollingInterval_ValueChanged(object sender, EventArgs e)
        {
            // The step size grows with the value so that large intervals are quick to reach: below
            // 30 the step is 5, below 100 it is 10, below 300 it is 50, and otherwise it is 100.
            // For example, stepping up from 25 gives 30; the step then becomes 10, so the next
            // value is 40.
            if (this.numericUpDownPollingInterval.Value < 30)
            {
                this.numericUpDownPollingInterval.Increment = 5;
            }
            else if (this.numericUpDownPollingInterval.Value < 100)
            {
                this.numericUpDownPollingInterval.Increment = 10;
            }
            else if (this.numericUpDownPollingInterval.Value < 300)
            {
                this.numericUpDownPollingInterval.Increment = 50;
            }
            else
            {
                this.numericUpDownPollingInterval.Increment = 100;
            }
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            // Builds the updater command line. Each value is escaped and wrapped in double quotes,
            // and the password is passed only in the form returned by OXCrypt.EncryptString.
            string parameters = string.Format(
                "-username \"{0}\" -password \"{1}\" -downloadurl \"{2}\" -availableaddinversion \"{3}\" -profilename \"{4}\" -productname \"{5}\" -md5 \"{6}\"",
                EscapeArgument(Settings.Username), EscapeArgument(OXCrypt.EncryptString(Settings.Password, "UPDATER_KEY_PLACEHOLDER")), EscapeArgument(Globals.updateDownloadURL), EscapeArgument(Globals.updateAvailableVersion), EscapeArgument(Settings.ProfileName), EscapeArgument(Settings.ProductName), EscapeArgument(Globals.updateMD5));

            // The dialog closes right after the updater is started.
            Utils.RunUpdater(parameters);
            Close();
        }

        /// <summary>
        /// Escapes a value so it stays a single quoted command line argument.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            // Null and empty values are returned unchanged; string.Format then puts nothing
            // between the quotes, which gives an empty argument.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Follows the Windows command line parsing rules: each double quote gets a backslash,
            // and the backslashes in front of it are doubled so they stay literal. For example,
            // a\"b becomes a\\\"b, which parses back to a\"b.
            string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled because the format string appends a closing quote
            // right after the value. C:\dir\ becomes C:\dir\\, which parses back to C:\dir\
            // instead of escaping the quote.
            return Regex.Replace(escaped, @"(\\+)$", @"$1$1");
        }

        private void buttonResyncGroups_Click(object sender, EventArgs e)
        {
            // The button is disabled before the resync starts, and nothing in this class enables
            // it again, so one group resync can be started per dialog.
            buttonResyncGroups.Enabled = false;

            Globals.OXSync.ResyncGroups();
        }

        private void buttonResyncResources_Click(object sender, EventArgs e)
        {
            // As with groups, the button stays disabled, so one resource resync can be started per
            // dialog.
            buttonResyncResources.Enabled = false;

            Globals.OXSync.ResyncResources();
        }
        #endregion General methods
        #region Provider settings

        private void InsertProviderSettings()
        {
            try
            {
                // Fills the provider controls on the add-in settings page from the lazily loaded
                // provider settings.
                checkBoxProviderAppendLog.Checked = this.providerSettings.Append;
                
                // NumericUpDown.Value throws for values outside Minimum and Maximum, which the
                // designer sets to 10 and 500, so the stored value is checked first. A stored 5 or
                // 600 logs a warning and shows 50; because 50 then differs from the stored value,
                // pressing OK saves it.
                if (
                    this.providerSettings.SyncMsgMax >= numericUpDownSyncMsgMax.Minimum &&
                    this.providerSettings.SyncMsgMax <= numericUpDownSyncMsgMax.Maximum
                    )
                {
                    numericUpDownSyncMsgMax.Value = this.providerSettings.SyncMsgMax;
                }
                else
                {
                    Logger.Warning("Invalid value '{0}' for 'SyncMsgMax', falling back to '50'.", this.providerSettings.SyncMsgMax);

                    numericUpDownSyncMsgMax.Value = 50;
                }
            }
            catch (Exception exp)
            {
                // Errors are shown without stopping the dialog; controls set before the failure
                // keep their new values, and the rest keep their designer defaults.
                Utils.ShowException(exp, "Error inserting MAPI Provider settings");
            }
        }

        protected void ApplyProviderSettings(out bool restartNeeded)
        {
            // restartNeeded stays false if nothing changed, or if reading or saving throws.
            restartNeeded = false;

            try
            {
                bool settingsChanged = false;

                if (this.providerSettings.Append != checkBoxProviderAppendLog.Checked)
                {
                    settingsChanged = true;
                    this.providerSettings.Append = checkBoxProviderAppendLog.Checked;
                }

                // Each property is written only when it differs from its control, and
                // settingsChanged records whether any property did.
                if (this.providerSettings.SyncMsgMax != (int)numericUpDownSyncMsgMax.Value)
                {
                    settingsChanged = true;
                    this.providerSettings.SyncMsgMax = (int)numericUpDownSyncMsgMax.Value;
                }


                if (settingsChanged)
                {
                    // Save runs once for both properties and only when something changed; the same
                    // condition decides whether a restart notice is requested.
                    this.providerSettings.Save();

                    restartNeeded = true;
                }
            }
            catch (Exception exp)
            {
                // A failed save is shown, but restartNeeded stays false, so no restart notice
                // follows for the provider settings.
                Utils.ShowException(exp, "Error saving MAPI Provider settings");
            }
        }
        #endregion Provider settings
        #region Addin settings

        private void InsertAddinSettings()
        {
            try
            {
                // create cultures
                if (Configuration.Settings.Loaded)
                {

                    // Without loaded settings, nothing on this page is filled and the designer
                    // defaults remain. The language list is cleared first because this method
                    // rebuilds it from scratch.
                    this.comboBoxLanguage.Items.Clear();
                    // The first entry is the plain default-language text. It stays selected unless
                    // a culture matching CultureOverride is found below, and ApplyAddinSettings
                    // treats any selection that is not a CultureInfo as clearing the override.
                    int index = this.comboBoxLanguage.Items.Add(Properties.Resources.SettingsDefaultLanguage);
                    this.comboBoxLanguage.SelectedIndex = index;

                    CultureInfo[] cultures = this.GetCultures();
                    foreach (CultureInfo culture in cultures)
                    {
                        index = this.comboBoxLanguage.Items.Add(culture);

                        // A null or empty override keeps the default entry selected; otherwise the
                        // last culture whose name equals the override is selected.
                        if (!string.IsNullOrEmpty(Configuration.Settings.CultureOverride) && Configuration.Settings.CultureOverride == culture.Name)
                        {
                            this.comboBoxLanguage.SelectedIndex = index;
                        }
                    }

                    //// initialize log levels
                    this.comboBoxLogLevel.Items.Clear();             
                    
                    // Enum names are labelled with their position, so the name at index 2 is shown
                    // with (2) after it. The combo index therefore doubles as the provider level
                    // value that ApplyAddinSettings writes back.
                    string[] logLevels = Enum.GetNames(typeof(MAPIProviderSettings.DebugLevel));

                    for (int i = 0; i < logLevels.Length; i++)
                    {
                        logLevels[i] = string.Format("{0} ({1})", logLevels[i], i);
                    }

                    this.comboBoxLogLevel.Items.AddRange(logLevels);

                    // The flag must be set before SelectedIndex is assigned, because that
                    // assignment raises comboBoxLogLevel_SelectedIndexChanged, which would
                    // otherwise warn about personal data for a level above 1 that is already
                    // stored.
                    if (this.providerSettings.Level > 1)
                    {
                        hintPersonalData = true;
                    }

                    // The stored level is used directly as the index; a value past the last entry
                    // throws and is reported by the catch below.
                    comboBoxLogLevel.SelectedIndex = this.providerSettings.Level;

                    //// sync options
                    this.checkBoxPollingEnabled.Checked = Configuration.Settings.PollingEnabled;

                    // PollingInterval is kept in milliseconds, while the control shows minutes.
                    // Values under 300000 (5 minutes) are raised to 300000, and values over the
                    // control maximum of 1500 minutes (90000000 ms) are lowered. This happens in
                    // memory only and is needed because NumericUpDown.Value rejects out-of-range
                    // values.
                    if (Configuration.Settings.PollingInterval < 300000)
                    {
                        Configuration.Settings.PollingInterval = 300000;
                    }
                    else if (Configuration.Settings.PollingInterval > this.numericUpDownPollingInterval.Maximum * 1000 * 60)
                    {
                        Configuration.Settings.PollingInterval = (int)this.numericUpDownPollingInterval.Maximum * 1000 * 60; 
                    }
                    

                    // Integer division converts milliseconds to whole minutes, so 600000 becomes
                    // 10. A value such as 450000 shows as 7, and pressing OK then stores 420000
                    // because the converted value no longer matches.
                    this.numericUpDownPollingInterval.Value = Configuration.Settings.PollingInterval / 1000 / 60;
                    
                     if (!Configuration.Settings.PollingEnabled)
                    {
                        // The checkbox starts unchecked in the designer, so assigning false raises
                        // no CheckedChanged; calling the handler directly disables the interval
                        // controls.
                        checkBoxEnabled_CheckedChanged(null, null);
                    }
                }
            }
            catch (Exception exp)
            {
                Utils.ShowException(exp, "Error inserting addin settings");
            }
        }

        private bool CanUseStatusbar()
        {
            try
            {
                // Returns false for Outlook major version 14 or later. It returns true for older
                // versions, for an unknown version, or when reading the version throws.
                if (null != Globals.OutlookVersion && 14 <= Globals.OutlookVersion.Major)
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                Tools.LogException(exp, "error determining outlook version");
            }

            return true;
        }

        private bool CanUseCommandBar()
        {
            try
            {
                // Uses the same version test as CanUseStatusbar: command bars count as usable only
                // below major version 14 or when the version cannot be determined.
                if (null != Globals.OutlookVersion && 14 <= Globals.OutlookVersion.Major)
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                Tools.LogException(exp, "error determining outlook version");
            }

            return true;
        }

        /// <summary>
        /// Applies the addin settings.
        /// </summary>
        protected void ApplyAddinSettings(out bool restartNeeded)
        {
            // restartNeeded is set only after Settings.Save succeeds. A failure anywhere leaves it
            // false, although changes made before the failure stay in memory and the provider
            // level may already have been saved.
            restartNeeded = false;
            try
            {
                bool settingsChanged = false;

                // check language
                object selectedCulture = this.comboBoxLanguage.SelectedItem;
                // A CultureInfo selection sets the override to that culture's name. The
                // default-language entry is a string, so it falls to the else branch and clears
                // any override.
                if (null != selectedCulture && selectedCulture is CultureInfo)
                {
                    CultureInfo culture = selectedCulture as CultureInfo;
                    if (Configuration.Settings.CultureOverride != culture.Name)
                    {
                        Configuration.Settings.CultureOverride = culture.Name;
                        settingsChanged = true;
                    }
                }
                else if (Configuration.Settings.CultureOverride != null)
                {
                    Configuration.Settings.CultureOverride = null;
                    settingsChanged = true;
                }

                // check mapi provider log level
                if (this.providerSettings.Level != this.comboBoxLogLevel.SelectedIndex)
                {
                    // The provider level and the add-in TraceLevel are coupled: combo index 0 maps
                    // to TraceLevel.Error, 1 to Warning, 2 to Info and 3 to Verbose. The provider
                    // settings are saved here at once, separately from ApplyProviderSettings.
                    Configuration.Settings.LogLevel = (System.Diagnostics.TraceLevel)(this.comboBoxLogLevel.SelectedIndex + 1);

                    this.providerSettings.Level = this.comboBoxLogLevel.SelectedIndex;
                    this.providerSettings.Save();
                    settingsChanged = true;
                }
                
                // check polling enabled
                if (Configuration.Settings.PollingEnabled != this.checkBoxPollingEnabled.Checked)
                {
                    Configuration.Settings.PollingEnabled = this.checkBoxPollingEnabled.Checked;
                    settingsChanged = true;
                }

                // Minutes from the control are converted to milliseconds, so 15 becomes 900000;
                // the 300000 floor below applies only when the value differs from the stored one.
                int pollingInterval = (int)this.numericUpDownPollingInterval.Value * 60 * 1000;

                if (Configuration.Settings.PollingInterval != pollingInterval)
                {
                    if (pollingInterval < 300000)
                    {
                        pollingInterval = 300000;
                    }

                    Configuration.Settings.PollingInterval = pollingInterval;
                    settingsChanged = true;
                }


                if (settingsChanged)
                {
                    // One Save covers all add-in changes, and restartNeeded tells OnButtonOKClick
                    // to show the restart notice.
                    Configuration.Settings.Save();

                    restartNeeded = true;
                }

            }
            catch (Exception exp)
            {
                Utils.ShowException(exp, "Error saving addin settings");
            }
        }

        /// <summary>
        /// Gets the cultures.
        /// </summary>
        /// <returns></returns>
        private CultureInfo[] GetCultures()
        {
            // English is always offered first. Every other culture comes from a subfolder of
            // AddinPath that contains ZenreNor.resources.dll.
            List<CultureInfo> list = new List<CultureInfo>();

            list.Add(new CultureInfo("en"));

            string[] directories = Directory.GetDirectories(Configuration.Settings.AddinPath);
            foreach (var directory in directories)
            {
                string file = string.Format(@"{0}\ZenreNor.resources.dll", directory);

                if (File.Exists(file))
                {
                    // The folder name is used as the culture name, so a folder ending in de yields
                    // the culture de. A folder name that is not a valid culture can make the
                    // constructor throw, and InsertAddinSettings then reports the error.
                    string languageName = Path.GetFileNameWithoutExtension(directory);

                    CultureInfo culture = new CultureInfo(languageName);

                    if (null != culture)
                    {
                        list.Add(culture);
                    }
                }
            }


            return list.ToArray();
        }
        #endregion Addin settings
        #region About page
        private void InitAboutPage()
        {
            // These labels are filled synchronously from local data; only the server section needs
            // network access.
            this.labelAboutOXtender.Text = Tools.EscapeAmpersands(Configuration.Settings.ProductName);
            this.labelAddInTitle.Text = Tools.EscapeAmpersands(Public.AssemblyInfo.AssemblyTitle);
            this.labelAddInAbout.Text = this.GetAddInAbout();
            this.labelProviderTitle.Text = "IxlaTor OX MAPI Provider";
            this.labelProviderAbout.Text = this.GetProviderAbout();

            /* need to get this from Internet, therefore using another thread to get data asap in background */
            Thread workerThread = new Thread(new ThreadStart(this.GetServerAbout));
            // The thread is started and not waited for; GetServerAbout updates labelServerAbout
            // itself through Invoke when it finishes.
            workerThread.Start();
        }

        private string GetAddInAbout()
        {
            StringBuilder about = new StringBuilder();

            about.Append("Version ").AppendLine(Public.AssemblyInfo.AssemblyVersion);
            about.Append(Public.AssemblyInfo.AssemblyCopyright).Append(' ').AppendLine(Public.AssemblyInfo.AssemblyCompany);

            return about.ToString();
        }

        private string GetProviderAbout()
        {
            StringBuilder about = new StringBuilder();

            try
            {
                // Version data is read from sytenor32.dll in the system directory. If the file is
                // missing or reading fails, an empty string is returned and the label stays blank.
                string sytenor32 = Path.Combine(Environment.SystemDirectory, "sytenor32.dll");
                if (File.Exists(sytenor32))
                {
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(sytenor32);
                    if (null != versionInfo)
                    {
                        about.Append("Version ").AppendLine(versionInfo.ProductVersion);
                        about.AppendLine(versionInfo.LegalCopyright);
                    }
                }
            }
            catch (Exception exp)
            {
                Tools.LogException(exp, "Error getting provider info");
            }

            return about.ToString();
        }

        private void GetServerAbout()
        {
            try
            {
                if (null != this.labelServerAbout)
                {
                    // This runs on the worker thread, so label updates are marshalled to the UI
                    // thread with Invoke; the placeholder text shows while the requests run.
                    this.labelServerAbout.Invoke((MethodInvoker)(() =>
                    {
                        this.labelServerAbout.Text = Properties.Resources.FetchingData;
                    }));
                }

                StringBuilder about = new StringBuilder();

                //// backend version
                if (string.IsNullOrEmpty(Globals.ServerVersion))
                {
                    // The server version and USM data are cached in Globals, so only the first
                    // about page opened in a session makes the network requests; later ones reuse
                    // the cached text.
                    string serverVersion = HttpAPI.GetServerVersion();
                    about.Append("Version ").AppendLine(serverVersion);
                    Globals.ServerVersion = serverVersion;
                }
                else
                {
                    about.Append("Version ").AppendLine(Globals.ServerVersion);
                }

                // USM data from backend
                if (string.IsNullOrEmpty(Globals.USMAbout))
                {
                    // GetUSMAbout returns the not-available text on failure, and that text is
                    // cached here too, so a later open does not retry unless that text is empty.
                    string usmData = this.GetUSMAbout();
                    about.AppendLine(usmData);
                    Globals.USMAbout = usmData;
                }
                else
                {
                    about.AppendLine(Globals.USMAbout);
                }

                about.AppendLine("Copyright © 2006 - 2014 ZenneNor AG");

                if (null != this.labelServerAbout)
                {
                    // The finished text replaces the placeholder. If any request throws, the
                    // exception is only logged and the placeholder stays.
                    this.labelServerAbout.Invoke((MethodInvoker)(() =>
                    {
                        this.labelServerAbout.Text = about.ToString();
                    }));
                }
            }
            catch (Exception exp)
            {
                Tools.LogException(exp, "error getting server version");
            }
        }

        private string GetUSMAbout()
        {
            try
            {
                // Logs in to the USM endpoint with the sync user's credentials to read version
                // fields from the login response, then logs out again.
                string usmURL = Globals.OXSync.ServerURL;
                if (!string.IsNullOrEmpty(usmURL))
                {
                    // Trailing slashes are trimmed so that appending /login or /logout gives a
                    // single separator.
                    usmURL = usmURL.TrimEnd('/');

                    Public.Ajax.HttpClient client = new Public.Ajax.HttpClient(Public.Ajax.ConnectionSettings.Default);

                    Dictionary<string, object> loginData = new Dictionary<string, object>();
                    loginData["user"] = Globals.OXSync.User;
                    loginData["password"] = Globals.OXSync.Password;
                    // A fresh GUID is sent as the device id on every call.
                    loginData["device"] = Guid.NewGuid().ToString();

                    string usmLoginResponse = client.Put(string.Format("{0}/login", usmURL), null, JsonFx.Json.JsonWriter.Serialize(loginData));

                    if (null == usmLoginResponse)
                    {
                        // A null response, a body that cannot be parsed, or a missing data object
                        // throws, and the catch below turns that into the not-available text.
                        throw new ApplicationException("Unable get response from usm login request");
                    }

                    var usmLoginResponseJson = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(usmLoginResponse);

                    if (null == usmLoginResponseJson)
                    {
                        throw new ApplicationException("Unable to deserialize response");
                    }

                    var usmLoginResponseData = usmLoginResponseJson["data"] as Dictionary<string, object>;

                    if (null == usmLoginResponseData)
                    {
                        throw new ApplicationException("Unable to get data from response");
                    }

                    // Indexing the dictionary throws when a key is absent, so a response lacking
                    // any of these six keys also ends in the not-available text. A value that is
                    // present but not a string becomes null through as.
                    string sessionID = usmLoginResponseData["sessionid"] as string;
                    string usmVersion = usmLoginResponseData["usmVersion"] as string;
                    string usmBuild = usmLoginResponseData["usmBuild"] as string;
                    string usmJSONVersion = usmLoginResponseData["usmJSONVersion"] as string;
                    string usmJSONBuild = usmLoginResponseData["usmJSONBuild"] as string;
                    object version = usmLoginResponseData["version"];

                    // The session is closed only when the login returned a session id, and the
                    // logout response is not checked.
                    if (null != sessionID)
                    {
                        Dictionary<string, object> usmLogoutData = new Dictionary<string, object>();
                        usmLogoutData["sessionid"] = sessionID;
                        usmLogoutData["endSynchronization"] = true;

                        client.Put(string.Format("{0}/logout", usmURL), null, JsonFx.Json.JsonWriter.Serialize(usmLogoutData));
                    }

                    // Both version fields must be present. Build fields may be null and then
                    // format as empty. The results are stored in Globals.USMAbout and
                    // Globals.USMVersion as well as returned.
                    if (null != usmVersion && null != usmJSONVersion)
                    {
                        Globals.USMAbout = string.Format("USM Version {0} Build {1}, USM JSON Version {2} Build {3}", usmVersion, usmBuild, usmJSONVersion, usmJSONBuild);
                        Globals.USMVersion = string.Format("{0} Build {1}", usmVersion, usmBuild);

                        return Globals.USMAbout;
                    }
                }
            }
            catch (Exception exp)
            {
                Tools.LogException(exp, "error getting usm version");
            }

            return Properties.Resources.NotAvailable;
        }

        private void linkLabelCopyToClipboard_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            StringBuilder about = new StringBuilder();

            // Copies the four sections of the about page as plain text separated by blank lines;
            // passing true keeps the data on the clipboard after the application exits.
            about.AppendLine(this.labelAboutOXtender.Text);
            about.AppendLine();
            about.AppendLine(this.labelAddInTitle.Text);
            about.AppendLine(this.labelAddInAbout.Text);
            about.AppendLine();
            about.AppendLine(this.labelProviderTitle.Text);
            about.AppendLine(this.labelProviderAbout.Text);
            about.AppendLine();
            about.AppendLine(this.labelServerTitle.Text);
            about.AppendLine(this.labelServerAbout.Text);

            Clipboard.SetDataObject(about.ToString(), true);
        }
        #endregion About page
        #region Feedback page
        private void InitFeedbackPage()
        {
            this.labelFeedbackExplanation.Text = string.Format(Properties.Resources.FeedbackExplanation, Configuration.Settings.ProductName);

            try
            {
                // Add-in logs are offered only if one of the two configured log paths exists after
                // environment variables are expanded. Otherwise the checkbox is unchecked and
                // disabled, so the send step skips those logs.
                bool logfilesAvailable =
                    (
                        !string.IsNullOrEmpty(Configuration.Settings.LogTextFile) &&
                        System.IO.File.Exists(Environment.ExpandEnvironmentVariables(Configuration.Settings.LogTextFile))
                    ) ||
                    (
                        !string.IsNullOrEmpty(Configuration.Settings.LogTextFileCOM) &&
                        System.IO.File.Exists(Environment.ExpandEnvironmentVariables(Configuration.Settings.LogTextFileCOM))
                    );

                this.checkBzenreNorLogfiles.Checked = logfilesAvailable;
                this.checkBzenreNorLogfiles.Enabled = logfilesAvailable;
            }
            catch (Exception exp)
            {
                Utils.ShowException(exp, "Error getting logfile information");
            }

            try
            {
                bool hasLogfiles = false;
                if (!string.IsNullOrEmpty(this.providerSettings.File))
                {
                    // Provider logs are found by prefix in the folder of the configured file: a
                    // file named prov.log matches prov.log itself and any name beginning with it,
                    // such as prov.log.1.
                    string[] files = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(this.providerSettings.File), string.Format("{0}*", System.IO.Path.GetFileName(this.providerSettings.File)));
                    hasLogfiles = (null != files && 0 < files.Length);
                }

                this.checkBoxProviderLogfiles.Checked = hasLogfiles;
                this.checkBoxProviderLogfiles.Enabled = hasLogfiles;
            }
            catch (Exception exp)
            {
                Utils.ShowException(exp, "Error getting logfile information");
            }

            // General information is always offered and preselected.
            this.checkBoxGeneralInformation.Enabled = true;
            this.checkBoxGeneralInformation.Checked = true;
        }

        /// <summary>
        /// Returns the path of a random, not yet existing directory under Tempath.
        /// </summary>
        /// <returns></returns>
        static private string GetRandomTempDirectory()
        {
            string randomPath = null;
            string tempPath = Path.GetTempPath();

            do
            {
                // Random names are generated until one does not exist as a file, and that
                // directory is then created. buttonSendFeedback_Click puts all zip and text files
                // for one feedback mail there, apart from other runs.
                randomPath = string.Format(@"{0}\{1}", tempPath, Path.GetRandomFileName());
            }
            while (File.Exists(randomPath));

            Directory.CreateDirectory(randomPath);

            return randomPath;
        }

        /// <summary>
        /// Attach a file to a mail item.
        /// </summary>
        /// <param name="attachments">Attachments from mail item.</param>
        /// <param name="fileName">File name (incl. path).</param>
        /// <param name="compress">True to compress (zip) attachment.</param>
        private void Attach(Attachments attachments, string fileName, bool compress)
        {
            try
            {
                // Does nothing for null attachments or an empty name. Environment variables in the
                // name are expanded before the existence check.
                if (null != attachments && !string.IsNullOrEmpty(fileName))
                {
                    string expandedFileName = Environment.ExpandEnvironmentVariables(fileName);

                    if (System.IO.File.Exists(expandedFileName))
                    {
                        if (compress)
                        {
                            List<string> files = new List<string>(1);

                            files.Add(expandedFileName);

                            // When compressing, the file is zipped into a new temp file and
                            // attached under the original file's name; errors are logged, not
                            // shown.
                            string tempFile = System.IO.Path.GetTempFileName();

                            Utils.WriteZipFile(files, tempFile);

                            attachments.Add(tempFile, OlAttachmentType.olByValue, Missing.Value, System.IO.Path.GetFileName(expandedFileName));
                        }
                        else
                        {
                            object att = expandedFileName;

                            // Uncompressed files are attached by path, with Outlook defaults for
                            // type, position and display name.
                            attachments.Add(att, Missing.Value, Missing.Value, Missing.Value);
                        }
                    }
                    else
                    {
                        Logger.Error("File {0} not found, unable to attach this file.", fileName);
                    }
                }
            }
            catch (Exception exp)
            {
                Tools.LogException(exp, "Error attaching file");
            }
        }

        private void buttonSendFeedback_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Outlook must be available to create the mail item; otherwise the error is shown
                // and the finally block still closes the dialog.
                if (null == Globals.Application)
                {
                    throw new ApplicationException("Unable to get Outlook application");
                }

                Microsoft.Office.Interop.Outlook.Application app = Globals.Application;

                // ComposedMail is set as soon as the item exists, so the caller gets it even if
                // later attachment steps fail. If creation fails, it stays null from Load.
                ComposedMail = (MailItem)app.CreateItem(OlItemType.olMailItem);

                ComposedMail.To = Configuration.Settings.FeedbackEMail;
                ComposedMail.Subject = ZenneNor.Configuration.Settings.ProductName;
                ComposedMail.Body = Properties.Resources.SupportEMailPlaceHolder;

                // useZips is set to true here, so each selected section is packed into one zip
                // inside tempDir before it is attached.
                bool useZips = true;
                string tempDir = GetRandomTempDirectory();

                //check addin logfiles
                if (this.checkBzenreNorLogfiles.Checked)
                {
                    // Each section has its own try block, so a failure in one is logged and the
                    // others are still attached.
                    try
                    {
                        List<string> filesAddInLog = LogfilesHelper.CollectLogfilesAddIn();

                        if (useZips)
                        {
                            string fileAddinZipped = string.Format(@"{0}\{1}", tempDir, "ZenreNor.zip");
                            Utils.WriteZipFile(filesAddInLog, fileAddinZipped);

                            ComposedMail.Attachments.Add(fileAddinZipped, OlAttachmentType.olByValue, Missing.Value, "ZenreNor.zip");
                        }
                        else
                        {
                            //-> attach logfiles
                            foreach (string file in filesAddInLog)
                            {
                                ComposedMail.Attachments.Add(file, OlAttachmentType.olByValue, Missing.Value, System.IO.Path.GetFileName(file));
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        Tools.LogException(exp, "Error adding addin logfiles");
                    }
                }

                //check provider logfiles
                if (this.checkBoxProviderLogfiles.Checked)
                {
                    try
                    {
                        List<string> filesProviderLog = LogfilesHelper.CollectLogfilesProvider();

                        if (useZips)
                        {
                            string fileProviderZipped = string.Format(@"{0}\{1}", tempDir, "oxstore.zip");
                            Utils.WriteZipFile(filesProviderLog, fileProviderZipped);
                            ComposedMail.Attachments.Add(fileProviderZipped, OlAttachmentType.olByValue, Missing.Value, "oxstore.zip");

                        }
                        else
                        {
                            //-> attach logfiles
                            foreach (string file in filesProviderLog)
                            {
                                ComposedMail.Attachments.Add(file, OlAttachmentType.olByValue, Missing.Value, System.IO.Path.GetFileName(file));
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        Tools.LogException(exp, "Error adding provider logfiles");
                    }
                }

                //check general informations
                if (this.checkBoxGeneralInformation.Checked)
                {
                    try
                    {
                        // System information is first written as sysinfo.txt in tempDir and then
                        // zipped next to it.
                        string filename = string.Format(@"{0}\sysinfo.txt", tempDir);
                        File.WriteAllText(filename, SysInfo.GetInfo());

                        if (useZips)
                        {
                            List<string> files = new List<string>();
                            files.Add(filename);
                            string fileInfoZipped = string.Format(@"{0}\{1}", tempDir, "sysinfo.txt.zip");
                            Utils.WriteZipFile(files, fileInfoZipped);
                            ComposedMail.Attachments.Add(fileInfoZipped, OlAttachmentType.olByValue, Missing.Value, "sysinfo.txt.zip");                        
                        }
                        else
                        {
                            ComposedMail.Attachments.Add(filename, OlAttachmentType.olByValue, Missing.Value, "sysinfo.txt");
                        }

                    }
                    catch (Exception exp)
                    {
                        Tools.LogException(exp, "Error adding system info");
                    }
                }
            }
            catch (Exception exp)
            {
                Utils.ShowException(exp);
            }
            finally
            {
                // The dialog closes whether or not composing succeeded, and the cursor is reset to
                // the default rather than to a saved cursor.
                Close();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion Feedback page

        #region Debug page
        private void InitDebugPage()
        {
            // Fills the read-only text box once; the copy link later copies exactly this text.
            try
            {
                // Get system information
                this.textBoxSystemInformation.Text = SysInfo.GetInfo();
            }
            catch (Exception exp)
            {
                Utils.ShowException(exp, "Error initializing debug page");
            }
        }

        private void linkLabelCopySysemInformation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passing true keeps the copied text on the clipboard after the application exits.
            Clipboard.SetDataObject(this.textBoxSystemInformation.Text, true);
        }
        #endregion Debug page

        #region Sync issues page

        private void InitSyncIssuesPage()
        {
            Cursor savedCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // Entries are anchored top, left and right, so they widen with the page while keeping
            // their vertical positions.
            AnchorStyles anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.SuspendLayout();
            try
            {
                // Each dictionary pair, a call and its result, becomes one HandledErrorControl.
                Dictionary<ZenneNor.AddInCall.ErrorDialogCall, ZenneNor.AddInCall.ErrorDialogResult> errors = ZenneNor.AddInUI.HandledErrors.Get();


                // Controls are stacked downward from top 10 and left 6, with a width of the page
                // width minus 21. A 2-pixel 3D line comes before every entry except the first. For
                // two entries 80 pixels high, the first sits at 10, the line at 90 and the second
                // at 92.
                int top = 10,  left = 6;
                int width = tabPageSyncIssues.Width - 21;
                int i = 0;
                foreach (var error in errors)
                {
                    if (i > 0)
                    {
                        var hline = new Label();
                        hline.Anchor = anchor;
                        hline.Text = string.Empty;
                        hline.BorderStyle = BorderStyle.Fixed3D;
                        hline.Width = width;
                        hline.Height = 2;
                        hline.Left = left;
                        hline.Top = top;
                        top += hline.Height;
                        this.tabPageSyncIssues.Controls.Add(hline);
                    }

                    HandledErrorControl control = new HandledErrorControl(error);
                    control.Anchor = anchor;
                    control.Width = width;
                    control.Left = left;
                    control.Top = top;
                    top += control.Height;
                    this.tabPageSyncIssues.Controls.Add(control);            
                    i++;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; entries added before the failure stay on the page.
                Tools.LogException(ex, "error initializing sync issues page");
            }
            finally
            {
                this.ResumeLayout();
                Cursor.Current = savedCursor;
            }
        }

        #endregion

        #region Outlook folder navigation related methods

        /// <summary>
        /// Maps an Outlook folder to its UUID through the sync component, using the folder's
        /// EntryID.
        /// </summary>
        public string GetUUIDFromFolder(MAPIFolder folder)
        {
            return Globals.OXSync.GetUUIDFromEID(folder.EntryID);
        }

        public bool IsFolderIgnored(MAPIFolder folder)
        {
            // Asks the sync component whether the folder with this EntryID is ignored.
            return Globals.OXSync.IsIgnoredFolder(folder.EntryID);
        }
        #endregion

        private void groupBoxPolling_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Set once the personal data warning has been shown, or when it is not needed because a
        /// level above 1 was already stored. Nothing resets it, so the warning appears at most once
        /// per dialog.
        /// </summary>
        protected bool hintPersonalData;

        private void comboBoxLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox thisCombobox = (ComboBox)sender;
            // The first selection of an index above 1 shows the WarningPersonalData message; later
            // selections stay silent.
            if (thisCombobox.SelectedIndex > 1 && !hintPersonalData)
            {
                hintPersonalData = true;
                MessageBox.Show(Properties.Resources.WarningPersonalData, Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
