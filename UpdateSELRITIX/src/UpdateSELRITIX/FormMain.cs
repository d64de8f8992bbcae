/*
 * Runs a single add-in update as a chain of stages driven from the UI thread. On load it picks the
 * log folder from the registry or the program folder, logs the command line with the password and
 * MD5 masked, and creates the web client. Once the form is shown, three background workers and an
 * asynchronous download run in turn: argument parsing fills info, Outlook is closed, the MSI is
 * downloaded and checked against an MD5, and it is then installed. Each completion handler starts
 * the next stage only if stopUpdating is still false, and stage tells the cancel button which
 * running step to interrupt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net;
using System.Security.Cryptography;

using Microsoft.Win32;

using ZenneNor;
using MeldaTo;
using MeldaTo.OX;

namespace UpdateSELRITIX
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Takes the window handle as an int, so FormMain_Shown passes Handle.ToInt32().
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int SetForegroundWindow(int hWnd);

        [DllImport("User32.DLL")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        const int SW_SHOW = 5;
        const int SW_MINIMIZE = 6;
        /// <summary>
        /// ShowWindow command value passed in FormMain_Shown so a minimized window is restored
        /// before it is brought to the front.
        /// </summary>
        const int SW_RESTORE = 9;
        
        /// <summary>
        /// Filled in FormMain_Load and read by bwProcessArgs_DoWork; as returned by
        /// Environment.GetCommandLineArgs, the first element is the program path.
        /// </summary>
        private string[] commandLineArgs = null;
        /// <summary>
        /// Assigned through the out parameter of ProcessArgs on the worker thread; the later stages
        /// read its product name, URL, credentials, MD5 and profile name.
        /// </summary>
        private MeldaTo.MeldaToInformation info;

        private BackgroundWorker bwProcessArgs;
        private BackgroundWorker bwCloseOutlook;
        private BackgroundWorker bwInstallMSI;

        /// <summary>
        /// Both log paths are set in FormMain_Load and opened by the two link labels.
        /// </summary>
        private string logFile = null;
        private string msiLogFile = null;
        /// <summary>
        /// The updater's own file version, sent as the version parameter of the download request.
        /// </summary>
        private string version = null;
        /// <summary>
        /// Temp-folder path of the downloaded MSI, used by the MD5 check and by ExecuteMSI.
        /// </summary>
        private string downloadPath = null;

        /// <summary>
        /// Sent as the client and agent query parameters of the download URL.
        /// </summary>
        private string clientName = @"com.zennenor.updater.selritix";
        private string agentName = "ZenneNor .NET HTTP Client";
        /// <summary>
        /// Created in FormMain_Load; DownloadMSI attaches its handlers, and buttonCancel_Click
        /// cancels it during the Download stage.
        /// </summary>
        private WebClient client = null;

        /// <summary>
        /// Set only by buttonCancel_Click; every stage checks it before starting the next one.
        /// </summary>
        private bool stopUpdating = false;

        private enum UpdateStage
        {
            Download,
            Installing,
            ClosingOutlook
        };

        /// <summary>
        /// Before the first assignment the field holds Download, the enum's first value; in the
        /// Installing stage a cancel only sets stopUpdating.
        /// </summary>
        private UpdateStage stage;

        public FormMain()
        {
            InitializeComponent();
            Logger.Info("Starting update process...");
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // determine logging location
            // the add-in keeps DataDir under its own key; without that key the log goes beside the updater
            RegistryKey mainKey = Registry.CurrentUser.OpenSubKey(ZenneNor.Configuration.Config.GetDefaults().RegistryKey);
            // Null when the key is missing or DataDir is not a string value.
            string oxDataDir = mainKey == null ? null : mainKey.GetValue("DataDir") as string;

            if (!String.IsNullOrEmpty(oxDataDir))
            {
                logFile = Path.Combine(oxDataDir, "ZenreNorUpdate.log");
                msiLogFile = Path.Combine(oxDataDir, "ZenreNorUpdateMSI.log");
            }
            else
            {
                logFile = Path.Combine(Application.StartupPath, "ZenreNorUpdate.log");
                msiLogFile = Path.Combine(Application.StartupPath, "ZenreNorUpdateMSI.log");
            }

            // Closed only after DataDir has been read, because the value is needed first.
            if (mainKey != null)
                mainKey.Close();

            try
            {
                Logger.Init(TraceLevel.Verbose, true, logFile, false);
                Logger.Info("Logger initialized with path: {0}", logFile);
            }
            catch (Exception ex)
            {
                // Any logger failure is rethrown from the Load handler, so no update stage is
                // started.
                throw new ApplicationException(String.Format("Unable to initialize Logger: {0}", ex.Message));
            }


            try
            {
                Logger.Info("Getting command line arguments...");
                this.commandLineArgs = Environment.GetCommandLineArgs();
                // Joining with commas lets the regex find the password by its position between
                // neighbouring arguments.
                string args = string.Join(",", commandLineArgs);

                // parse passwords or md5s out of the log
                int pwIndex = Regex.Match(args, ".+,-password,(?<password>.+?),-downloadurl.+").Groups["password"].Index;
                int pwLength = Regex.Match(args, ".+,-password,(?<password>.+?),-downloadurl.+").Groups["password"].Length;
                args = args.Remove(pwIndex, pwLength);
                args = args.Insert(pwIndex, "***");
                
                // Everything after "-md5," up to the end is masked, including any arguments after
                // it; if "-md5," is missing, IndexOf gives -1, so the index is 4, the length is
                // Length - 4, and only the first four characters are kept before "***".
                int md5Index = args.IndexOf("-md5,") + 5;
                int md5Length = args.Length - args.IndexOf("-md5,") - 5;
                args = args.Remove(md5Index, md5Length);
                args = args.Insert(md5Index, "***");

                Logger.Info("Command line arguments are: {0}", args);
            }
            catch (Exception ex)
            {
                // Any failure while reading or masking the arguments ends the Load handler with an
                // ApplicationException.
                throw new ApplicationException(String.Format("Unable to get command line arguments: {0}", ex.Message));
            }

            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            this.version = fvi.FileVersion;

            this.client = new WebClient();
        }

        private void FormMain_Shown(object sender, EventArgs e)
        {
            // The workers are created here and not in Load, so the form is already visible when
            // the first stage starts; their completion handlers update the form controls.
            bwProcessArgs = new BackgroundWorker();
            bwProcessArgs.DoWork += new DoWorkEventHandler(bwProcessArgs_DoWork);
            bwProcessArgs.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwProcessArgs_RunWorkerCompleted);

            bwCloseOutlook = new BackgroundWorker();
            bwCloseOutlook.DoWork += new DoWorkEventHandler(bwCloseOutlook_DoWork);
            bwCloseOutlook.WorkerSupportsCancellation = true;
            bwCloseOutlook.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwCloseOutlook_RunWorkerCompleted);

            bwInstallMSI = new BackgroundWorker();
            bwInstallMSI.DoWork += new DoWorkEventHandler(bwInstallMSI_DoWork);
            bwInstallMSI.WorkerSupportsCancellation = true;
            bwInstallMSI.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwInstallMSI_RunWorkerCompleted);

            // Restore first, then bring to the front, so a minimized updater window becomes
            // visible to the user.
            ShowWindow(this.Handle, SW_RESTORE);
            SetForegroundWindow(this.Handle.ToInt32());

            if (!stopUpdating)
            {
                try
                {
                    Logger.Info("About to process command line arguments...");
                    this.labelStatus.Text = Properties.Resources.INFO_PROCESSING_ARGS;
                    // Only this worker is started here; each later stage is started by the
                    // completion handler of the stage before it.
                    this.bwProcessArgs.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error("Error running bwProcessArgs: {0}", ex.Message);
                }
            }
            else
            {
                this.labelStatus.Text = Properties.Resources.UPDATE_ABORTED;
                this.buttonCancel.Visible = false;
            }
        }

        private void bwProcessArgs_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Text = this.info.ProductName + " - Update";

            if (e.Error == null)
            {
                // Convert.ToBoolean(null) is false, so a worker that skipped parsing because of a
                // cancel lands in the error branch below.
                if (Convert.ToBoolean(e.Result) == true)
                {
                    Logger.Info("About to close Outlook...");
                    this.labelStatus.Text = Properties.Resources.INFO_CLOSING_OUTLOOK;
                    // The stage is set before the worker starts, so a cancel during this step sets
                    // the Outlook stop flag.
                    this.stage = UpdateStage.ClosingOutlook; 
                    this.bwCloseOutlook.RunWorkerAsync();
                }
                else
                {
                    Logger.Error("Processing command line arguments returns with result false");
                    // The line break passed as {0} separates the error text from the note about
                    // further details.
                    this.labelStatus.Text = string.Format(Properties.Resources.ERROR_ARGUMENTS_MISSING + "{0}" + Properties.Resources.ERROR_FURTHER_DETAILS, "\r\n");
                    this.linkLabelUpdateLog.Visible = true;
                    this.buttonCancel.Visible = false;
                }
            }
            else
            {
                Logger.Error("Processing command line arguments returns with error: {0}", e.Error.Message);
                this.labelStatus.Text = string.Format(Properties.Resources.ERROR_ARGUMENTS_MISSING + "{0}" + Properties.Resources.ERROR_FURTHER_DETAILS, "\r\n");
                this.linkLabelUpdateLog.Visible = true;
                this.buttonCancel.Visible = false;
            }
        }

        private void bwCloseOutlook_DoWork(object sender, DoWorkEventArgs e)
        {
            Logger.Info("Start closing Outlook...");
            // The result is read as a boolean by the completion handler; false means Outlook was
            // not closed.
            e.Result = OutlookTools.CloseOutlook(Properties.Resources.WARNING_OUTLOOK_STILL_OPEN, info.ProductName);
        }

        private void bwCloseOutlook_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A false result is split further down: with stopUpdating set it counts as a user
                // abort, otherwise as a failure.
                if (Convert.ToBoolean(e.Result) == true)
                {
                    Logger.Info("Outlook closed sucessfully.");

                    // This text is replaced by the abort message if the user cancelled in the
                    // meantime.
                    this.labelStatus.Text = Properties.Resources.INFO_DOWNLOAD_MSI;

                    if (!this.stopUpdating)
                    {
                        this.stage = UpdateStage.Download;
                        DownloadMSI();
                    }
                    else
                    {
                        this.labelStatus.Text = Properties.Resources.UPDATE_ABORTED;
                        this.buttonCancel.Visible = false;
                    }
                }
                else
                {
                    if (this.stopUpdating)
                    {
                        Logger.Info("Closing Outlook cancelled");
                        this.labelStatus.Text = Properties.Resources.UPDATE_ABORTED;
                        this.buttonCancel.Visible = false;
                    }
                    else
                    {
                        Logger.Error("Closing Outlook failed");
                        this.labelStatus.Text = string.Format(Properties.Resources.ERROR_CLOSING_OUTLOOK + "{0}" + Properties.Resources.ERROR_FURTHER_DETAILS, "\r\n");
                    }
                    this.linkLabelUpdateLog.Visible = true;
                    this.buttonCancel.Visible = false;
                }
            }
            else
            {
                Logger.Error("Closing Outlook failed with error: {0}", e.Error.Message);
                this.labelStatus.Text = string.Format(Properties.Resources.ERROR_CLOSING_OUTLOOK + "{0}" + Properties.Resources.ERROR_FURTHER_DETAILS, "\r\n");
                this.linkLabelUpdateLog.Visible = true;
                this.buttonCancel.Visible = false;
            }
        }

        private void bwProcessArgs_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!this.stopUpdating)
            {
                // info is written on the worker thread and read only in the completion handler,
                // which runs after DoWork has finished.
                e.Result = MeldaToTools.ProcessArgs(commandLineArgs, out this.info);
            }
            else
            {
                // No Result is set on this path, so the completion handler reads null.
                this.labelStatus.Text = Properties.Resources.UPDATE_ABORTED;
                this.buttonCancel.Visible = false;
            }
        }

        private void bwInstallMSI_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!this.stopUpdating)
            {
                // The argument is the MSI property string built in client_DownloadFileCompleted;
                // the result is read as an installer exit code.
                e.Result = MeldaToTools.ExecuteMSI(downloadPath, msiLogFile, e.Argument.ToString());
            }
            else
            {
                // Result stays null here, which the completion handler maps to exit code -1.
                this.labelStatus.Text = Properties.Resources.UPDATE_ABORTED;
                this.buttonCancel.Visible = false;
            }
        }

        private void bwInstallMSI_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed worker has no result (reading it throws) and an aborted one leaves it null;
            // msiexec that cannot be started gives its system error code.
            Win32Exception startError = e.Error as Win32Exception;
            // Result 0 gives 0 (success); a Win32Exception with native code 2 gives 2; any other
            // error or a null result gives -1.
            int exitCode = (e.Error == null && e.Result != null) ? Convert.ToInt32(e.Result) : (startError != null ? startError.NativeErrorCode : -1);
            if (exitCode == 0)
            {
                Logger.Info("Installtion was sucessful...");
                this.labelStatus.Text = Properties.Resources.INFO_INSTALLATION_SUCCESSFUL;

                // The chained assignment hides both log links and the cancel button in one step.
                this.linkLabelUpdateLog.Visible = this.linkLabelMSILog.Visible = this.buttonCancel.Visible = false;

                // buttonOK_Click restarts Outlook only while this box is visible, which happens
                // only on success.
                this.checkBoxRestart.Visible = true;
            }
            else
            {
                Logger.Error("Installation failed with error code {0}: {1}", exitCode, OutlookTools.GetSystemMessage(exitCode));
                // Both {0} and {2} are line breaks, and {1} is the system message text for the
                // exit code.
                this.labelStatus.Text = string.Format(Properties.Resources.ERROR_INSTALLING_MSI + "{2}" + Properties.Resources.ERROR_FURTHER_DETAILS, "\r\n", OutlookTools.GetSystemMessage(exitCode), "\r\n");

                this.linkLabelUpdateLog.Visible = this.linkLabelMSILog.Visible = true;
                this.buttonCancel.Visible = false;
            }

            // Both branches leave the bar full and stop the marquee started before installation.
            this.progressBarMain.Style = ProgressBarStyle.Blocks;
            this.progressBarMain.Value = 100;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The flag is set before the switch, so stages that have not started yet also see the
            // cancel.
            this.stopUpdating = true;

            switch (stage)
            {
                case UpdateStage.Download:
                    // CancelAsync ends the download with Cancelled set, which
                    // client_DownloadFileCompleted reports as an abort.
                    this.client.CancelAsync();
                    break;

                case UpdateStage.ClosingOutlook:
                    // A static flag on OutlookTools, not on this form, so it reaches the closing
                    // step running on the worker thread.
                    OutlookTools.stopClosingOutlook = true;
                    break;
            }
        }

        private void linkLabelUpdateLog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The log path is handed to Process.Start, which opens the file and not an executable.
            Process.Start(logFile);
        }

        private void linkLabelMSILog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(msiLogFile);
        }

        private void DownloadMSI()
        {
            Uri downloadUri;

            Logger.Info("About to download {0}", info.DownloadUrl);
            // The credentials from the command line are used both for the download and, below, as
            // MSI properties.
            this.client.Credentials = new NetworkCredential(info.Username, info.Password);
            // The handlers are attached on each call and detached in the finally block of
            // client_DownloadFileCompleted.
            this.client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            this.client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);

            // The three values are appended as a query string to the given URL.
            downloadUri = new Uri(string.Format("{0}?client={1}&version={2}&agent={3}", info.DownloadUrl, clientName, version, agentName));
            // The file name is taken from the last path part of the URL, so ".../Setup.msi" is
            // saved as Setup.msi in the temp folder.
            this.downloadPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(info.DownloadUrl));
            Logger.Info("Download path is {0}", downloadPath);

            Logger.Info("Start downloading...");
            if (!stopUpdating)
                this.client.DownloadFileAsync(downloadUri, downloadPath);
            else
            {
                this.labelStatus.Text = Properties.Resources.UPDATE_ABORTED;
                this.buttonCancel.Visible = false;
            }
        }


        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
           try
            {
                // A cancelled download is reported as an abort before Error is looked at.
                if (e.Cancelled)
                {
                    Logger.Error("MSI download interrupted by user...");
                    this.labelStatus.Text = string.Format(Properties.Resources.DOWNLOAD_ABORTED);
                    this.buttonCancel.Visible = false;
                    this.linkLabelUpdateLog.Visible = true;
                }
                else
                {
                    this.progressBarMain.Value = 100;

                    if (e.Error == null)
                    {
                        Logger.Info("Sucessfully downloaded MSI...");

                        // The installer runs only if the file hash matches; an empty expected MD5
                        // skips the check.
                        if (!MatchesMD5(downloadPath, info.MD5))
                        {
                            Logger.Error("Error downloading MSI: MD5 checksum of {0} does not match", downloadPath);
                            this.labelStatus.Text = string.Format(Properties.Resources.ERROR_DOWNLOADING_MSI + "{0}" + Properties.Resources.ERROR_FURTHER_DETAILS, "\r\n");
                            this.linkLabelUpdateLog.Visible = true;
                            this.buttonCancel.Visible = false;
                            return;
                        }

                        Logger.Info("Executing Installation...");
                        this.labelStatus.Text = Properties.Resources.INFO_INSTALLING_MSI;
                        // Refresh repaints the label at once, because the next steps still run on
                        // the UI thread.
                        this.labelStatus.Refresh();
                        Uri serverUri = new Uri(info.DownloadUrl);
                        // Only scheme and host are kept, so any port and path in the URL are
                        // dropped from the server value.
                        string server = string.Format("{0}://{1}", serverUri.Scheme, serverUri.Host);
                        // Each value is wrapped in double quotes so it stays one property value on
                        // the installer command line.
                        string args = string.Format("OX_CREATEPROFILE=0 OX_SERVERURL=\"{0}\" OX_USERNAME=\"{1}\" OX_PASSWORD=\"{2}\"", server, info.Username, info.Password);
                        // Marquee style is used because the installer reports no progress to this
                        // form.
                        this.progressBarMain.Style = ProgressBarStyle.Marquee;
                        this.progressBarMain.Refresh();

                        if (!this.stopUpdating)
                        {
                            // With this stage a cancel only sets stopUpdating; the running
                            // installer is not interrupted.
                            this.stage = UpdateStage.Installing;
                            this.bwInstallMSI.RunWorkerAsync(args);
                        }
                        else
                        {
                            this.labelStatus.Text = Properties.Resources.UPDATE_ABORTED;
                            this.buttonCancel.Visible = false;
                        }
                    }
                    else
                    {
                        Logger.Error("Error downloading MSI: {0}", e.Error.Message);
                        this.labelStatus.Text = string.Format(Properties.Resources.ERROR_DOWNLOADING_MSI + "{0}" + Properties.Resources.ERROR_FURTHER_DETAILS, "\r\n");
                        this.linkLabelUpdateLog.Visible = true;
                        this.buttonCancel.Visible = false;
                    }
                }
            }
            finally
            {
                // Unsubscribe, if something goes wrong and the process gets called twice
                this.client.DownloadProgressChanged -= new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
                // Removal matches by method and target, so these new delegate instances detach the
                // ones added in DownloadMSI.
                this.client.DownloadFileCompleted -= new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            }

        }

        /// <summary>
        /// Hashes the whole file, writes the bytes as hex without dashes, and compares them to the
        /// trimmed expected value ignoring case; bytes AB 01 give "AB-01", then "AB01", which
        /// matches "ab01 ". Null or empty expected returns true, and a file that cannot be opened
        /// throws to the caller.
        /// </summary>
        private static bool MatchesMD5(string path, string expected)
        {
            if (String.IsNullOrEmpty(expected))
                return true;

            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(path))
            {
                string actual = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
                return String.Equals(actual, expected.Trim(), StringComparison.OrdinalIgnoreCase);
            }
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The percentage from WebClient is written straight into the bar, whose maximum is
            // reached at 100.
            this.progressBarMain.Value = e.ProgressPercentage;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Visible is checked as well, so Outlook is started only after a successful install
            // shown with the restart option.
            if (this.checkBoxRestart.Checked && this.checkBoxRestart.Visible)
                OutlookTools.StartOutlook(this.info.ProfileName);

            Application.Exit();
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a Windows shutdown is refused; every other close reason closes the form.
            if (e.CloseReason == CloseReason.WindowsShutDown)
                e.Cancel = true;
        }
    }
}
