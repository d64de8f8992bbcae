/*
 * Implements the COM add-in object Outlook loads: the IDTExtensibility2 methods drive startup and
 * shutdown, the ribbon callbacks forward to an IAddInUI, and the IZenreNor methods serve calls
 * from script and other COM clients. OnConnection fills the shared Globals (Outlook application,
 * MAPI namespace, explorer, OXSync, UI dispatcher), loads Settings, starts logging and builds the
 * UI, which runs in disabled mode when OXSync cannot be created. Calls arriving through AddinCall
 * first run EnsureInitialized and are then dispatched by function name to dialog, i18n, version,
 * profile, HTML-conversion, vCard and folder-refresh handlers. A polling DoWork handler watches
 * the namespace's offline flag and switches OXSync.SyncOn on the UI thread. Most entry points
 * catch and log exceptions and report failure through an E_FAIL return code or a default reply
 * instead of throwing back into Outlook.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Threading;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using ZenneNor;
using ZenneNor.Configuration;
using ZenneNor.Interop;
using ZenneNor.Public;
using ZenneNor.AddInUI;
using ZenneNor.Properties;

using SYTENOR;
using ICSharpCode.SharpZipLib;
using System.Windows.Threading;

using Application = System.Windows.Forms.Application;
using Exception = System.Exception;

#endregion

namespace ZenreNor
{
        [GuidAttribute("D576A244-6649-453B-B434-892C10BA605E"), ProgId("ZenreNor.Connect")]
        public partial class Connect : ZenneNor.Interop.Extensibility.IDTExtensibility2, IRibbonExtensibility, IZenreNor
        {
                #region connect/disconnect external add-in / com add-in
                /// <summary>
                /// UI object that ribbon callbacks, property-page requests and dialogs are
                /// forwarded to. It is set in OnConnection or, for an instance that never received
                /// OnConnection, lazily in EnsureInitialized; while it is null the ribbon getters
                /// return false or null and the actions do nothing.
                /// </summary>
                private IAddInUI addInUI;

                /// <summary>
                /// Runs when COM creates the add-in object, before OnConnection.
                /// </summary>
                public Connect()
                {
                        // Both calls change process-wide Windows Forms settings.
                        // SetCompatibleTextRenderingDefault throws InvalidOperationException once
                        // any window has been created in the process, which can already be the
                        // case inside a running Outlook, so failures are swallowed and
                        // construction continues.
                        try
                        {
                                Application.EnableVisualStyles();
                                Application.SetCompatibleTextRenderingDefault(false);
                        }
                        catch
                        {
                                // ignored
                        }
                }

                /// <summary>
                /// called whenever the add-in is attached to outlook
                /// </summary>        
                /// <param name="application"></param>
                /// <param name="connectMode"></param>
                /// <param name="addInInst"></param>
                /// <param name="custom"></param>
                public void OnConnection(object application, ZenneNor.Interop.Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
                {
                        // Start time for the elapsed-milliseconds figure logged when OnConnection
                        // returns, whether startup succeeded or not.
                        DateTime start = DateTime.Now;

                        // Any exception from the steps below, including the ApplicationExceptions
                        // thrown on purpose, lands in the outer catch, which logs it with the
                        // fatal-startup text; OnConnection itself does not throw back to Outlook.
                        try
                        {
                                // setup exception handling
                                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                                // Handlers are attached before anything else so that failures
                                // later in startup, on any thread of the AppDomain or inside a
                                // Windows Forms message loop, reach ShowUnhandledException.
                                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

                                // get Outlook application

                                Globals.Application = application as Microsoft.Office.Interop.Outlook.Application;
                                // The application arrives typed as object; the as-cast yields null
                                // for anything else, and the throw jumps straight to the outer
                                // catch, skipping all later setup.
                                if (Globals.Application == null) throw new ApplicationException("Unable to get Outlook application");

                                // store references

                                Globals.AddInInstance = this;
                                // These Globals are read by the other methods here: NameSpaceMAPI
                                // by the offline watcher, ConvertToHTML, GetVCARD and
                                // RefreshCurrentFolder; Explorer by RefreshCurrentFolder;
                                // AddInInstance by AddinCall and StatusMessage to reach this
                                // instance's UI from any Connect object.
                                Globals.NameSpaceMAPI = Globals.Application.GetNamespace("MAPI");
                                Globals.Explorer = Globals.Application.ActiveExplorer();

                                // Checked before OXSync.Create, which takes the namespace as its
                                // argument.
                                if (Globals.NameSpaceMAPI == null) throw new ApplicationException("Unable to get MAPI namespace from Outlook application");

                                Logger.Verbose("Setting Tls, Tls1.1 and Tls1.2 in service point manager...");
                                // SecurityProtocol is a process-wide static, so this enables TLS
                                // 1.0, 1.1 and 1.2 for every connection made through
                                // ServicePointManager in the AppDomain, not only for this add-in's
                                // Ajax calls.
                                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                                Logger.Verbose("Done.");

                                // get OXSync object

                                Exception exception = null;
                                // A failure here is held in exception instead of thrown, because
                                // the logger is not yet initialized; it is logged after
                                // Logger.Init. Settings.Load below then receives Globals.OXSync
                                // even when it is null, and a null OXSync selects disabled mode
                                // further down.
                                try
                                {
                                        Globals.OXSync = ZenneNor.Interop.OXSync.Create(Globals.NameSpaceMAPI);
                                }
                                catch (Exception e)
                                {
                                        exception = e;
                                }

                                // load settings
                                Settings.Load(Globals.OXSync);

                                // Init Ajax Settings
                                ZenneNor.Public.Ajax.Settings.Init(Settings.ServerURL, Settings.Username, Settings.Password);
                                // The Ajax Init just above takes server URL and credentials from
                                // Settings, which is why it follows Settings.Load.
                                ZenneNor.Public.Ajax.Settings.ForceHTTP10 = true;

                                // initialize logging
                                try
                                {
                                        // Logger.Init is first tried with the configured level. An
                                        // ArgumentException leads to a second attempt with Verbose
                                        // forced into Settings.LogLevel and the error logged; any
                                        // other exception becomes an ApplicationException that
                                        // ends startup through the outer catch.
                                        Logger.Init(Settings.LogLevel, Settings.LogAutoFlush, Settings.LogTextFile, Settings.LogConsole);
                                }
                                catch (System.ArgumentException ae)
                                {
                                        // Overwrites the in-memory Settings.LogLevel, so later
                                        // readers see Verbose too; if this second Init also
                                        // throws, that exception goes to the outer catch.
                                        Settings.LogLevel = TraceLevel.Verbose;
                                        Logger.Init(Settings.LogLevel, Settings.LogAutoFlush, Settings.LogTextFile, Settings.LogConsole);
                                        Logger.Error("Error initializing Logger: {0} \r\n Now initialized with LogLevel verbose", ae.Message);
                                }
                                catch (Exception ex)
                                {
                                        throw new ApplicationException(string.Format("Unable to initialize Logger: {0}", ex.Message));
                                }

                                // log status
                                Logger.Verbose("--> ZenreNor.Connect.OnConnection({0})", connectMode);
                                // From here on the logger is available, which is why the startup
                                // details are written only now.
                                Logger.Info("OXtender 2 Outlook AddIn starting up, using profile '{0}' ({1} [{2}] @ {3})",
                                        Settings.ProfileName, Settings.Username, Settings.UserID, Settings.ServerURL);
                                Logger.Info("Executing assembly: {0}", System.Reflection.Assembly.GetExecutingAssembly().FullName);
                                Logger.Info("Assembly location: {0}", System.Reflection.Assembly.GetExecutingAssembly().Location);
                                Logger.Info("Current AppDomain is '{0}'", AppDomain.CurrentDomain.FriendlyName);
                                Logger.Info("Outlook Version is '{0}'", Globals.OutlookVersion);

                                // The OXSync error captured earlier is logged now that the logger
                                // exists; startup still continues, in disabled mode.
                                if (exception != null)
                                {
                                        Tools.LogException(exception, "error accessing OXSync interface");
                                }

                                // create add-in user interface
                                if (Globals.OXSync != null)
                                {
                                        // it is best to check outlook registry at startup of outlook,
                                        // as release notes suggest
                                        OutlookRegistry.AdjustIfNeeded();
                                        // Runs only when OXSync exists, so in disabled mode this
                                        // instance is not published through COMAddIns.
                                        StoreCOMAddInReference();
                                        // The UI is chosen by Outlook version and initialised with
                                        // the active explorer; the second Init argument is false
                                        // here and true in the disabled branch below.
                                        addInUI = AddInUIFactory.CreateUI(Globals.OutlookVersion);
                                        addInUI.Init((Globals.Application as _Application).ActiveExplorer(), false);
                                }
                                else
                                {
                                        // Disabled mode: the UI is still built so the ribbon can
                                        // load, but OnAction, OnToggleAction and the options-page
                                        // handler return early while Globals.OXSync is null.
                                        Logger.Info("No OXSync interface found, starting up in disabled mode.");
                                        Globals.IsSYTEVAN2Disabled = true; // not really needed, but who knows...
                                        addInUI = AddInUIFactory.CreateUI(Globals.OutlookVersion);
                                        addInUI.Init((Globals.Application as _Application).ActiveExplorer(), true);
                                }
                                try
                                {
                                        // Dispatcher.CurrentDispatcher returns the dispatcher of
                                        // the thread running OnConnection, creating it if needed.
                                        // The offline watcher uses it through Utils.InvokeUI to
                                        // touch OXSync from this thread, and skips the SyncOn
                                        // change entirely while it is null.
                                        Globals.dispatcherUI = Dispatcher.CurrentDispatcher;
                                }
                                catch (Exception ex)
                                {
                                        Logger.Error("Error getting dispatcher for UI: {0}", ex.Message);
                                }
                                // Credential storage in OXSafe is best effort: any failure is
                                // logged and startup continues. A new OXSafe user gets all three
                                // values; an existing one is only updated field by field.
                                try
                                {
                                        // Save credentials to OXSafe
                                        var oxSafe = new OXSafe(Settings.Username);
                                        if (!oxSafe.UserAvailable()) oxSafe.NewUser(Settings.Username, Settings.Password, Settings.ServerURL);
                                        else // Just check if it's needed to update password and serverURL.
                                        {
                                                // A stored value is replaced only when it is
                                                // non-empty and differs. Example: stored password
                                                // empty and Settings password set, nothing changes;
                                                // stored "a" and Settings "b", the stored value
                                                // becomes "b". The same rule holds for ServerURL
                                                // below.
                                                if (!string.IsNullOrEmpty(oxSafe.Password) && oxSafe.Password != Settings.Password)
                                                {
                                                        oxSafe.Password = Settings.Password;
                                                }
                                                if (!string.IsNullOrEmpty(oxSafe.ServerURL) && oxSafe.ServerURL != Settings.ServerURL)
                                                {
                                                        oxSafe.ServerURL = Settings.ServerURL;
                                                }
                                        }
                                }
                                catch (Exception ex)
                                {
                                        Logger.Error("A problem occurs while trying to save credentials to OXSafe: {0}", ex.Message);
                                }
                                // When Outlook starts already offline, sync is switched off here
                                // directly on the startup thread. If the watcher starts while
                                // still offline, its currentState starts as true and it does not
                                // repeat this switch.
                                if (Globals.NameSpaceMAPI.Offline)
                                {
                                        Logger.Info("NameSpaceMAPI shows offline = true, entering offline mode...");
                                        Globals.OXSync.SyncOn = 0;
                                }
                        }
                        catch (Exception e)
                        {
                                // Every startup failure ends here and is only logged with
                                // Resources.FatalErrorStartup.
                                Tools.LogException(e, Resources.FatalErrorStartup);
                        }

                        try
                        {
                                // Elapsed time is cut to whole milliseconds; the try keeps a
                                // logger failure after a failed startup from escaping to Outlook.
                                Logger.Verbose("<-- ZenreNor.Connect.OnConnection({0}) [{1}ms elapsed]", connectMode, (int)DateTime.Now.Subtract(start).TotalMilliseconds);
                        }
                        catch
                        {
                                // ignored
                        }
                }

                /// <summary>
                /// called whenever the to-be-disconnected add-in is removed
                /// </summary>
                /// <param name="disconnectMode"></param>
                /// <param name="custom"></param>
                public void OnDisconnection(ZenneNor.Interop.Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
                {
                        // All exceptions are swallowed, so disconnection never fails back to
                        // Outlook.
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.OnDisconnection({0})", disconnectMode);
                                // Settings.ShuttingDown keeps Shutdown from running a second time
                                // once it has already started.
                                if (!Settings.ShuttingDown) Shutdown();
                                else Logger.Verbose("Already shutting down.");

                                Logger.Verbose("<-- ZenreNor.Connect.OnDisconnection({0})", disconnectMode);
                        }
                        catch { } // ignored
                }

                /// <summary>
                /// called by outlook when it's time to refresh the userinterface
                /// </summary>
                /// <param name="custom"></param>
                public void OnAddInsUpdate(ref System.Array custom)
                {
                        // Only traces entry and exit; nothing else happens when the add-ins
                        // collection changes.
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.OnAddInsUpdate( )");
                                Logger.Verbose("<-- ZenreNor.Connect.OnAddInsUpdate( )");
                        }
                        catch { } // ignored
                }

                /// <summary>
                /// called as soon as outlook closes - shutdown is initiated, but not yet completed
                /// </summary>
                /// <param name="custom"></param>
                public void OnBeginShutdown(ref System.Array custom)
                {
                        // Only traces entry and exit; cleanup is left to Shutdown, reached through
                        // OnDisconnection.
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.OnBeginShutdown( )");
                                Logger.Verbose("<-- ZenreNor.Connect.OnBeginShutdown( )");
                        }
                        catch { } // ignored
                }
                #endregion

                #region events
                /// <summary>
                /// DoWork body for Globals.offlineStateWatcher. It polls the namespace's Offline
                /// flag about once a second and acts only on a change against currentState, which
                /// starts as the flag's value, so the first pass sees no change. Example: start
                /// online (false); Outlook goes offline; the next pass takes the first branch, sets
                /// SyncOn to 0, shows the offline message and stores true; while offline, later
                /// passes skip both branches.
                /// </summary>
                private void offlineStateWatcher_DoWork(object sender, DoWorkEventArgs e)
                {
                        bool currentState = Globals.NameSpaceMAPI.Offline;
                        // Value read back from OXSync.SyncOn, used only for the log; when the
                        // dispatcher is null it keeps its last value, false at first.
                        bool syncOnState = false;
                        // The loop ends only when cancellation is requested on the worker; each
                        // pass first finishes its one-second sleep, so cancellation takes effect
                        // after up to a second plus the time of one pass.
                        while (!Globals.offlineStateWatcher.CancellationPending)
                        {
                                try
                                {
                                        // Offline is read more than once per test, so a flip
                                        // between reads can make both branches miss on this pass;
                                        // the next pass then sees the change.
                                        if (Globals.NameSpaceMAPI.Offline && Globals.NameSpaceMAPI.Offline != currentState)
                                        {
                                                // Offline

                                                Logger.Info("Entering 'Offline' state...");

                                                if (Globals.dispatcherUI != null)
                                                {
                                                        // SyncOn is set and then read back on the UI thread
                                                        // through the dispatcher captured in OnConnection.
                                                        // Utils.InvokeUI waits, so this worker waits until the
                                                        // UI thread is idle. The read-back value is only
                                                        // logged and does not affect the flow.
                                                        Utils.InvokeUI(delegate
                                                        {
                                                                Globals.OXSync.SyncOn = 0;
                                                        });
                                                        Utils.InvokeUI(delegate
                                                        {
                                                                // Convert.ToBoolean maps 0 to false and any other
                                                                // number to true, so the logged SyncOn reads false
                                                                // after the switch to offline took effect.
                                                                syncOnState = Convert.ToBoolean(Globals.OXSync.SyncOn);
                                                        });
                                                }
                                                else
                                                {
                                                        // Without the UI dispatcher SyncOn is left
                                                        // unchanged, yet the status message is still sent
                                                        // and currentState still updated, so this transition
                                                        // is not tried again.
                                                        Logger.Info("DispatcherUI is null, can not set SyncOn...");
                                                }
                                                Logger.Info("Entering 'Offline' state completed, sync engine reports: SyncOn = {0}.", syncOnState);
                                                StatusMessage("%MSG_SYNC_OFFLINE%");

                                                // The state handled here, so a switch back since
                                                // the test above is handled on the next pass.
                                                currentState = true;
                                        }
                                        else if (!Globals.NameSpaceMAPI.Offline && Globals.NameSpaceMAPI.Offline != currentState)
                                        {
                                                // Online

                                                Logger.Info("Leaving 'Offline' state...");

                                                if (Globals.dispatcherUI != null)
                                                {
                                                        Utils.InvokeUI(delegate
                                                        {
                                                                // 1 switches sync back on; the value is read back
                                                                // and converted the same way as in the offline
                                                                // branch.
                                                                Globals.OXSync.SyncOn = 1;
                                                        });

                                                        Utils.InvokeUI(delegate
                                                        {
                                                                syncOnState = Convert.ToBoolean(Globals.OXSync.SyncOn);
                                                        });
                                                }
                                                else
                                                {
                                                        Logger.Info("DispatcherUI is null, can not set SyncOn...");
                                                }
                                                Logger.Info("Leaving 'Offline' state completed, sync engine reports: SyncOn = {0}.", syncOnState);
                                                // Replaces the offline text set when the offline
                                                // state was entered with the idle message.
                                                StatusMessage("%MSG_SYNC_IDLE%");

                                                // Recorded as online, so later passes again wait for
                                                // a switch to offline.
                                                currentState = false;
                                        }
                                }
                                catch (Exception ex)
                                {
                                        // A failed transition is logged and the loop goes on.
                                        // currentState is updated only at the end of each branch,
                                        // so a transition that throws before that point is
                                        // attempted again on the next pass.
                                        Tools.LogException(ex, "Error changing offline state");
                                }

                                // set the correct status on tray icon. Needed by slow computers.
                                // check if taskbarIcon is sync and offline.
                                if (!Globals.isTrayiconOffline && Globals.NameSpaceMAPI.Offline)
                                {
                                        // The offline message is sent again on every pass for as
                                        // long as Globals.isTrayiconOffline stays false while
                                        // Outlook reports offline.
                                        StatusMessage("%MSG_SYNC_OFFLINE%");
                                }

                                // Sleep 1 sec.
                                System.Threading.Thread.Sleep(1000);
                        }
                        // Marks the run as cancelled, so the worker's completion event reports
                        // Cancelled as true.
                        e.Cancel = true;
                }

                private void OnToggleOnline(object sender, EventArgs e)
                {
                }
                /// <summary>
                /// Publishes this Connect object through Outlook's COMAddIns collection. Both COM
                /// references are released in finally whether or not the assignment succeeded.
                /// </summary>
                private void StoreCOMAddInReference()
                {
                        COMAddIns comAddIns = null;
                        COMAddIn comZenreNor = null;
                        try
                        {
                                object progId = "ZenreNor.Connect";
                                comAddIns = Globals.Application.COMAddIns;
                                comZenreNor = Globals.Application.COMAddIns.Item(ref progId);
                                // Exposes this instance as
                                // Application.COMAddIns.Item("ZenreNor.Connect").Object, so other
                                // code in the Outlook process can call its methods. The progId
                                // must match the ProgId attribute on this class.
                                comZenreNor.Object = this;
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error adding COMAddIns reference to application");
                        }
                        finally
                        {
                                Utils.ReleaseComObject(comZenreNor);
                                Utils.ReleaseComObject(comAddIns);
                        }
                }

                /// <summary>
                /// called as soon as the user has selected a folder in his/her mailbox where the add-in can be activated
                /// </summary>
                /// <param name="pages"></param>
                /// <param name="folder"></param>
                private void OnNameSpaceMAPIOptionsPagesAdd(PropertyPages pages, MAPIFolder folder)
                {
                        // Checks run in this order so that folder.EntryID is read only after
                        // folder is known to be non-null; each early exit leaves the page
                        // collection unchanged. In disabled mode, with OXSync null, no page is
                        // offered and nothing is logged.
                        if (Globals.OXSync == null) return;
                        if (folder == null)
                        {
                                Logger.Warning("Folder not defined, won't add property page");
                                return;
                        }
                        // Only folders that Utils.IsSyncable accepts by EntryID get the add-in's
                        // property pages; others are skipped at Verbose level rather than as a
                        // warning.
                        if (!Utils.IsSyncable(folder.EntryID))
                        {
                                Logger.Verbose("Folder not syncable, won't add property page");
                                return;
                        }
                        if (pages == null)
                        {
                                Logger.Warning("Pages not defined, won't add property page");
                                return;
                        }
                        if (addInUI == null)
                        {
                                Logger.Warning("Unable to access addin ui, won't add property page");
                                return;
                        }

                        Logger.Info("About to add property pages to property page collection...");
                        try
                        {
                                // The UI decides which pages to add; any exception it raises is
                                // logged and not passed back to Outlook.
                                addInUI.AddPropertyPages(pages, folder);
                                Logger.Info("Property pages added succssfully.");
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error adding property pages");
                        }
                }
                #endregion

                #region initialization code
                /// <summary>
                /// make sure to be initialized
                /// </summary>
                private void EnsureInitialized()
                {
                        // Runs on every AddinCall, not just the first: Settings.Load and
                        // Logger.Init are repeated each time, logging to LogTextFileCOM rather
                        // than the LogTextFile used by OnConnection, while a UI is created only
                        // when this instance has none.
                        try
                        {
                                Settings.Load();
                                Logger.Init(Settings.LogLevel, Settings.LogAutoFlush, Settings.LogTextFileCOM, Settings.LogConsole);
                                Logger.Info("OXtender 2 Outlook AddIn COM Server starting up.");
                                Logger.Info("Current process: {0}", Process.GetCurrentProcess().ProcessName);
                                Logger.Info("Executing assembly: {0}", System.Reflection.Assembly.GetExecutingAssembly().FullName);
                                Logger.Info("Assembly location: {0}", System.Reflection.Assembly.GetExecutingAssembly().Location);
                                Logger.Info("Current AppDomain is '{0}'", AppDomain.CurrentDomain.FriendlyName);

                                if (addInUI == null)
                                {
                                        // CreateUI and Init are called without arguments, unlike
                                        // the version-specific, explorer-bound call in
                                        // OnConnection. If Init throws, addInUI has already been
                                        // assigned, so later calls do not create or initialise it
                                        // again.
                                        addInUI = AddInUIFactory.CreateUI();
                                        addInUI.Init();
                                }
                        }
                        catch (Exception e)
                        {
                                try
                                {
                                        // Logging may fail too, for example when Logger.Init did
                                        // not succeed, so that is swallowed as well and the caller
                                        // continues with whatever state was reached.
                                        Tools.LogException(e, "error during initialization");
                                }
                                catch
                                {
                                        // ignored
                                }
                        }
                }
                #endregion

                #region unhandled error reporting
                /// <summary>
                /// Raised for exceptions escaping a Windows Forms message loop; here the exception
                /// is always typed as Exception.
                /// </summary>
                static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
                {
                        Exception ex = e.Exception;
                        ShowUnhandledException(ex);
                }
                static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
                {
                        // ExceptionObject is typed object; the as-cast gives null when something
                        // other than an Exception was thrown, and then e.Message in
                        // ShowUnhandledException throws inside its second try, so no dialog
                        // appears.
                        Exception ex = e.ExceptionObject as Exception;
                        ShowUnhandledException(ex);
                }
                /// <summary>
                /// Logging and the dialog each have their own try, so a logging failure does not
                /// suppress the dialog and a failure while building or showing it is swallowed.
                /// </summary>
                static void ShowUnhandledException(Exception e)
                {
                        // try to log exception - fails on permission errors
                        try
                        {
                                Tools.LogException(e);
                        }
                        catch
                        {
                                // ignored
                        }

                        // show exception
                        try
                        {
                                StringBuilder message = new StringBuilder();
                                message.AppendLine(Resources.ErrorUnhandledException);
                                message.AppendLine();
                                message.AppendLine(e.Message);
                                message.AppendLine();
                                // The log-file hint is added only when a path is configured and
                                // the file exists on disk.
                                if (Settings.LogTextFile != null && !string.IsNullOrEmpty(Settings.LogTextFile) && File.Exists(Settings.LogTextFile))
                                {
                                        message.AppendFormat(Resources.ErrorExceptionDetailsLogfile, Settings.LogTextFile).AppendLine().AppendLine();
                                }
                                message.AppendLine(Resources.ErrorContactAdministrator);

                                // Blocks the calling thread until the user closes the box;
                                // Settings.ProductName is the caption.
                                MessageBox.Show(message.ToString(), Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        catch
                        {
                                // ignored
                        }
                }
                #endregion


                #region COM external api Extensibility interfaces
                /// <summary>
                /// Handle AddinCall calls from ox_api.js
                /// </summary>
                public int AddinCall(string pszFunction, string pszJSONArg, out string ppszJSONRes)
                {
                        // rc starts as E_FAIL (0x80004005, which as a signed int is -2147467259)
                        // and becomes 0 (S_OK) only when a case completes. The exit log prints it
                        // with ToString("X"), giving 0x80004005 or 0x0.
                        int rc = unchecked((int)0x80004005); // E_FAIL
                        ppszJSONRes = string.Empty;

                        try
                        {
                                // Prepares Settings, the logger and a UI for instances that COM
                                // created without calling OnConnection; its own failures are
                                // swallowed, so dispatch still proceeds.
                                EnsureInitialized();
                                try { Logger.Info("--> ZenreNor.Connect.AddinCall({0}, {1})", pszFunction, pszJSONArg); }
                                catch { }
                                try
                                {
                                        Logger.Verbose("Trying to convert pszJSONArg to UTF-8");
                                        // Re-decodes the argument: its characters are encoded with
                                        // the system default ANSI code page and the bytes are read
                                        // back as UTF-8. Example with code page 1252: the two
                                        // characters "Ã©" become bytes C3 A9, which decode to "é".
                                        // Characters the code page cannot represent become "?"
                                        // first, and byte sequences that are not valid UTF-8
                                        // become replacement characters.
                                        byte[] bytes = Encoding.Default.GetBytes(pszJSONArg);
                                        pszJSONArg = Encoding.UTF8.GetString(bytes);
                                }
                                catch (Exception e)
                                {
                                        Tools.LogException(e, "Error converting pszJSONArg to UTF-8");
                                }

                                // Function names are matched exactly and case-sensitively;
                                // anything else reaches default, whose NotImplementedException is
                                // caught below, so the caller only sees E_FAIL and an empty reply.
                                switch (pszFunction)
                                {
                                        case "ErrorDialog":
                                        case "MessageBox":
                                                {

                                                        IAddInUI ui = null;
                                                        // Prefers the UI of the instance that went through
                                                        // OnConnection, then this instance's own; the
                                                        // temporary branch is reached only when
                                                        // EnsureInitialized failed before assigning addInUI.
                                                        if (Globals.AddInInstance != null && Globals.AddInInstance.addInUI != null)
                                                        {
                                                                ui = Globals.AddInInstance.addInUI;
                                                        }
                                                        else if (addInUI != null)
                                                        {
                                                                ui = addInUI;
                                                        }
                                                        else
                                                        {
                                                                Logger.Warning("Unable to access addin instance, unable to process '{0}' request", pszFunction);
                                                                Logger.Verbose("Current AppDomain is '{0}', current process name is '{1}'", AppDomain.CurrentDomain.FriendlyName,
                                                                        Process.GetCurrentProcess().ProcessName);
                                                                Logger.Info("Creating temporary user interface object for this AddinCall.");
                                                                // The temporary UI serves only this call and is not
                                                                // stored in addInUI.
                                                                ui = ZenneNor.AddInUI.AddInUIFactory.CreateUI();
                                                                ui.Init();
                                                        }

                                                        if (pszFunction == "ErrorDialog")
                                                        {
                                                                // ErrorDialog and MessageBox differ only in which UI
                                                                // method receives the JSON argument; the UI's return
                                                                // string is passed back unchanged.
                                                                ppszJSONRes = ui.ShowErrorDialog(pszJSONArg);
                                                        }
                                                        else
                                                        {
                                                                ppszJSONRes = ui.ShowMessageBox(pszJSONArg);
                                                        }
                                                        rc = 0;
                                                }
                                                break;

                                        case "GetI18NStrings":
                                                {
                                                        // The JSON argument goes to I18nStrings as it is and
                                                        // the returned string becomes the reply.
                                                        ppszJSONRes = ZenneNor.Interop.I18nStrings.GetI18NStrings(pszJSONArg);
                                                        rc = 0;
                                                }
                                                break;

                                        case "GetVersion":
                                                {
                                                        // The version comes from
                                                        // AssemblyInfo.AssemblyVersion; the result object's
                                                        // ToString gives the reply string.
                                                        ZenneNor.AddInCall.GetVersionResult version = new ZenneNor.AddInCall.GetVersionResult(AssemblyInfo.AssemblyVersion);
                                                        ppszJSONRes = version.ToString();
                                                        rc = 0;
                                                }
                                                break;

                                        case "RemoveProfile":
                                                {
                                                        // RemoveProfile, ConvertToHTML, GetVCARD and
                                                        // RefreshCurrentFolder catch their own exceptions
                                                        // and return a reply string, so these cases report
                                                        // S_OK even when the work inside them failed.
                                                        ppszJSONRes = this.RemoveProfile(pszJSONArg);
                                                        rc = 0;
                                                }
                                                break;


                                        case "ConvertToHTML":
                                                {
                                                        ppszJSONRes = this.ConvertToHTML(pszJSONArg);
                                                        rc = 0;
                                                }
                                                break;

                                        case "GetVCARD":
                                                {
                                                        ppszJSONRes = this.GetVCARD(pszJSONArg);
                                                        rc = 0;
                                                }
                                                break;

                                        case "RefreshCurrentFolder":
                                                {
                                                        ppszJSONRes = this.RefreshCurrentFolder(pszJSONArg);
                                                        rc = 0;
                                                }
                                                break;

                                        default:
                                                throw new NotImplementedException(string.Format("Unknown function '{0}'", pszFunction));

                                }
                        }
                        catch (Exception e)
                        {
                                try
                                {
                                        // The exception is only logged; rc stays E_FAIL and
                                        // ppszJSONRes stays empty, since each case assigns it only
                                        // just before setting rc.
                                        Tools.LogException(e, "Error handling AddinCall call");
                                }
                                catch
                                {
                                        // ignored
                                }
                        }
                        try
                        {
                                Logger.Info("<-- ZenreNor.Connect.AddinCall: ppszJSONRes '{0}', HResult '0x{1}'", ppszJSONRes, rc.ToString("X"));
                        }
                        catch { } // ignored
                        return rc;
                }

                /// <summary>
                /// Handle AdjustFolderRights calls from sharing wizzard
                /// </summary>
                public int AdjustFolderRights(IOXSimpleFolder ioxfolder)
                {
                        // A null folder is treated as a no-op success and returns 0 without an
                        // entry log line; only a non-null folder can yield E_FAIL.
                        if (ioxfolder != null)
                        {
                                int rc = unchecked((int)0x80004005); // E_FAIL
                                try
                                {
                                        Logger.Info("--> ZenreNor.Connect.AdjustFolderRights({0})", ioxfolder);

                                        // The COM interface is wrapped in OXSimpleFolder before
                                        // PermissionHelper adjusts the rights; rc becomes 0 only
                                        // when both steps complete.
                                        ZenneNor.Interop.OXSimpleFolder f = new OXSimpleFolder(ioxfolder);
                                        PermissionHelper.AdjustFolderRights(f);
                                        rc = 0;
                                }
                                catch (Exception e)
                                {
                                        try
                                        {
                                                Tools.LogException(e, "Error handling AdjustFolderRights call");
                                        }
                                        catch
                                        {
                                                // ignored
                                        }
                                }
                                try
                                {
                                        Logger.Info("<-- ZenreNor.Connect.AdjustFolderRights: HResult '0x{0}'", rc.ToString("X"));
                                }
                                catch { } // ignored
                                return rc;
                        }
                        else
                        {
                                Logger.Info("<-- ZenreNor.Connect.AdjustFolderRights: ioxfolder was null, ignoring call.");
                                return 0;
                        }
                }

                /// <summary>
                /// Handle StatusMessage calls from outside
                /// </summary>
                public int StatusMessage(string pwszMessage)
                {
                        // Also called from the offline watcher on its worker thread. It always
                        // goes through Globals.AddInInstance, so a Connect object that COM created
                        // separately forwards to the UI of the instance that got OnConnection;
                        // when there is none, it returns E_FAIL.
                        int rc = unchecked((int)0x80004005); // E_FAIL
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.StatusMessage({0})", pwszMessage);
                                if (Globals.AddInInstance != null && Globals.AddInInstance.addInUI != null)
                                {
                                        Globals.AddInInstance.addInUI.SetStatusMessage(pwszMessage);
                                        rc = 0;
                                }
                                else
                                {
                                        Logger.Warning("Unable to access addin instance, unable to process status message request");
                                        Logger.Verbose("Current AppDomain is '{0}'", AppDomain.CurrentDomain.FriendlyName);
                                }
                        }
                        catch (Exception e)
                        {
                                try
                                {
                                        Tools.LogException(e, "Error handling StatusMessage call");
                                }
                                catch
                                {
                                        // ignored
                                }
                        }
                        try
                        {
                                Logger.Verbose("<-- ZenreNor.Connect.StatusMessage: HResult '0x{0}'", rc.ToString("X"));
                        }
                        catch { } // ignored
                        return rc;
                }

                /// <summary>
                /// Handle RemoveProfile calls from ox_api.js
                /// </summary>
                /// <remarks>Will delete the profile from OXSync</remarks>
                private string RemoveProfile(string jsonArg)
                {
                        try
                        {
                                // The deserialized args.SerivceId is resolved by
                                // OutlookRegistry.DetermineProfileName; a null profile name means
                                // nothing is deleted.
                                ZenneNor.AddInCall.RemoveProfileCall args = JsonFx.Json.JsonReader.Deserialize<ZenneNor.AddInCall.RemoveProfileCall>(jsonArg);

                                string profile = OutlookRegistry.DetermineProfileName(args.SerivceId);
                                if (profile != null)
                                { // if profile could be determined, remove it from OXSync
                                        Settings.Delete(profile);
                                }
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error performing RemoveProfile addin call");
                        }

                        // A new RemoveProfileResult is returned whether the profile was found,
                        // deleted or the call failed, so the caller cannot tell these apart;
                        // errors appear only in the log.
                        ZenneNor.AddInCall.RemoveProfileResult result = new ZenneNor.AddInCall.RemoveProfileResult();
                        return result.ToString();
                }

                /// <summary>
                /// Switches the mail item named by EntryID in the JSON argument to HTML body format
                /// and saves it. The reply is a new ConvertToHTMLResult in all three outcomes, so
                /// success, a missing or non-mail item and an exception look the same to the
                /// caller.
                /// </summary>
                public string ConvertToHTML(string jsonArg)
                {
                        Microsoft.Office.Interop.Outlook.MailItem message = null;
                        string result;
                        try
                        {
                                ZenneNor.AddInCall.ConvertToHTMLCall args = JsonFx.Json.JsonReader.Deserialize<ZenneNor.AddInCall.ConvertToHTMLCall>(jsonArg);
                                string entryID = args.EntryID;
                                object item = Globals.NameSpaceMAPI.GetItemFromID(entryID);
                                // GetItemFromID can return any Outlook item type; only a MailItem
                                // is converted, and other types are logged as not found.
                                if (item != null && item is Microsoft.Office.Interop.Outlook.MailItem)
                                {
                                        // Convert to HTML
                                        message = item as Microsoft.Office.Interop.Outlook.MailItem;
                                        // The lock uses the item wrapper as its monitor, so it
                                        // only excludes other code that locks on this same object.
                                        lock (message)
                                        {
                                                message.BodyFormat = OlBodyFormat.olFormatHTML;
                                                // Save writes the changed body format back to the
                                                // stored item.
                                                message.Save();
                                        }
                                        result = new ZenneNor.AddInCall.ConvertToHTMLResult().ToString();
                                }
                                else
                                {
                                        Logger.Warning("Could not find item with EntryID {0} (ConvertToHTML)", entryID);
                                        result = new ZenneNor.AddInCall.ConvertToHTMLResult().ToString();
                                }
                        }
                        catch (Exception e)
                        {
                                Logger.Error("Error converting mail to HTML: {0}", e.Message);
                                result = new ZenneNor.AddInCall.ConvertToHTMLResult().ToString();
                        }
                        finally
                        {
                                //Garbage collection
                                Utils.ReleaseComObject(message);
                        }
                        return result;
                }

                /// <summary>
                /// Collects vCard text from contacts embedded as attachments in a mail item. Each
                /// embedded attachment is saved to a temp file and reopened as an item; when that
                /// item is a contact, it is forwarded as vCard and the forward's attachment is
                /// saved and read as text. Example: a mail with two embedded contacts and one PDF
                /// yields Data with two strings, in attachment order.
                /// </summary>
                public string GetVCARD(string jsonArg)
                {
                        Microsoft.Office.Interop.Outlook.MailItem message = null;
                        List<string> listVcard = new List<string>();
                        string pathAttachment = null;
                        string pathContactItem = null;
                        string result;

                        try
                        {
                                ZenneNor.AddInCall.GetVCARDCall args = JsonFx.Json.JsonReader.Deserialize<ZenneNor.AddInCall.GetVCARDCall>(jsonArg);
                                string entryID = args.EntryID;
                                object item = Globals.NameSpaceMAPI.GetItemFromID(entryID);
                                if (item != null && item is Microsoft.Office.Interop.Outlook.MailItem)
                                {
                                        message = item as Microsoft.Office.Interop.Outlook.MailItem;

                                        lock (message)
                                        {
                                                // foreach attachment get the VCard
                                                foreach (Microsoft.Office.Interop.Outlook.Attachment attachment in message.Attachments)
                                                {
                                                        try
                                                        {
                                                                // GetTempFileName creates two empty files per
                                                                // attachment, even for attachments that are not
                                                                // embedded items; the finally block deletes
                                                                // whichever of them still exist.
                                                                pathAttachment = Path.GetTempFileName();
                                                                pathContactItem = Path.GetTempFileName();
                                                                if (attachment.Type == Microsoft.Office.Interop.Outlook.OlAttachmentType.olEmbeddeditem)
                                                                {
                                                                        attachment.SaveAsFile(pathAttachment);
                                                                        // The saved attachment is reopened as a new item,
                                                                        // with the Drafts folder passed as the folder
                                                                        // argument; only ContactItem results go further.
                                                                        var contactItem = Globals.Application.CreateItemFromTemplate(pathAttachment, Globals.NameSpaceMAPI.GetDefaultFolder(OlDefaultFolders.olFolderDrafts));
                                                                        if (contactItem is Microsoft.Office.Interop.Outlook.ContactItem)
                                                                        {
                                                                                var tempContactItem = contactItem as Microsoft.Office.Interop.Outlook.ContactItem;
                                                                                var saveItem = tempContactItem.ForwardAsVcard();
                                                                                // Outlook collections are 1-based, so index 1 is the
                                                                                // first attachment of the forward, which carries the
                                                                                // vCard.
                                                                                var tempAttachment = saveItem.Attachments[1];
                                                                                tempAttachment.SaveAsFile(pathContactItem);
                                                                                // StreamReader detects the encoding from a
                                                                                // byte-order mark and otherwise reads UTF-8.
                                                                                using (var contatenation = new StreamReader(pathContactItem))
                                                                                {
                                                                                        string tempString = contatenation.ReadToEnd();
                                                                                        listVcard.Add(tempString);
                                                                                }
                                                                        }
                                                                        // Deleted here and checked again in finally, where
                                                                        // File.Exists skips a second delete.
                                                                        File.Delete(pathAttachment);
                                                                }
                                                        }
                                                        catch (Exception e)
                                                        {
                                                                // A failure on one attachment is logged and the loop
                                                                // moves on to the next, so one bad attachment does
                                                                // not drop vCards already collected.
                                                                Logger.Error("Error GetVCARD: {0}", e.Message);
                                                        }
                                                        finally
                                                        {
                                                                // delete temporal files
                                                                if (File.Exists(pathAttachment)) File.Delete(pathAttachment);
                                                                if (File.Exists(pathContactItem)) File.Delete(pathContactItem);
                                                        }
                                                }
                                        }
                                        // Only this path serializes through JsonWriter with Data
                                        // set; the two other paths use ToString on a new
                                        // GetVCARDResult without Data.
                                        result = JsonFx.Json.JsonWriter.Serialize(new ZenneNor.AddInCall.GetVCARDResult() { Data = listVcard });
                                }
                                else
                                {
                                        Logger.Warning("Could not find item with EntryID {0} (GetVCARD)", entryID);
                                        result = new ZenneNor.AddInCall.GetVCARDResult().ToString();
                                }
                        }
                        catch (Exception e)
                        {
                                Logger.Error("Error get VCARD from mail: {0}", e.Message);
                                result = new ZenneNor.AddInCall.GetVCARDResult().ToString();
                        }
                        finally
                        {
                                //Garbage collection
                                Utils.ReleaseComObject(message);
                        }
                        return result;
                }


                /// <summary>
                /// Handle AddinCall refreshCurrentFolder from ox_api.js
                /// </summary>
                public string RefreshCurrentFolder(string jsonArg)
                {
                        // Forces Outlook to redisplay the folder named by EntryID in the JSON
                        // argument when it is the folder open in Globals.Explorer, by switching to
                        // the Inbox and back. Data is false when either folder cannot be found or
                        // an exception occurs, and true otherwise, including when no refresh was
                        // needed.
                        try
                        {
                                Logger.Info("Trying to refresh folder...");
                                ZenneNor.AddInCall.RefreshCurrentFolderCall args = JsonFx.Json.JsonReader.Deserialize<ZenneNor.AddInCall.RefreshCurrentFolderCall>(jsonArg);
                                // Uses Globals.Explorer, set in OnConnection, rather than asking
                                // Outlook for the active explorer at this moment.
                                MAPIFolder currentFolder = (Globals.Explorer as _Explorer).CurrentFolder;
                                if (currentFolder != null)
                                {
                                        Logger.Verbose("EntryID of current folder is: {0}", currentFolder.EntryID);
                                        Logger.Verbose("Current folder is: {0}", currentFolder.Name);
                                }
                                else
                                {
                                        Logger.Error("Not able to determine current folder...");
                                        return JsonFx.Json.JsonWriter.Serialize((new ZenneNor.AddInCall.RefreshCurrentFolderResult { Data = false }));
                                }

                                string entryIDChanged = args.EntryID;
                                Logger.Verbose("EntryID of changed folder is: {0}", entryIDChanged);
                                MAPIFolder changedFolder = Globals.NameSpaceMAPI.GetFolderFromID(entryIDChanged);
                                if (changedFolder != null) Logger.Verbose("Current folder is: {0}", changedFolder.Name);
                                else
                                {
                                        Logger.Error("Not able to determine changed folder...");
                                        return JsonFx.Json.JsonWriter.Serialize((new ZenneNor.AddInCall.RefreshCurrentFolderResult { Data = false }));
                                }

                                // Example: folder X is open and X changed, so the Inbox is shown,
                                // then X again, and Data is true; folder Y is open and X changed,
                                // so nothing is switched and Data is still true.
                                if (currentFolder.EntryID == changedFolder.EntryID)
                                {
                                        Logger.Verbose("Current folder and changed folder are equal...");
                                        Logger.Verbose("Trying to change folder to inbox...");
                                        (Globals.Explorer as _Explorer).CurrentFolder = Globals.NameSpaceMAPI.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
                                        Logger.Verbose("Trying to change folder to {0}...", changedFolder.Name);
                                        (Globals.Explorer as _Explorer).CurrentFolder = changedFolder;
                                        Logger.Info("Folder refresh successful");
                                        return JsonFx.Json.JsonWriter.Serialize((new ZenneNor.AddInCall.RefreshCurrentFolderResult { Data = true }));
                                }
                                else
                                {
                                        Logger.Info("Current folder and changed folder are not equal, no need to refresh");
                                        return JsonFx.Json.JsonWriter.Serialize((new ZenneNor.AddInCall.RefreshCurrentFolderResult { Data = true }));
                                }
                        }
                        catch (Exception e)
                        {
                                Logger.Error("Error refreshing the current folder: {0}", e.Message);
                                Logger.Verbose(e.StackTrace);
                                // The stack trace goes to Verbose only; the reply is Data false,
                                // as in the not-found cases.
                                return JsonFx.Json.JsonWriter.Serialize((new ZenneNor.AddInCall.RefreshCurrentFolderResult { Data = false }));
                        }

                }
                #endregion

                #region COM api Ribbon interfaces

                /// <summary>
                /// Ribbon toggle callback. In disabled mode it returns without touching
                /// cancelDefault; otherwise cancelDefault is reset to false before the UI sees it,
                /// so the built-in action of a repurposed control runs unless the UI sets it to
                /// true.
                /// </summary>
                public void OnToggleAction(IRibbonControl control, bool pressed, ref bool cancelDefault)
                {
                        if (Globals.OXSync == null) return;

                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.OnToggleAction({0}, {1}, {2})", control != null ? control.Id : string.Empty, pressed, cancelDefault);
                                cancelDefault = false;
                                if (addInUI != null) addInUI.OnToggleAction(control, pressed, ref cancelDefault);
                                Logger.Verbose("<-- ZenreNor.Connect.OnToggleAction({0}, {1}, {2})", control != null ? control.Id : string.Empty, pressed, cancelDefault);
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error handling IRibbonExtensibility.OnToggleAction callback");
                        }
                }

                /// <summary>
                /// Button callback; ignored in disabled mode, otherwise passed to the UI with the
                /// control's Id logged, empty for a null control.
                /// </summary>
                public void OnAction(IRibbonControl control)
                {
                        if (Globals.OXSync == null) return;

                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.OnAction({0})", control != null ? control.Id : string.Empty);
                                if (addInUI != null) addInUI.OnAction(control);
                                Logger.Verbose("<-- ZenreNor.Connect.OnAction({0})", control != null ? control.Id : string.Empty);
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error handling IRibbonExtensibility.OnAction callback");
                        }
                }

                /// <summary>
                /// The ribbon getters from here on share one pattern: they also run in disabled
                /// mode, ask addInUI, and fall back to false or null when it is null or throws.
                /// GetVisible is the only virtual one, so a subclass can override visibility.
                /// </summary>
                public virtual bool GetVisible(IRibbonControl control)
                {
                        bool visible = false;
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.GetVisible({0})", control != null ? control.Id : string.Empty);
                                if (addInUI != null) visible = addInUI.GetVisible(control);
                                Logger.Verbose("<-- ZenreNor.Connect.GetVisible({0}) : {1}", control != null ? control.Id : string.Empty, visible);
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error handling IRibbonExtensibility.GetVisible callback");
                        }
                        return visible;
                }

                /// <summary>
                /// Passes the IRibbonUI that Office supplies on ribbon load to the UI; this class
                /// keeps no reference to it.
                /// </summary>
                public void OnLoad(IRibbonUI ribbonUI)
                {

                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.OnLoad({0})", ribbonUI);
                                if (addInUI != null) addInUI.OnLoad(ribbonUI);
                                Logger.Verbose("<-- ZenreNor.Connect.OnLoad({0})", ribbonUI);
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error handling IRibbonExtensibility.OnLoad callback");
                        }
                }

                /// <summary>
                /// Returns false, which shows the control disabled, when no UI exists or the UI
                /// throws.
                /// </summary>
                public bool GetEnabled(IRibbonControl control)
                {
                        bool enabled = false;
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.GetEnabled({0})", control != null ? control.Id : string.Empty);
                                if (addInUI != null) enabled = addInUI.GetEnabled(control);
                                Logger.Verbose("<-- ZenreNor.Connect.GetEnabled({0}) : {1}", control != null ? control.Id : string.Empty, enabled);
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error handling IRibbonExtensibility.GetEnabled callback");
                        }
                        return enabled;
                }

                /// <summary>
                /// Null is returned when there is no UI or it fails, so the control gets no image
                /// from this callback.
                /// </summary>
                public stdole.IPictureDisp GetImage(IRibbonControl control)
                {
                        stdole.IPictureDisp image = null;
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.GetImage({0})", control != null ? control.Id : string.Empty);
                                if (addInUI != null) image = addInUI.GetImage(control);
                                Logger.Verbose("<-- ZenreNor.Connect.GetImage({0}) : {1}", control != null ? control.Id : string.Empty, image);
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error handling IRibbonExtensibility.GetImage callback");
                        }
                        return image;
                }

                /// <summary>
                /// The label, screentip and supertip getters all return null when the UI is missing
                /// or throws.
                /// </summary>
                public string GetLabel(IRibbonControl control)
                {
                        string label = null;
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.GetLabel({0})", control != null ? control.Id : string.Empty);
                                if (addInUI != null) label = addInUI.GetLabel(control);
                                Logger.Verbose("<-- ZenreNor.Connect.GetLabel({0}) : {1}", control != null ? control.Id : string.Empty, label);
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error handling IRibbonExtensibility.GetLabel callback");
                        }
                        return label;
                }

                public string GetScreentip(IRibbonControl control)
                {
                        string screentip = null;
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.GetScreentip({0})", control != null ? control.Id : string.Empty);
                                if (addInUI != null) screentip = addInUI.GetScreentip(control);
                                Logger.Verbose("<-- ZenreNor.Connect.GetScreentip({0}) : {1}", control != null ? control.Id : string.Empty, screentip);
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error handling IRibbonExtensibility.GetScreentip callback");
                        }
                        return screentip;
                }

                public string GetSupertip(IRibbonControl control)
                {
                        string supertip = null;
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.GetSupertip({0})", control != null ? control.Id : string.Empty);
                                if (addInUI != null) supertip = addInUI.GetSupertip(control);
                                Logger.Verbose("<-- ZenreNor.Connect.GetSupertip({0}) : {1}", control != null ? control.Id : string.Empty, supertip);
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error handling IRibbonExtensibility.GetSupertip callback");
                        }
                        return supertip;
                }

                /// <summary>
                /// Returns the ribbon XML the UI supplies for the given RibbonID; null when addInUI
                /// is missing or throws, in which case that ribbon gets no custom controls from
                /// this add-in.
                /// </summary>
                public string GetCustomUI(string RibbonID)
                {
                        string customUI = null;
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.GetCustomUI({0})", RibbonID);
                                if (addInUI != null) customUI = addInUI.GetCustomUI(RibbonID);
                                Logger.Verbose("<-- ZenreNor.Connect.GetCustomUI({0}) : {1}", RibbonID, customUI);
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error handling IRibbonExtensibility.GetCustomUI event");
                        }
                        return customUI;
                }
                #endregion
        }
}
