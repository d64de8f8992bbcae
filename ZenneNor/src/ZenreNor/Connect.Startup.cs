using System;
using System.ComponentModel;
using ZenneNor;
using ZenneNor.Configuration;
using ZenneNor.Public;

namespace ZenreNor
{
        public partial class Connect
        {
                /// <summary>
                /// called when Outlook has finished loading: joins the parts that watch Outlook
                /// </summary>
                /// <param name="custom"></param>
                public void OnStartupComplete(ref System.Array custom)
                {
                        // The watcher runs on a background thread. The options page handler is
                        // joined only if starting the watcher did not throw, because both share
                        // one try.
                        try
                        {
                                Logger.Verbose("--> ZenreNor.Connect.OnStartupComplete( )");
                                Globals.offlineStateWatcher = new BackgroundWorker();
                                Globals.offlineStateWatcher.WorkerSupportsCancellation = true;
                                Globals.offlineStateWatcher.DoWork += new DoWorkEventHandler(offlineStateWatcher_DoWork);
                                Globals.offlineStateWatcher.RunWorkerAsync();
                                Globals.NameSpaceMAPI.OptionsPagesAdd += OnNameSpaceMAPIOptionsPagesAdd;
                                Logger.Verbose("<-- ZenreNor.Connect.OnStartupComplete( )");
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error completing startup");
                        }
                }

                /// <summary>
                /// stops the watcher and the user interface, saves the settings and tells the sync
                /// engine, then lets go of Outlook's objects
                /// </summary>
                private void Shutdown()
                {
                        // Set first and outside the try, so it holds even when a later step
                        // throws.
                        Settings.ShuttingDown = true;
                        try
                        {
                                // CancelAsync only raises CancellationPending for the worker to
                                // poll. It does not wait for the worker to end.
                                if (Globals.offlineStateWatcher != null) Globals.offlineStateWatcher.CancelAsync();
                                if (addInUI != null) addInUI.Shutdown();
                                // Saved after the user interface has shut down and before the sync
                                // engine is told.
                                Settings.Save();
                                if (Globals.OXSync != null) Globals.OXSync.NotifyShutdown();
                        }
                        catch (Exception e)
                        {
                                Tools.LogException(e, "error shutting down");
                        }
                        finally
                        {
                                // The Outlook objects are released even when a step above throws.
                                Utils.ReleaseComObject(Globals.Explorer);
                                Utils.ReleaseComObject(Globals.NameSpaceMAPI);
                                Utils.ReleaseComObject(Globals.Application);
                        }
                }
        }
}
