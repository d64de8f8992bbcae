/*
 * Wraps an Outlook Explorer window, keeps its own reference to the folder the explorer shows, and
 * reacts to folder switches. On each switch the previous folder listener is unadvised and the old
 * folder released, and the new folder is looked up again by EntryID and StoreID. When OXSync
 * reports the folder synchronizable, a FolderListener may be attached and a synchronization is
 * scheduled. Close is forwarded as the Closed event carrying the wrapper's Id, so an owner can
 * drop the wrapper by that key.
 */
using System;
using _Outlook = Microsoft.Office.Interop.Outlook;
using ZenneNor.Configuration;
using ZenneNor.Public;
using ZenreNor;

namespace ZenneNor.Outlook
{
    public class ExplorerWrapper
    {        
        #region State
        /// <summary>
        /// Fresh Guid per wrapper; it identifies this wrapper in Closed.
        /// </summary>
        public Guid Id { get; private set; }
        public event ExplorerWrapperClosedEventHandler Closed;
        public _Outlook.Explorer Explorer { get; private set; }
        /// <summary>
        /// Folder object held by the wrapper itself, replaced and released on every switch; null
        /// until the first switch.
        /// </summary>
        public _Outlook.MAPIFolder CurrentFolder { get; private set; }

        /// <summary>
        /// Caption of the explorer window, also used by ToString for log lines.
        /// </summary>
        public String Name
        {
            get
            {
                return this.Explorer.Caption;
            }
        }
        #endregion

        #region Constructor
        public ExplorerWrapper(_Outlook.Explorer explorer)
        {
            this.Id = Guid.NewGuid();
            this.Explorer = explorer;
            // Close is subscribed through ExplorerEvents_10_Event because the Explorer interface
            // also has a Close method, which makes the event name ambiguous on the plain
            // interface.
            this.Explorer.FolderSwitch += Explorer_FolderSwitch;
            ((_Outlook.ExplorerEvents_10_Event)this.Explorer).Close += Explorer_Close;
        }
        #endregion

        #region Events
        #region close
        private void Explorer_Close()
        {
            if (null != this.Closed)
            {
                this.Closed(this.Id);
            }
        }
        #endregion

        #region folder switch
        /// <summary>
        /// The whole handler runs in one try block, so any failure is logged and the event returns
        /// normally to Outlook.
        /// </summary>
        private void Explorer_FolderSwitch()
        {
            try
            {
                Logger.Verbose("{0}: Explorer_FolderSwitch, new folder is {1}, previous folder is '{2}'.",
                    this,
                    (Explorer.CurrentFolder != null ? Explorer.CurrentFolder.Name : String.Empty),
                    (CurrentFolder != null ? CurrentFolder.Name : String.Empty));
                // Compares object references with the cached folder; nothing below runs when they
                // are the same object.
                if (this.Explorer.CurrentFolder != this.CurrentFolder)
                {
                    Logger.Verbose("{0}: current folder has changed.", this);                    
                    // The previous folder's listener is unadvised and dropped before its folder is
                    // released, so no listener keeps a reference to a released COM object.
                    if (null != this.folderListener)
                    {
                        this.folderListener.Unadvise();
                    }
                    this.folderListener = null;

                    // release old COM object
                    Utils.ReleaseComObject(this.CurrentFolder);
                    this.CurrentFolder = null;
                    // Forcing a collection and waiting for finalizers lets remaining runtime
                    // wrappers of the old folder be finalized now, before a new folder object is
                    // fetched.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    try
                    {
                        // Fetching by EntryID and StoreID gives the wrapper a folder object of its
                        // own rather than the one the Explorer hands out; if the lookup fails, the
                        // Explorer's folder object is used instead.
                        this.CurrentFolder = Globals.NameSpaceMAPI.GetFolderFromID(this.Explorer.CurrentFolder.EntryID, this.Explorer.CurrentFolder.StoreID);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "error getting folder from entry id");
                        this.CurrentFolder = this.Explorer.CurrentFolder;
                    }

                    Logger.Verbose("{0}: current folder set to {1}.", this, (this.CurrentFolder != null ? this.CurrentFolder.Name : String.Empty));                                  
                    if (this.CurrentFolder != null)
                    {
                        // EntryID is checked for null before being passed to OXSync, and a missing
                        // OXSync counts as not synchronizable.
                        if (this.CurrentFolder.EntryID != null && Globals.OXSync != null && Globals.OXSync.IsSyncable(this.CurrentFolder.EntryID))
                        {
                            Logger.Info("{0}: switching folder to '{1}' (synchronizable).", this, this.CurrentFolder.FullFolderPath);
                            // The listener is set up only when integrity checks are not disabled
                            // in Settings and Outlook supports MAPIFolderEvents_12.
                            if (false == Settings.DisableIntegrityChecks && ExplorerWrapper.hasFolderEvents12)
                            {
                                try
                                {
                                    // No second listener is created for a folder whose EntryID
                                    // matches calendarListener's, so that folder is not watched
                                    // twice.
                                    if (null == calendarListener || calendarListener.FolderEntryID != this.CurrentFolder.EntryID)
                                    {
                                        this.folderListener = new FolderListener(this.CurrentFolder, false);
                                    }
                                    else
                                    {
                                        Logger.Verbose("{0}: FolderListener for personal calendar already initialized.", this);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Tools.LogException(ex, "error initializing folder listener");
                                }
                            }

                            // direct OXSync to this folder
                            Logger.Verbose("{0}: Triggering sychronization of '{1}' [{2}]...", this, this.CurrentFolder.FullFolderPath, CurrentFolder.EntryID);
                            try
                            {
                                // Scheduling is attempted even when the listener could not be
                                // created; its failure is logged with the folder path and EntryID.
                                Globals.OXSync.SheduleSync(this.CurrentFolder.EntryID);
                                Logger.Verbose("{0}: Synchronization triggered successfully.", this);
                            }
                            catch (Exception ex)
                            {
                                Tools.LogException(ex, String.Format("Error synchronizing '{0}' [{1}]", this.CurrentFolder.FullFolderPath, CurrentFolder.EntryID));
                            }
                        }
                        else
                        {
                            Logger.Info("{0}: switching folder to '{1}' (not synchronizable).", this, this.CurrentFolder.FullFolderPath);
                        }
                    }
                    else
                    {
                        Logger.Info("{0}: no folder selected.");
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling Explorer_FolderSwitch event");
            }
        }
        #endregion
        #endregion
        #region integrity checking

        #region state
        /// <summary>
        /// Listener for the current folder, replaced on each switch and unadvised before its folder
        /// is released.
        /// </summary>
        FolderListener folderListener;
        /// <summary>
        /// Listener for the personal calendar; the current folder's EntryID is compared against it
        /// before folderListener is created.
        /// </summary>
        FolderListener calendarListener;
        #endregion

        #region FolderEvents_12 vs MAPIFolderEvents_12
        private static Boolean? _hasFolderEvents12 = null;
        /// <summary>
        /// Computes and caches, once per process since the field is static, whether Outlook's major
        /// version is 12 or higher; an unknown (null) version gives false. Example: version 14.0
        /// gives true and 11.0 gives false, and the log line appears only on the first true
        /// evaluation.
        /// </summary>
        protected static Boolean hasFolderEvents12
        {
            get
            {
                // MAPIFolderEvents_12 is only used with Outlook version 12 or later.
                if (null == _hasFolderEvents12)
                {
                    _hasFolderEvents12 = ((null != Globals.OutlookVersion) && (12 <= Globals.OutlookVersion.Major));
                    if ((bool)_hasFolderEvents12)
                    {
                        Logger.Verbose("Using 'MAPIFolderEvents_12'.");
                    }
                }
                return (bool)_hasFolderEvents12;
            }
        }
        #endregion

        #endregion

        public override String ToString()
        {
            return String.Format("ExplorerWrapper [{0}]", this.Name);
        }
    }
}
