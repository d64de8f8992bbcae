/*
 * Guards Outlook folder moves and item moves for synchronized folders, and keeps a tree of
 * listeners in step with the folder hierarchy. Each FolderListener attaches to one MAPIFolder's
 * before-move events and to its Folders collection. Subfolders that Utils.IsSyncable accepts get
 * their own child listener, stored by EntryID, so the tree grows on FolderAdd and is pruned on
 * FolderRemove. The before-move handlers classify the source folder through a lazily fetched
 * OXSimpleFolder and classify the item or target through helper checks. They then cancel forbidden
 * moves, show a message, and in some trash cases offer a permanent delete in place of the move.
 * Unadvise detaches a listener and, recursively, every child below it.
 */
using ZenneNor.Forms;
using ZenneNor.Interop;
using ZenneNor.Public;
using ZenneNor.Public.Ajax;
using ZenneNor.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.WindowsAPICodePack.Dialogs;
using SYTENOR;
using Environment = System.Environment;
using Exception = System.Exception;
using Folders = Microsoft.Office.Interop.Outlook.Folders;
using FolderType = ZenneNor.Public.Ajax.Folders.FolderType;
using Globals = ZenreNor.Globals;
using Settings = ZenneNor.Configuration.Settings;

namespace ZenneNor.Outlook
{
    public partial class FolderListener
    {
        /// <summary>
        /// Source of the folder's BeforeFolderMove and BeforeItemMove events; kept in a field so
        /// Unadvise can detach from the same instance the constructor attached to.
        /// </summary>
        private MAPIFolderEvents_12_EventProviderEx folderEventProvider;
        /// <summary>
        /// This folder's subfolder collection, whose FolderAdd and FolderRemove events drive the
        /// child-listener tree; held for the listener's lifetime because both the handlers and
        /// folders_FolderRemove read it.
        /// </summary>
        protected Folders folders;
        /// <summary>
        /// Child listeners keyed by subfolder EntryID; only syncable subfolders get an entry, and
        /// folders_FolderRemove compares these keys against the subfolders still present.
        /// </summary>
        protected Dictionary<string, FolderListener> folderListeners;

        /// <summary>
        /// Cached answers of the folder-type properties below; null means not yet computed, and
        /// once a value is set it is never recomputed for this listener.
        /// </summary>
        private bool? _isMailFolder;
        private bool? _isPrivateFolder;
        private bool? _isPublicFolder;
        private bool? _isSharedFolder;
        private bool? _isSystemFolder;
        private bool? _isTrashFolder;
        /// <summary>
        /// Lazily fetched simple-folder view of this folder; it stays null while fetching fails, so
        /// each read of oxSimpleFolder tries again.
        /// </summary>
        private OXSimpleFolder _oxSimpleFolder;

        #region --- Constructor & Properties ---
        /// <summary>
        /// Defaults to recursive, so a listener built this way covers the folder and every syncable
        /// subfolder below it.
        /// </summary>
        public FolderListener(MAPIFolder folder) : this(folder, true)
        {
        }

        /// <summary>
        /// Listens to the folder's moves and to subfolders being added or removed; with recursive,
        /// also to the subfolders it has already (and theirs), as for a folder moved in.
        /// </summary>
        public FolderListener(MAPIFolder folder, bool recursive)
        {
            // EntryID is captured once here; the move handlers compare targets against it and pass
            // it to Utils.IsSyncable and Utils.GetSimpleFolder.
            Folder = folder;
            FolderEntryID = folder.EntryID;
            folderEventProvider = new MAPIFolderEvents_12_EventProviderEx(folder);
            folderEventProvider.BeforeFolderMove += folderEventProvider_BeforeFolderMove;
            folderEventProvider.BeforeItemMove += folderEventProvider_BeforeItemMove;
            // The dictionary must exist before the recursive loop below, because folders_FolderAdd
            // stores each child listener into it.
            folderListeners = new Dictionary<string, FolderListener>();
            folders = folder.Folders;
            folders.FolderAdd += folders_FolderAdd;
            folders.FolderRemove += folders_FolderRemove;
            if (recursive)
            {
                // Reuses the FolderAdd handler for existing subfolders, so they are filtered by
                // IsSyncable and keyed by EntryID exactly like folders added later. Each child is
                // built with the one-argument constructor, which is recursive again, so the walk
                // reaches the whole syncable subtree.
                foreach (MAPIFolder subfolder in folders)
                {
                    folders_FolderAdd(subfolder);
                }
            }
        }

        /// <summary>
        /// Stops this listener, its folders' handlers and its child listeners, before it is
        /// dropped.
        /// </summary>
        public void Unadvise()
        {
            // Detaches the same handler delegates the constructor attached. The child dictionary
            // is not cleared here; folders_FolderRemove removes or clears entries itself after
            // calling Unadvise.
            folderEventProvider.BeforeFolderMove -= folderEventProvider_BeforeFolderMove;
            folderEventProvider.BeforeItemMove -= folderEventProvider_BeforeItemMove;
            folders.FolderAdd -= folders_FolderAdd;
            folders.FolderRemove -= folders_FolderRemove;
            // Recurses depth-first, so one call on the root detaches every listener in its tree.
            foreach (FolderListener listener in folderListeners.Values)
            {
                listener.Unadvise();
            }
        }

        public MAPIFolder Folder { get; private set; }

        public string FolderEntryID { get; private set; }

        /// <summary>
        /// Unlike the other type flags, this one asks Utils about the Outlook folder directly
        /// instead of reading oxSimpleFolder.
        /// </summary>
        protected bool isTrashFolder
        {
            get
            {
                if (!_isTrashFolder.HasValue)
                {
                    _isTrashFolder = Utils.IsTrashFolder(Folder);
                }
                return _isTrashFolder.GetValueOrDefault();
            }
        }

        protected bool isSharedFolder
        {
            get
            {
                if (!_isSharedFolder.HasValue)
                {
                    // If the simple folder can't be fetched, the flag is cached as false and stays
                    // false for this listener even if a later read of oxSimpleFolder succeeds; the
                    // public, private, system and mail flags behave the same way.
                    _isSharedFolder = oxSimpleFolder != null && FolderType.Shared == oxSimpleFolder.Type;
                }
                return _isSharedFolder.GetValueOrDefault();
            }
        }

        protected bool isPublicFolder
        {
            get
            {
                if (!_isPublicFolder.HasValue)
                {
                    // The shared, public, private, system and mail flags all compare the same
                    // single Type value, so at most one of them is true for a folder.
                    _isPublicFolder = oxSimpleFolder != null && FolderType.Public == oxSimpleFolder.Type;
                }
                return _isPublicFolder.GetValueOrDefault();
            }
        }

        protected bool isPrivateFolder
        {
            get
            {
                if (!_isPrivateFolder.HasValue)
                {
                    _isPrivateFolder = oxSimpleFolder != null && FolderType.Private == oxSimpleFolder.Type;
                }
                return _isPrivateFolder.GetValueOrDefault();
            }
        }

        protected bool isSystemFolder
        {
            get
            {
                if (!_isSystemFolder.HasValue)
                {
                    _isSystemFolder = oxSimpleFolder != null && FolderType.SystemFolder == oxSimpleFolder.Type;
                }
                return _isSystemFolder.GetValueOrDefault();
            }
        }

        protected bool isMailFolder
        {
            get
            {
                if (!_isMailFolder.HasValue)
                {
                    _isMailFolder = oxSimpleFolder != null && FolderType.Mail == oxSimpleFolder.Type;
                }
                return _isMailFolder.GetValueOrDefault();
            }
        }

        protected OXSimpleFolder oxSimpleFolder
        {
            get
            {
                // Fetched by the EntryID captured at construction. A failure is logged and null is
                // returned; callers either test for null or let the resulting exception reach
                // their own catch block.
                if (_oxSimpleFolder == null)
                {
                    try
                    {
                        _oxSimpleFolder = Utils.GetSimpleFolder(FolderEntryID);
                    }
                    catch (Exception ex)
                    {
                        Tools.LogException(ex, "error creating OXSimpleFolder");
                    }
                }
                return _oxSimpleFolder;
            }
        }

        #endregion

        #region --- Events handling ---
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "")]
        void folderEventProvider_BeforeFolderMove(MAPIFolder MoveTo, ref bool Cancel)
        {
            try
            {
                // MoveTo may be null here, in which case the log shows an empty path.
                Logger.Verbose("{0}: folderEventProvider_BeforeFolderMove('{1}')", this, MoveTo != null ? MoveTo.FullFolderPath : "");

                // only Check the folders we are interested in:
                if (!Utils.IsSyncable(FolderEntryID))
                {
                    // Non-syncable folders are left to Outlook unchecked; the finally block still
                    // releases MoveTo.
                    Logger.Verbose("Folder not synchronizable, skipping checks.");
                    return;
                }

                // Checked first. The collected-addresses folder is guarded only when the global
                // deny flag is set and its ID is known, and it is matched by the OX folder Id, not
                // by the Outlook EntryID.
                if (Globals.ContactCollectFolderDeleteDenied && !string.IsNullOrEmpty(Globals.ContactCollectFolderID) && oxSimpleFolder.Id == Globals.ContactCollectFolderID)
                {
                    // don't allow to move the collected adresses folder
                    Logger.Error("{0}: Deleting of collected adresses folder is not allowed, cancelling item move event.", this);
                    // Setting Cancel through the ref parameter is what stops the move; the message
                    // box only informs the user.
                    Cancel = true;
                    MessageBox.Show(Resources.ErrorDeleteCollectedAddresses, Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (isSystemFolder)
                {
                    // don't allow to move system folders (like 'Inbox', etc.)
                    Logger.Error("{0}: Detected move of system folder, cancelling item move event.", this);
                    Cancel = true;
                    // Builds two lines: the move error with this folder's name, then the reason on
                    // the next line.
                    var msg = string.Format("{0}{1}{2}", string.Format(Resources.ErrorMovingItem, Folder.Name), Environment.NewLine, Resources.ErrorNoMoveOfSystemFolders);
                    MessageBox.Show(msg, Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // moving of public folders to another folder is not allowed
                    var folder = OXSimpleFolder.Create(MoveTo.EntryID);
                    // A failed lookup of the target throws into the catch below, which only logs,
                    // so Cancel stays false.
                    if (folder == null)
                    {
                        throw new ApplicationException("unable to get target folder");
                    }

                    #region --- Check public folders can be moved into trash folder ---
                    // A public folder may stay under public folders or go to a trash folder; any
                    // other target cancels. When this outer condition holds but the target is
                    // trash, nothing is cancelled and the else-if checks below are skipped.
                    if (isPublicFolder && FolderType.Public != folder.Type && !folder.IsPublicFolders)
                    {
                        if (!folder.IsTrashFolder)
                        {
                            Logger.Error("{0}: Detected move of public folder to a non-public folder, cancelling item move event.", this);
                            Cancel = true;
                            var msg = string.Format("{0}{1}{2}", string.Format(Resources.ErrorMovingItem, Folder.Name), Environment.NewLine, Resources.ErrorNoMoveOfPublicFolder);
                            MessageBox.Show(msg, Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    #endregion

                    #region --- Check private folders can not be moved to non private folder ---
                    else if (isPrivateFolder && (FolderType.Public == folder.Type || FolderType.Shared == folder.Type || folder.IsPublicFolders || folder.IsSharedFolders))
                    {
                        // Both the target's Type and its IsPublicFolders/IsSharedFolders flags are
                        // tested, so either form of public or shared target cancels the move of a
                        // private folder.
                        Logger.Error("{0}: Detected move of private folder to a non-private folder, cancelling item move event.", this);
                        Cancel = true;
                        var msg = string.Format("{0}{1}{2}", string.Format(Resources.ErrorMovingItem, Folder.Name), Environment.NewLine, Resources.ErrorNoMoveOfPrivateFolder);
                        MessageBox.Show(msg, Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    #endregion

                    #region --- Check mail folders can not be moved to outside the private destination ---
                    else if (isMailFolder && (FolderType.Public == folder.Type || folder.IsPublicFolders))
                    {
                        // Mail folders are refused only for public targets; shared targets pass
                        // this check.
                        Logger.Error("{0}: Detected move of mail folder to a public folder, cancelling item move event.", this);
                        Cancel = true;
                        var msg = string.Format("{0}{1}{2}", string.Format(Resources.ErrorMovingItem, Folder.Name), Environment.NewLine, Resources.ErrorNoMailBelowPublicFolders);
                        MessageBox.Show(msg, Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; Cancel keeps whatever value it had when the
                // exception was raised.
                Tools.LogException(ex, "error handling BeforeFolderMove event");
            }
            finally
            {
                // MoveTo is released on every path, including the early return for non-syncable
                // folders.
                Utils.ReleaseComObject(MoveTo);
            }
        }

        void folderEventProvider_BeforeItemMove(object Item, MAPIFolder MoveTo, ref bool Cancel)
        {
            try
            {
                // The title is read before the syncable check so the log line and any message can
                // name the item; GetTitle returns an empty string when reading fails.
                var itemTitle = GetTitle(Item);

                Logger.Verbose("{0}: folderEventProvider_BeforeItemMove('{1}')", this, itemTitle);

                // only Check the folders we are interested in:
                if (!Utils.IsSyncable(FolderEntryID))
                {
                    Logger.Verbose("Folder not synchronizable, skipping checks.");
                    return;
                }

                #region --- Check items moved from shared folder to trash ---
                // Branches are tried in order: shared, public, recurring appointment, appointment
                // with resource. An item leaving a shared or public folder is judged only by that
                // branch, so the appointment checks never apply to it.
                if (IsMoveFromSharedFolder(Item, MoveTo))
                {
                    if (IsMoveToTrash(Item, MoveTo))
                    {
                        // A cancelled appointment, either a single one or the master of a series,
                        // is let through to trash unchanged, so Cancel stays false.
                        if (IsCancelled(Item))
                        {
                            // if meeting status is already 'Cancelled', skip checks to make Cancelled status sync back from request
                            Logger.Warning("{0}: Detected move of item from shared folder to trash, but meeting status is already 'Cancelled' - won't intercept.", this);
                        }
                        else
                        {
                            Logger.Error("{0}: Detected move of item from shared folder to trash, cancelling item move event.", this);
                            // The move is cancelled on every path through this branch; what
                            // follows decides only whether the item is hard deleted instead.
                            Cancel = true;

                            Logger.Verbose("Checking if dialog \"FromShareToTrash\" is suppressed by user...");
                            // When the dialog is suppressed, the item is deleted at once without
                            // asking.
                            if (TaskDialogTools.IsSuppressedDialog("FromShareToTrash"))
                            {
                                Logger.Verbose("Dialog \"FromShareToTrash\" is suppressed, item will be hard deleted automatically.");
                                DeleteItem(Item);
                                // Clearing the local after DeleteItem, which has already released
                                // the item, makes the finally block receive null rather than that
                                // object.
                                Item = null;
                            }
                            else
                            {
                                Logger.Verbose("Dialog \"FromShareToTrash\" is not suppressed.");
                                // With {0} as the newline, the format "{1}{0}{0}{2}" gives the
                                // shared-folder reason, a blank line, then the permanent-delete
                                // prompt; the item title is passed as a separate argument.
                                TaskDialogCheckBoxResult dialogResult = TaskDialogTools.ShowTaskDialog(
                                    TaskDialogStandardIcon.Warning,
                                    String.Format("{1}{0}{0}{2}",
                                                  Environment.NewLine,
                                                  Resources.ErrorNoMoveFromSharedFolder,
                                                  Resources.ErrorPermanentlyDeleteInsteadOfMove),
                                    string.Format(Resources.ErrorMovingItem, itemTitle),
                                    Resources.DoNotShowAgain,
                                    TaskDialogStandardButtons.Ok | TaskDialogStandardButtons.Cancel);

                                // Example: checkbox ticked with OK gives true; ticked with Cancel
                                // gives false; a null checkbox result is not equal to true and
                                // also gives false.
                                var suppressChecked = (dialogResult.ResultCheckbox == true) && dialogResult.ResultDialog == TaskDialogResult.Ok;
                                Logger.Verbose("Setting suppress value for dialog \"FromShareToTrash\" to {0}", suppressChecked.ToString());
                                // Saved whatever button was pressed, but suppression is only set
                                // together with OK, so Cancel never leads to silent deletes later.
                                TaskDialogTools.SuppressDialog("FromShareToTrash", suppressChecked);

                                // OK hard deletes through this source folder's simple-folder
                                // interface; Cancel leaves the item where it was, because the move
                                // itself is already cancelled.
                                if (dialogResult.ResultDialog == TaskDialogResult.Ok)
                                {
                                    DeleteItem(Item);
                                    Item = null;
                                }
                                else
                                {
                                    Logger.Verbose("User choose not to delete item. Skipping...");
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any non-trash move out of a shared folder is refused outright; a target
                        // carrying this folder's own EntryID does not count as leaving the folder.
                        Logger.Error("{0}: Detected move of item from shared folder, cancelling item move event.", this);
                        Cancel = true;
                        var msg = string.Format("{0}{1}{2}", string.Format(Resources.ErrorMovingItem, itemTitle), Environment.NewLine, Resources.ErrorNoMoveFromSharedFolder);
                        MessageBox.Show(msg, Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                #endregion

                #region --- Check items moved from public folder to trash ---
                else if (IsMoveFromPublicFolder(Item, MoveTo))
                {
                    // Same shape as the shared branch, but the delete offer is a Yes/No message
                    // box with No as the default button and no suppression option.
                    if (IsMoveToTrash(Item, MoveTo))
                    {
                        if (IsCancelled(Item))
                        {
                            // if meeting status is already 'Cancelled', skip checks to make Cancelled status sync back from request
                            Logger.Warning("{0}: Detected move of item from public folder to trash, but meeting status is already 'Cancelled' - won't intercept.", this);
                        }
                        else
                        {
                            Logger.Error("{0}: Detected move of item from public folder to trash, cancelling item move event.", this);
                            Cancel = true;
                            // Format example: {1} is the newline used three times, giving the
                            // title line, the public-folder reason, a blank line, then the
                            // permanent-delete question.
                            var msg = string.Format("{0}{1}{2}{1}{1}{3}", string.Format(Resources.ErrorMovingItem, itemTitle), Environment.NewLine, Resources.ErrorNoMoveFromPublicFolder, Resources.ErrorPermanentlyDeleteInsteadOfMove);
                            if (DialogResult.Yes == MessageBox.Show(msg, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                            {
                                DeleteItem(Item);
                                Item = null;
                            }
                        }
                    }
                    else
                    {
                        Logger.Error("{0}: Detected move of item from public folder, cancelling item move event.", this);
                        Cancel = true;
                        var msg = string.Format("{0}{1}{2}", string.Format(Resources.ErrorMovingItem, itemTitle), Environment.NewLine, Resources.ErrorNoMoveFromPublicFolder);
                        MessageBox.Show(msg, Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                #endregion

                #region --- Check recurring appointments moved to trash ---
                else if (IsMoveOfRecurringAppointment(Item, MoveTo))
                {
                    // Trash moves of a recurring series master are cancelled and replaced by an
                    // optional hard delete; moves of it to any other folder are refused outright.
                    if (IsMoveToTrash(Item, MoveTo))
                    {
                        if (IsCancelled(Item))
                        {
                            // if meeting status is already 'Cancelled', skip checks to make Cancelled status sync back from request
                            Logger.Warning("{0}: Detected move of recurring appointment to trash, but meeting status is already 'Cancelled' - won't intercept.", this);
                        }
                        else
                        {
                            Logger.Error("{0}: Detected move of recurring appointment to trash, cancelling item move event.", this);
                            Cancel = true;
                            var msg = string.Format("{0}{1}{2}{1}{1}{3}", string.Format(Resources.ErrorMovingItem, itemTitle), Environment.NewLine, Resources.ErrorNoMoveRecurringAppointments, Resources.ErrorPermanentlyDeleteInsteadOfMove);
                            if (DialogResult.Yes == MessageBox.Show(msg, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                            {
                                DeleteItem(Item);
                                Item = null;
                            }
                        }
                    }
                    else
                    {
                        Logger.Error("{0}: Detected move of recurring appointment, cancelling item move event.", this);
                        Cancel = true;
                        var msg = string.Format("{0}{1}{2}", string.Format(Resources.ErrorMovingItem, itemTitle), Environment.NewLine, Resources.ErrorNoMoveRecurringAppointments);
                        MessageBox.Show(msg, Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                #endregion

                #region --- Check move of appointments with resources to trash ---
                else if (IsMoveOfAppointmentWithResource(Item, MoveTo) && IsMoveToTrash(Item, MoveTo))
                {
                    // Only trash moves of appointments that have a resource recipient are
                    // intercepted; moves of such appointments to other folders pass with no
                    // action. The recipient scan runs before the trash test.
                    Logger.Error("{0}: Detected move of appointment with resources to trash, cancelling item move event.", this);
                    Cancel = true;
                    var msg = string.Format("{0}{1}{2}{1}{1}{3}", string.Format(Resources.ErrorMovingItem, itemTitle), Environment.NewLine, Resources.ErrorNoMoveAppointmentsWithResourcesToTrash, Resources.ErrorPermanentlyDeleteInsteadOfMove);
                    if (DialogResult.Yes == MessageBox.Show(msg, Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                    {
                        // The AppointmentItem cast is taken before DeleteItem, which releases
                        // Item.
                        var ai = Item as AppointmentItem;
                        DeleteItem(Item);
                        ai.Close(OlInspectorClose.olDiscard);
                        Item = null;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // A failure in any check is only logged; Cancel keeps any value already set.
                Tools.LogException(ex, "error handling folder BeforeItemMove event");
            }
            finally
            {
                // Both COM arguments are released on every path; Item is null here when it was
                // already passed to DeleteItem.
                Utils.ReleaseComObject(Item);
                Utils.ReleaseComObject(MoveTo);
            }
        }
        #endregion

        #region --- Task dialog handling ---
        void td_Opened(object sender, EventArgs e)
        {
            var td = sender as TaskDialog;
            td.Icon = td.Icon;
        }
        #endregion

        #region --- Folder handling ---
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "")]
        void folders_FolderAdd(MAPIFolder Folder)
        {
            try
            {
                // Non-syncable subfolders get no listener, and neither do their descendants, since
                // the recursive walk only continues through listeners built here.
                if (Folder != null && Utils.IsSyncable(Folder.EntryID))
                {
                    // Built with the recursive constructor, so a folder that arrives with
                    // subfolders gets listeners for its whole syncable subtree. A second add with
                    // the same EntryID overwrites the dictionary entry.
                    var listener = new FolderListener(Folder);
                    folderListeners[Folder.EntryID] = listener;
                    Logger.Verbose("{0}: Adding {1}.", this, listener);
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling folders_FolderAdd event");
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "")]
        void folders_FolderRemove()
        {
            try
            {
                // FolderRemove carries no argument naming the removed folder, so the handler
                // reconciles the dictionary with what the collection still holds.
                if (null == folders || 0 == folders.Count)
                {
                    // With no subfolders left, every child listener is detached and the dictionary
                    // emptied in one pass.
                    Logger.Verbose("{0}: Removing all child listeners.", this);
                    foreach (FolderListener listener in folderListeners.Values)
                    {
                        listener.Unadvise();
                    }
                    folderListeners.Clear();
                }
                else
                {
                    // remove event handlers for removed subfolders:
                    var cleanupList = new List<string>();
                    bool isValid;
                    // Example: listeners for A, B and C while the collection now holds A and C
                    // puts only B on the cleanup list. Each key scans all subfolders, so the cost
                    // is keys times subfolders.
                    foreach (var entryID in folderListeners.Keys)
                    {
                        isValid = false;
                        foreach (MAPIFolder folder in folders)
                        {
                            if (folder.EntryID == entryID)
                            {
                                isValid = true;
                                break;
                            }
                        }
                        if (!isValid)
                        {
                            cleanupList.Add(entryID);
                        }
                    }
                    // perform cleanup:
                    foreach (var entryID in cleanupList)
                    {
                        // Removal happens in a second loop because the dictionary can't be changed
                        // while its Keys are being enumerated.
                        Logger.Verbose("{0}: Removing {1}.", this, folderListeners[entryID]);
                        // remove event listener belongs to current folder
                        folderListeners[entryID].Unadvise();
                        folderListeners.Remove(entryID);
                    }
                    // Forces a collection and waits for finalizers so the dropped listeners and
                    // the folder references enumerated above can be reclaimed now.
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error handling folders_FolderRemove event");
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "")]
        void DeleteItem(object Item)
        {
            try
            {
                Logger.Verbose("{0}: About to delete item...", this);

                // The delete goes through this listener's folder, the source of the move, so it
                // needs the simple-folder view; without it the throw ends in the error dialog
                // below.
                if (oxSimpleFolder == null)
                {
                    throw new ApplicationException("unable to access simple folder interface, unable to delete item");
                }
                // GetEntryID returns an empty string on failure and null when the property isn't a
                // string; both are rejected.
                var entryid = GetEntryID(Item);
                if (string.IsNullOrEmpty(entryid))
                {
                    throw new ApplicationException("unable to get entry id from item");
                }
                // Deletes by EntryID through the simple-folder interface instead of moving the
                // item, which is why every caller sets Cancel before calling here.
                oxSimpleFolder.DeleteMessage(entryid);

                Logger.Info("{0}: item deleted successfully.", this);
            }
            catch (Exception ex)
            {
                // Failures are shown to the user rather than only logged; the move stays
                // cancelled, so the item stays in place.
                Utils.ShowException(ex, Resources.ErrorDeletingItem);
            }
            finally
            {
                // Releases the caller's item on every path, whether or not the delete succeeded.
                Utils.ReleaseComObject(Item);
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "")]
        void DeleteFolder(MAPIFolder folder)
        {
            try
            {
                Logger.Verbose("{0}: About to delete folder...", this);

                // Failures are only logged; the local reference is dropped and a collection forced
                // whatever the outcome.
                folder.Delete();

                Logger.Info("{0}: folder deleted successfully.", this);
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error deleting folder");
            }
            finally
            {
                folder = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
        #endregion

        #region --- Helpers ---
        protected static string GetTitle(object Item)
        {
            var title = string.Empty;

            try
            {
                // Contacts are titled by FileAs; every other item type is asked for Subject
                // through late binding, so any COM item with a Subject property works without a
                // cast.
                if (Item is ContactItem)
                {
                    title = ((ContactItem)Item).FileAs;
                }
                else
                {
                    // If Subject is missing the call throws and the title stays empty; a
                    // non-string value yields null.
                    title = Item.GetType().InvokeMember("Subject", BindingFlags.GetProperty, null, Item, null) as string;
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error getting subject from item");
            }

            return title;
        }

        protected static string GetEntryID(object Item)
        {
            var entryID = string.Empty;

            try
            {
                // Read by late binding so any item type with an EntryID property works; a failure
                // leaves the empty string.
                entryID = Item.GetType().InvokeMember("EntryID", BindingFlags.GetProperty, null, Item, null) as string;
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error getting entry id from item");
            }

            return entryID;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "")]
        bool IsCancelled(object Item)
        {
            var isCancelled = false;

            try
            {
                // Only appointments count. For a recurring one only the series master is accepted;
                // example: IsRecurring true, RecurrenceState olApptOccurrence, status cancelled
                // gives false.
                if (Item != null && Item is AppointmentItem)
                {
                    var ai = Item as AppointmentItem;
                    if (OlMeetingStatus.olMeetingCanceled == ai.MeetingStatus)
                    {
                        if (!ai.IsRecurring || OlRecurrenceState.olApptMaster == ai.RecurrenceState)
                        {
                            isCancelled = true;
                        }
                    }
                    ai = null;
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error checking for cancelled status");
            }

            return isCancelled;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "")]
        bool IsMoveToTrash(object Item, MAPIFolder MoveTo)
        {
            bool isMoveToTrash = false;

            try
            {
                // A null target is never a trash move; the item itself is not examined.
                if (null != MoveTo)
                {
                    isMoveToTrash = Utils.IsTrashFolder(MoveTo);
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error checking for move to trash");
            }

            return isMoveToTrash;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "")]
        bool IsMoveOfRecurringAppointment(object Item, MAPIFolder MoveTo)
        {
            var isMoveOfRecurringAppointment = false;

            try
            {
                if (Item != null && Item is AppointmentItem && null != MoveTo)
                {
                    var ai = Item as AppointmentItem;
                    // Only a series master counts; non-recurring appointments and single
                    // occurrences give false. A cancelled master is logged and also gives false.
                    if (ai.IsRecurring && OlRecurrenceState.olApptMaster == ai.RecurrenceState)
                    {
                        // NOTE: do not check for IsReccuring with meeting status cancelled, since there
                        //       doesn't exist an access for single exceptions ...

                        if (OlMeetingStatus.olMeetingCanceled == ai.MeetingStatus)
                        {
                            Logger.Warning("{0}: Detected move of recurring appointment, but meeting status is already 'Cancelled'.", this);
                        }
                        else
                        {
                            isMoveOfRecurringAppointment = true;
                        }
                    }
                    ai = null;
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error checking for move of recurring appointment");
            }

            return isMoveOfRecurringAppointment;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "")]
        bool IsMoveFromSharedFolder(object Item, MAPIFolder MoveTo)
        {
            var isMoveFromSharedFolder = false;

            try
            {
                // True when this folder is shared and the target is any other folder; a null
                // target or a target with this folder's own EntryID gives false, and an exception
                // is logged and gives false.
                isMoveFromSharedFolder = isSharedFolder && null != MoveTo && MoveTo.EntryID != FolderEntryID;
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error checking for move from shared folder");
            }

            return isMoveFromSharedFolder;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "")]
        bool IsMoveFromPublicFolder(object Item, MAPIFolder MoveTo)
        {
            var isMoveFromPublicFolder = false;

            try
            {
                // Same rule as for shared folders, applied to public folders.
                isMoveFromPublicFolder = isPublicFolder && null != MoveTo && MoveTo.EntryID != FolderEntryID;
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error checking for move from public folder");
            }

            return isMoveFromPublicFolder;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods", Justification = "just a report method")]
        bool IsMoveOfAppointmentWithResource(object Item, MAPIFolder MoveTo)
        {
            var isMoveOfAppointmentWithResource = false;

            try
            {
                if (Item != null && Item is AppointmentItem && null != MoveTo)
                {
                    var ai = Item as AppointmentItem;
                    OXABEIDTYPE oxabeidtype;
                    uint nFolioId;
                    // Stops at the first recipient whose address entry ExtractOXID classifies as a
                    // resource; with no recipients, or none of that type, the result stays false.
                    foreach (Recipient recpt in ai.Recipients)
                    {
                        // NOTE: The OXABEID_RESOURCE is not resolved for ExchangeUser, since ExchangeObjectResolver cannot deal with resource types.
                        //       The whole intent is only to intercept appointment with resources before moving them to trash.
                        GlobalAddressBook.Instance.ExtractOXID(recpt.AddressEntry, out oxabeidtype, out nFolioId);
                        if (oxabeidtype == OXABEIDTYPE.OXABEID_RESOURCE)
                        {
                            isMoveOfAppointmentWithResource = true;
                            break;
                        }
                    }
                    ai = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error checking appointment for resources");
            }

            return isMoveOfAppointmentWithResource;
        }
        #endregion

        public override string ToString()
        {
            // Used as {0} in every log line of this class, so log entries show the folder's name.
            return string.Format("FolderListener [{0}]", Folder != null ? Folder.Name : string.Empty);
        }
    }
}
