/*
 * Builds a plain-text diagnostic report and writes it to sysinfo.txt in the data directory. The
 * report covers the process environment, the running Outlook and its COM add-ins, add-in and
 * provider settings, selected registry keys, server and USM versions, and the Outlook profile's
 * folder tree. GetInfo() creates and wires a BackgroundWorker, then calls GetInfo(bool), which
 * fills one shared StringBuilder section by section. It then starts the worker to append the
 * profile section while a modal wait dialog is shown. Because the worker starts last, the profile
 * section ends up after every other section, and the finished text is cached until a refresh is
 * requested.
 */
using JsonFx.Json;
using Microsoft.Win32;
using ZenneNor.Public;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using ZenneNor.Configuration;
using ZenneNor.Properties;
using ZenneNor.Forms;
using System.ComponentModel;
using ZenneNor.Public.Ajax;
using System.Windows.Threading;
using Settings = ZenneNor.Configuration.Settings;

namespace ZenneNor.Outlook
{
    public static class SysInfo
    {
        /// <summary>
        /// Cached report text; null until GetInfo(bool) first builds it, after which it is returned
        /// unchanged unless refresh is true.
        /// </summary>
        private static string sysInfo = null;
        /// <summary>
        /// Created and wired only in GetInfo(); GetInfo(bool) starts it and AppendFolders reads its
        /// cancellation flag, so GetInfo() must run before GetInfo(true) is used on its own.
        /// </summary>
        private static BackgroundWorker workerProfileInfo;
        /// <summary>
        /// Assigned in GetInfo(bool) just before it is shown; the completion handler sets its
        /// CloseForm flag.
        /// </summary>
        private static OXWaitDialog waitDialog;
        /// <summary>
        /// Shared between the calling thread and the worker: the synchronous sections write here
        /// first, and the worker then appends the profile section to the same instance.
        /// </summary>
        private static StringBuilder stringBuilder;

        /// <summary>
        /// Keys opened under HKEY_CURRENT_USER and dumped recursively by AppendRegistryInfo; a
        /// missing key is listed as "[not found]" rather than skipped.
        /// </summary>
        private static readonly string[] DEBUG_HKCU_NAMES = new string[] {
            @"SOFTWARE\ZenneNor",
            @"SOFTWARE\Classes\ZenreNor.Connect",
            @"SOFTWARE\Classes\CLSID\{D576A244-6649-453B-B434-892C10BA605E}",
            @"SOFTWARE\Microsoft\Office\Outlook\AddIns\ZenreNor.Connect",
            @"Software\Microsoft\Office\10.0\Outlook\Options\MSHTML\International",
            @"Software\Microsoft\Office\11.0\Outlook\Options\MSHTML\International",
            @"Software\Microsoft\Office\12.0\Outlook\Options\MSHTML\International",
            @"Software\Microsoft\Office\14.0\Outlook\Options\MSHTML\International",
            @"Software\Microsoft\Office\15.0\Outlook\Options\MSHTML\International",
            @"Software\Microsoft\Office\12.0\Outlook\Preferences",
            @"Software\Microsoft\Office\11.0\Outlook\Resiliency\DisabledItems",
            @"Software\Microsoft\Office\12.0\Outlook\Resiliency\DisabledItems",
            @"Software\Microsoft\Office\14.0\Outlook\Resiliency\DisabledItems",
            @"Software\Microsoft\Office\15.0\Outlook\Resiliency\DisabledItems",
            @"Software\Clients\Mail"
        };
        /// <summary>
        /// Keys opened under HKEY_LOCAL_MACHINE the same way, listed after the HKCU keys.
        /// </summary>
        private static readonly string[] DEBUG_HKLM_NAMES = new string[] {
            @"SOFTWARE\ZenneNor",
            @"SOFTWARE\Classes\ZenreNor.Connect",
            @"SOFTWARE\Classes\CLSID\{D576A244-6649-453B-B434-892C10BA605E}",
            @"Software\Clients\Mail",
            @"Software\Microsoft\Windows Messaging Subsystem\MSMapiApps",
            @"Software\Microsoft\Exchange\Client\Extensions"
        };

        /// <summary>
        /// The separator is always added, e.g. a DataDir of "C:\Data" gives "C:\Data\sysinfo.txt".
        /// </summary>
        public static string FileName {
            get {
                return string.Format("{0}\\sysinfo.txt", ZenneNor.Configuration.Settings.DataDir);
            }
        }

        /// <summary>
        /// Each call replaces the worker with a fresh one wired to the two handlers below, then
        /// returns the cached report or builds it on first use.
        /// </summary>
        public static string GetInfo() {
            workerProfileInfo = new BackgroundWorker();
            workerProfileInfo.WorkerSupportsCancellation = true;
            workerProfileInfo.DoWork += new DoWorkEventHandler(workerProfileInfo_DoWork);
            workerProfileInfo.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workerProfileInfo_RunWorkerCompleted);
            return GetInfo(false);
        }

        /// <summary>
        /// Raised after DoWork returns, whether it finished or stopped after cancellation, and
        /// signals the wait dialog through its CloseForm flag.
        /// </summary>
        private static void workerProfileInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            waitDialog.CloseForm = true;
        }

        /// <summary>
        /// Runs on the worker thread and writes into the shared stringBuilder field, after
        /// everything the synchronous sections already appended.
        /// </summary>
        private static void workerProfileInfo_DoWork(object sender, DoWorkEventArgs e) {
            SysInfo.AppendProfileInfo(stringBuilder);
        }

        public static string GetInfo(bool refresh) { 
            // Rebuilds from scratch into a new StringBuilder when a refresh is forced or nothing
            // has been cached yet.
            if(refresh || sysInfo == null) {
                stringBuilder = new StringBuilder();

                // Each section method catches its own exceptions, so this catch mainly covers
                // starting the worker and showing the dialog.
                try {
                    AppendEnvironmentInfo(stringBuilder);
                    AppendOutlookInfo(stringBuilder);
                    AppendAddinSettingsInfo(stringBuilder);
                    AppendProviderSettingsInfo(stringBuilder);
                    AppendRegistryInfo(stringBuilder);
                    AppendServerAndUSMInfo(stringBuilder);

                    // start profile checker
                    workerProfileInfo.RunWorkerAsync();
                    
                    // The modal dialog holds this thread while the worker walks the folders;
                    // Cancel asks the worker to stop, which AppendFolders checks on each entry.
                    waitDialog = new ZenneNor.Forms.OXWaitDialog();
                    if (waitDialog.ShowDialog() == DialogResult.Cancel)
                    {
                        workerProfileInfo.CancelAsync();
                    }

                } catch(Exception ex) {
                    Tools.LogException(ex, "error collecting system information");
                }

                // Whatever was appended is cached and saved even if an exception cut collection
                // short, so a partial report can be returned.
                sysInfo = stringBuilder.ToString().Trim();
                SaveInfo();
            }

            return sysInfo;
        }

        /// <summary>
        /// Writes collected data to sysinfo.txt inside the data directory
        /// </summary>
        private static void SaveInfo() {
            try
            {
                // Overwrites any earlier file; a failure is only logged, and the cached text is
                // still returned by GetInfo.
                System.IO.File.WriteAllText(FileName, sysInfo);
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error writing sysfon.txt file");
            }
        }

        /// <summary>
        /// Each key has its own try, so one unreadable key is logged and the remaining keys are
        /// still listed, with a blank line after every key.
        /// </summary>
        private static void AppendRegistryInfo(StringBuilder stringBuilder) {
            try
            {
                stringBuilder.AppendLine("---- Registry ----");
                stringBuilder.AppendLine();

                foreach (string key in DEBUG_HKCU_NAMES)
                {
                    try
                    {
                        RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key);
                        // OpenSubKey opens the key read-only and returns null for a missing key,
                        // which is reported instead of dumped.
                        if (rk == null)
                        {
                            stringBuilder.Append(@"HKCU\").Append(key).Append(" [not found]").AppendLine();
                        }
                        else
                        {
                            // Values are indented two spaces, and nested subkeys reuse that same
                            // indent rather than going deeper.
                            AppendSubkeys(ref stringBuilder, rk, 2);
                        }
                        stringBuilder.AppendLine();
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, String.Format("Error getting registry info for {0}", key));
                    }
                }

                foreach (string key in DEBUG_HKLM_NAMES)
                {
                    try
                    {
                        RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);
                        if (rk == null)
                        {
                            stringBuilder.Append(@"HKLM\").Append(key).Append(" [not found]").AppendLine();
                        }
                        else
                        {
                            AppendSubkeys(ref stringBuilder, rk, 2);
                        }
                        stringBuilder.AppendLine();
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, String.Format("Error getting registry info for {0}", key));
                    }
                }
                stringBuilder.AppendLine();
            } catch(Exception ex) {
                Tools.LogException(ex);
            }
        }

        /// <summary>
        /// Reports the provider DLL from the system directory, if present, and the MAPI provider
        /// settings; the file check and the settings load fail independently.
        /// </summary>
        private static void AppendProviderSettingsInfo(StringBuilder stringBuilder) {
            try
            {
                stringBuilder.AppendLine("---- Provider ----");
                stringBuilder.AppendLine();

                try
                {
                    // The path is built from Environment.SystemDirectory; when the file is absent,
                    // no DLL lines are written.
                    string sPath = System.IO.Path.Combine(System.Environment.SystemDirectory, @"sytenor32.dll");
                    if( System.IO.File.Exists(sPath))
                    {
                        stringBuilder.Append("Path: ").AppendLine(sPath);

                        FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(sPath);
                        if(fvi != null)
                        {
                            stringBuilder.Append("ProductName: ").AppendLine(fvi.ProductName);
                            stringBuilder.Append("Version: ").AppendLine(fvi.ProductVersion);
                        }
                    }
                }
                catch(Exception ex) {
                    Tools.LogException(ex, "Error getting provider info");
                }

                // Stays null if construction throws, so no settings lines are written; if only
                // Load throws, whatever values the object holds are still listed.
                ZenneNor.Configuration.MAPIProviderSettings mapiSettings = null;

                try
                {
                    mapiSettings = new ZenneNor.Configuration.MAPIProviderSettings();
                    mapiSettings.Load();
                }
                catch(Exception ex) {
                    Tools.LogException(ex, "Error getting provider settings");
                }

                if(mapiSettings != null)
                {
                    stringBuilder.Append(@"Append: ").AppendLine(mapiSettings.Append.ToString());
                    stringBuilder.Append("File: ").AppendLine(mapiSettings.File);
                    stringBuilder.Append("Level: ").AppendLine(mapiSettings.Level.ToString());
                    stringBuilder.Append("SyncMsgMax: ").AppendLine(mapiSettings.SyncMsgMax.ToString());
                }

                stringBuilder.AppendLine();
            } catch (Exception ex) {
                Tools.LogException(ex);
            }
        }

        /// <summary>
        /// Writes the add-in's assembly identity and its settings as "Name: value" lines.
        /// </summary>
        private static void AppendAddinSettingsInfo(StringBuilder stringBuilder) {
            try
            {
                stringBuilder.AppendLine("---- AddIn ----");
                stringBuilder.AppendLine();
                stringBuilder.Append("AssemblyName: ").AppendLine(AssemblyInfo.AssemblyName);
                stringBuilder.Append("AssemblyVersion: ").AppendLine(AssemblyInfo.AssemblyVersion);
                stringBuilder.Append("AddinPath: ").AppendLine(Settings.AddinPath);
                stringBuilder.Append("CommandBarVisible: ").AppendLine(Settings.CommandBarVisible.ToString());
                stringBuilder.Append("CultureOverride: ").AppendLine(Settings.CultureOverride);
                stringBuilder.Append("DisableIntegrityChecks: ").AppendLine(Settings.DisableIntegrityChecks.ToString());
                stringBuilder.Append("LogAutoFlush: ").AppendLine(Settings.LogAutoFlush.ToString());
                stringBuilder.Append("LogConsole: ").AppendLine(Settings.LogConsole.ToString());
                stringBuilder.Append("LogLevel: ").AppendLine(Settings.LogLevel.ToString());
                stringBuilder.Append("LogTextFile: ").AppendLine(Settings.LogTextFile);
                stringBuilder.Append("LogTextFileCOM: ").AppendLine(Settings.LogTextFileCOM);
                stringBuilder.Append("ProductName: ").AppendLine(Settings.ProductName);
                stringBuilder.Append("ProfileName: ").AppendLine(Settings.ProfileName);
                stringBuilder.Append("ServerURL: ").AppendLine(Settings.ServerURL);
                // Only whether a session id exists is shown: empty when there is none, a fixed
                // mask otherwise.
                stringBuilder.Append("SessionId: ").AppendLine(string.IsNullOrEmpty(global::ZenneNor.Public.Ajax.Settings.SessionId) ? "" : "********");
                stringBuilder.Append("ThemePath: ").AppendLine(Settings.ThemePath);
                stringBuilder.Append("UserID: ").AppendLine(Settings.UserID);
                stringBuilder.Append("Username: ").AppendLine(Settings.Username);

                stringBuilder.AppendLine();
            } catch (Exception ex) {
                Tools.LogException(ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread; with no Outlook application or session, the section holds
        /// only its heading and blank lines.
        /// </summary>
        private static void AppendProfileInfo(StringBuilder stringBuilder) {
            try
            {
                stringBuilder.AppendLine("---- Profile ----");
                stringBuilder.AppendLine();

                if (ZenreNor.Globals.Application != null && ZenreNor.Globals.Application.Session != null)
                {
                    Microsoft.Office.Interop.Outlook.NameSpace nameSpace = ZenreNor.Globals.Application.Session;

                    stringBuilder.Append("CurrentUser: ").AppendLine(nameSpace.CurrentUser.Name);
                    stringBuilder.Append("Offline: ").AppendLine(nameSpace.Offline.ToString());
                    stringBuilder.AppendLine();
                    stringBuilder.AppendLine("Folders:");
                    stringBuilder.AppendLine();
                    // Top-level stores start at a one-space indent, and AppendFolders adds tree
                    // connectors below it.
                    lock (nameSpace.Folders) AppendFolders(stringBuilder, nameSpace.Folders, " ");
                }
                stringBuilder.AppendLine();
            } catch(Exception ex) {
                Tools.LogException(ex);
            }
        }

        /// <summary>
        /// Draws the folder tree depth-first, one line per folder with name, entry id, default
        /// message class, item count, UUID and ignored flag.
        /// </summary>
        private static void AppendFolders(StringBuilder stringBuilder, Microsoft.Office.Interop.Outlook.Folders folders, string indent) {
            // Checked on every entry, including each recursive call, so after Cancel the sibling
            // loops already running still finish their lines but start no further subtrees.
            if (workerProfileInfo.CancellationPending) {
                return;
            }

            if (folders != null && 0 < folders.Count){
                try{
                    // The next item is fetched before the current one is written, so the loop
                    // knows whether the current folder is the last sibling and can pick its
                    // connector.
                    System.Collections.IEnumerator enumerator = folders.GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        bool gotNext = false;
                        do
                        {
                            Microsoft.Office.Interop.Outlook.MAPIFolder currentFolder = (Microsoft.Office.Interop.Outlook.MAPIFolder)enumerator.Current;
                            gotNext = enumerator.MoveNext();
                            stringBuilder.Append(indent);
                            string newIndent = indent;
                            // For example, siblings A and B at indent " " give " |- A" with
                            // children at " |  ", and " \- B" with children at "    ". Vertical
                            // bars therefore continue only under folders that have later siblings.
                            if (gotNext){
                                stringBuilder.Append("|- ");
                                newIndent += "|  ";
                            }
                            else{
                                stringBuilder.Append(@"\- ");
                                newIndent += "   ";
                            }

                            // Stays null if the lookup throws, which prints an empty UUID; without
                            // a UI dispatcher it is set to empty and no lookup is made.
                            string uuid = null;
                            try {
                                if (ZenreNor.Globals.dispatcherUI != null) {
                                    // The lookup is handed to Utils.InvokeUI rather than called
                                    // directly from this worker thread.
                                    Utils.InvokeUI(delegate()
                                    {
                                        uuid = ZenreNor.Globals.OXSync.GetUUIDFromEID(currentFolder.EntryID);
                                    });
                                } else {
                                    Logger.Info("DispatcherUI is null, can not retrieve UUID from folder");
                                    uuid = "";
                                }
                            } catch(Exception exc) {
                                Logger.Error("Error getting UUID from {0} : {1}", currentFolder.Name, exc.Message);
                            }
                            // Stays false when there is no UI dispatcher or the lookup throws.
                            bool ignored = false;
                            try {
                                if(ZenreNor.Globals.dispatcherUI != null) {
                                    Utils.InvokeUI(delegate() {
                                        ignored = ZenreNor.Globals.OXSync.IsIgnoredFolder(currentFolder.EntryID);
                                    });
                                } else {
                                    Logger.Info("DispatcherUI is null, can not retrieve ingnored information from folder");
                                }
                            } catch (Exception exc) {
                                Logger.Error("Error getting isIgnoredFolder from {0} : {1}", currentFolder.Name, exc.Message);
                            }
                            // A folder whose Items is null is counted as zero.
                            int iMessage = currentFolder.Items != null ? currentFolder.Items.Count : 0;
                            stringBuilder.Append(currentFolder.Name)
                                .Append(" {").Append(currentFolder.EntryID).Append("}")
                                .Append(" [").Append(currentFolder.DefaultMessageClass).Append("] (").Append(iMessage).Append(") ")
                                .Append("(UUID: ").Append(uuid).Append(") ")
                                .Append("Ignored: ").AppendLine(ignored.ToString());

                            // Recurses only when subfolders exist, passing the indent chosen above
                            // so the children line up under this folder's connector.
                            if (currentFolder.Folders != null && 0 < currentFolder.Folders.Count) {
                                lock (currentFolder.Folders) AppendFolders(stringBuilder, currentFolder.Folders, newIndent);
                            }
                        } while (gotNext);
                    }
                }
                catch (Exception exc) {
                    // An exception ends the rest of this folder level, but lines already written
                    // stay and the caller's loop continues with its next sibling.
                    Tools.LogException(exc);
                }
            }
        }
        
        /// <summary>
        /// Draws the same kind of tree without UUID or ignored data; isLast marks the final child,
        /// which gets "\-" and two spaces of indent instead of "|-" and "| ".
        /// </summary>
        private static void AppendFolder(StringBuilder stringBuilder, Microsoft.Office.Interop.Outlook.MAPIFolder folder, string indent, bool isLast) {
            if (folder != null)
            {
                try
                {
                    if (isLast)
                    {
                        stringBuilder.Append(@"\-");
                        indent = indent + "  ";
                    }
                    else
                    {
                        stringBuilder.Append("|-");
                        indent = indent + "| ";
                    }
                    int iMessage = folder.Items != null ? folder.Items.Count : 0;
                    stringBuilder.Append(folder.Name).Append(" [").Append(folder.DefaultMessageClass).Append("] (").Append(iMessage).AppendLine(")");
                }
                catch (System.Exception) { }

                if (folder.Folders != null && 0 < folder.Folders.Count)
                {
                    System.Collections.IEnumerator enumerator = folder.Folders.GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        bool gotNext = false;
                        do
                        {
                            Microsoft.Office.Interop.Outlook.MAPIFolder subFolder = (Microsoft.Office.Interop.Outlook.MAPIFolder)enumerator.Current;
                            gotNext = enumerator.MoveNext();
                            // The next subfolder is fetched first, so isLast is true only for the
                            // final child.
                            AppendFolder(stringBuilder, subFolder, indent, !gotNext);
                        } while (gotNext);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the running Outlook's name, product code and the file version read from disk, then
        /// each COM add-in with its GUID, ProgId and connection state.
        /// </summary>
        private static void AppendOutlookInfo(StringBuilder stringBuilder) {
            try
            {
                stringBuilder.AppendLine("---- Outlook ----");
                stringBuilder.AppendLine();

                if (ZenreNor.Globals.Application != null)
                {
                    Microsoft.Office.Interop.Outlook.Application originalApplication = ZenreNor.Globals.Application;
                    stringBuilder.Append("Name: ").AppendLine(originalApplication.Name);
                    stringBuilder.Append("ProductCode: ").AppendLine(originalApplication.ProductCode);
                    // getOutlookPath and getFileVersion both return null on failure, which leaves
                    // the version line empty.
                    stringBuilder.Append("Version: ").AppendLine(getFileVersion(getOutlookPath()));

                    if (originalApplication.COMAddIns != null && 0 < originalApplication.COMAddIns.Count){
                        stringBuilder.AppendLine("COMAddIns: ");
                        foreach (Microsoft.Office.Core.COMAddIn addIn in originalApplication.COMAddIns){
                            // A disconnected add-in prints as " - <guid> <progid> (not
                            // connected)", and a connected one as "(connected)".
                            stringBuilder.AppendFormat(" - {0} {1} ({2}connected)", addIn.Guid, addIn.ProgId, addIn.Connect ? "" : "not ");
                            stringBuilder.AppendLine();
                        }
                    }
                }

                stringBuilder.AppendLine();
            } catch(Exception ex) {
                Tools.LogException(ex);
            }
        }

        /// <summary>
        /// Writes process and machine values from Environment; the command line is passed through
        /// Tools.HidePasswords before it is written.
        /// </summary>
        private static void AppendEnvironmentInfo(StringBuilder stringBuilder) {
            try
            {
                stringBuilder.AppendLine("---- Environment ----");
                stringBuilder.AppendLine();
                stringBuilder.Append("CommandLine: ").AppendLine(Tools.HidePasswords(Environment.CommandLine));
                stringBuilder.Append("CurrentDirectory: ").AppendLine(Environment.CurrentDirectory);
                stringBuilder.Append("ExitCode: ").AppendLine(Environment.ExitCode.ToString());
                stringBuilder.Append("HasShutdownStarted: ").AppendLine(Environment.HasShutdownStarted.ToString());
                stringBuilder.Append("MachineName: ").AppendLine(Environment.MachineName);
                stringBuilder.Append("OSVersion: ").AppendLine(Environment.OSVersion.ToString());
                stringBuilder.Append("ProcessorCount: ").AppendLine(Environment.ProcessorCount.ToString());
                stringBuilder.Append("SystemDirectory: ").AppendLine(Environment.SystemDirectory);
                stringBuilder.Append("TickCount: ").AppendLine(Environment.TickCount.ToString());
                stringBuilder.Append("UserDomainName: ").AppendLine(Environment.UserDomainName);
                stringBuilder.Append("UserInteractive: ").AppendLine(Environment.UserInteractive.ToString());
                stringBuilder.Append("UserName: ").AppendLine(Environment.UserName);
                stringBuilder.Append("Version: ").AppendLine(Environment.Version.ToString());
                stringBuilder.Append("WorkingSet: ").AppendLine(Environment.WorkingSet.ToString());

                stringBuilder.AppendLine();
            } catch (Exception ex) {
                Tools.LogException(ex);
            }
        }

        /// <summary>
        /// The server version comes from HttpAPI, and the USM line from GetUSMAbout, which falls
        /// back to Resources.NotAvailable.
        /// </summary>
        private static void AppendServerAndUSMInfo(StringBuilder stringBuilder) {
            try
            {
                stringBuilder.AppendLine("---- Server & USM version ----");
                stringBuilder.AppendLine();
                stringBuilder.Append("Server version: ").AppendLine(HttpAPI.GetServerVersion());
                stringBuilder.Append("USM version: ").AppendLine(GetUSMAbout());
            }
            catch (Exception ex) {
                Tools.LogException(ex);
            }
        }

        /// <summary>
        /// Writes the key's full name, then its values as "name = value" lines, a blank line, and
        /// then each subkey recursively at the same indent. The unnamed default value prints as
        /// "(Default)" and a null value as "(value not set)". A subkey that OpenSubKey cannot open
        /// comes back null and is skipped by the null check.
        /// </summary>
        private static void AppendSubkeys(ref StringBuilder stringBuilder, RegistryKey key, int indent) {
            if (key != null) {
                stringBuilder.AppendLine(key.ToString());
                if (0 < key.ValueCount)
                {
                    foreach (string subKey in key.GetValueNames())
                    {
                        object oValue = key.GetValue(subKey);
                        stringBuilder.Append(' ', indent);
                        stringBuilder.Append(string.IsNullOrEmpty(subKey) ? "(Default)" : subKey).Append(" = ").Append(oValue == null ? "(value not set)" : oValue.ToString());
                        stringBuilder.AppendLine();
                    }
                }
                stringBuilder.AppendLine();
                if (0 < key.SubKeyCount) {
                    foreach(string subKey in key.GetSubKeyNames())
                        AppendSubkeys(ref stringBuilder, key.OpenSubKey(subKey), indent);
                    
                }
            }
        }

        /// <summary>
        /// Gets USM version text by logging in to the sync server with the stored user and
        /// password, reading version fields from the login reply, and then logging out.
        /// </summary>
        private static string GetUSMAbout() {
            try
            {
                string url = ZenreNor.Globals.OXSync.ServerURL;
                if (string.IsNullOrEmpty(url) == false)
                {
                    url = url.TrimEnd('/');
                    var httpClient = new HttpClient(global::ZenneNor.Public.Ajax.ConnectionSettings.Default);

                    // login user
                    Dictionary<string, object> loginParams = new Dictionary<string, object>();
                    loginParams["user"] = ZenreNor.Globals.OXSync.User;
                    loginParams["password"] = ZenreNor.Globals.OXSync.Password;
                    // A new random device id is sent with every call.
                    loginParams["device"] = Guid.NewGuid().ToString();

                    string responseLogin = httpClient.Put(string.Format("{0}/login", url), null, JsonFx.Json.JsonWriter.Serialize(loginParams));
                    if (responseLogin == null)
                        throw new ApplicationException("Unable get response from usm login request");

                    // parse login response
                    var loginResponse = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(responseLogin);
                    if (loginResponse == null)
                        throw new ApplicationException("Unable to deserialize response");

                    // Dictionary indexing throws when "data" or any later field is missing; the
                    // outer catch then logs it, and the method returns Resources.NotAvailable.
                    var loginData = loginResponse["data"] as Dictionary<string, object>;
                    if (loginData == null)
                        throw new ApplicationException("Unable to get data from response");

                    string sessionid = loginData["sessionid"] as string;

                    // get version from data object
                    string usmVersion = loginData["usmVersion"] as string;
                    string usmBuild = loginData["usmBuild"] as string;
                    string usmJSONVersion = loginData["usmJSONVersion"] as string;
                    string usmJSONBuild = loginData["usmJSONBuild"] as string;
                    object version = loginData["version"];

                    // logout user if login successful
                    if(sessionid != null) {
                        // Logout ends the session opened above and sets endSynchronization; its
                        // response is not checked.
                        Dictionary<string, object> server = new Dictionary<string, object>();
                        server["sessionid"] = sessionid;
                        server["endSynchronization"] = true;
                        httpClient.Put(string.Format("{0}/logout", url), null, JsonFx.Json.JsonWriter.Serialize(server));
                    }

                    // Both main versions must be present; a null build number prints as empty.
                    if (usmVersion != null && usmJSONVersion != null) {
                        return String.Format("USM Version {0} Build {1}, USM JSON Version {2} Build {3}", usmVersion, usmBuild, usmJSONVersion, usmJSONBuild);
                    }
                }
            } catch (Exception ex) {
                Tools.LogException(ex, "error getting usm version");
            }

            // Returned when no server URL is set, when any step throws, or when a main version
            // field is missing.
            return Resources.NotAvailable;
        }

        /// <summary>
        /// Returns null instead of throwing when the file cannot be read or has no version info.
        /// </summary>
        private static string getFileVersion(string Path) {
            try
            {
                FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(Path);
                return fileInfo.FileVersion.ToString();
            } catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// Reads the Outlook folder from the HKLM App Paths entry for OUTLOOK.EXE and appends the
        /// executable name, so "C:\Office" becomes "C:\Office\Outlook.exe". Returns null when the
        /// key is missing or reading fails, including when the Path value is absent.
        /// </summary>
        private static string getOutlookPath() {
            try
            {
                string sKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE";
                using (RegistryKey rkOxBase = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sKey, false))
                {
                    if (rkOxBase != null)
                    {
                        string sPath = rkOxBase.GetValue("Path") as string;
                        sPath = !sPath.EndsWith("/") ? sPath + @"\Outlook.exe" : sPath + @"Outlook.exe";

                        return sPath;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception) {
                return null; 
            }
        }
    }
}
