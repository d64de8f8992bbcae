/*
 * Provides an Outlook property page that shows folders in a checkbox tree so the user can change
 * which folders are subscribed. On load it gets its property page site and fills the account combo
 * box. Selecting an account starts a background thread that refills the tree and the shared dict
 * of SubscriptionInfo entries through OXSubscriptionTools.FetchSubscriptions. Checking a node
 * records the new state in dict and sets Dirty, which notifies the site. Apply sends each changed
 * entry in one batched request, then reloads the tree and restores which folders were expanded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using ZenneNor.Public.Ajax.Folders;
using ZenneNor.Public.Ajax.Mail_Account;
using ZenneNor.Public.Ajax.Multiple;
using ZenneNor.Properties;
using Folder = ZenneNor.Public.Ajax.Folders.Folder;

namespace ZenneNor.Forms
{
    [ComVisible(true)]
    public partial class SubscriptionsPage : UserControl, PropertyPage
    {
        //Para ocultar los checkbox del treeview
        public const int TVIF_STATE = 0x8;
        /// <summary>
        /// Win32 mask for the state image bits of a tree item, where the checkbox is drawn; writing
        /// state 0 under this mask removes the checkbox.
        /// </summary>
        public const int TVIS_STATEIMAGEMASK = 0xF000;
        public const int TV_FIRST = 0x1100;
        /// <summary>
        /// 0x1100 + 63 = 0x113F, the message that updates the item fields selected by TVITEM.mask.
        /// </summary>
        public const int TVM_SETITEM = TV_FIRST + 63;

        /// <summary>
        /// Sequential layout mirrors the native TVITEM so it can be copied into unmanaged memory
        /// for TVM_SETITEM; HideCheckBox fills only mask, hItem, state and stateMask.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        // Dictionary to store the tree state
        Dictionary<string, bool> treeViewState = new Dictionary<string, bool>();

        /// <summary>
        /// Static, so one ImageList is built lazily and shared by every page instance.
        /// </summary>
        private static ImageList _imageListFolders = null;
        private static ImageList imageListFolders
        {
            get
            {
                if (null == _imageListFolders)
                {
                    _imageListFolders = new ImageList();
                    Size sz = new Size(18, 16);
                    _imageListFolders.ImageSize = sz;
                    // The order fixes the indexes: 0 closed, 1 closed disabled, 2 opened, 3 opened
                    // disabled; the collapse and expand handlers rely on 0 and 2.
                    _imageListFolders.Images.Add(GetRightAlignedImage(sz, Utils.GetImage("folder_closed.png")));
                    _imageListFolders.Images.Add(GetRightAlignedImage(sz, Utils.GetImage("folder_closed_dis.png")));
                    _imageListFolders.Images.Add(GetRightAlignedImage(sz, Utils.GetImage("folder_opened.png")));
                    _imageListFolders.Images.Add(GetRightAlignedImage(sz, Utils.GetImage("folder_opened_dis.png")));

                }
                return _imageListFolders;
            }
        }

        /// <summary>
        /// Pads an icon into a canvas of the given size, flush right and centred vertically,
        /// without scaling. With an 18x16 canvas and a 16x16 icon, x = 2 and y = 0; a 16x14 icon
        /// gets x = 2 and y = 1.
        /// </summary>
        private static Image GetRightAlignedImage(Size size, Image original)
        {
            Bitmap bmp = new Bitmap(size.Width, size.Height);

            int x = size.Width - original.Width;
            int y = (size.Height - original.Height) / 2;

            using (Graphics gfx = Graphics.FromImage(bmp))
            {
                gfx.DrawImageUnscaled(original, x, y);
            }

            return bmp;
        }

        /// <summary>
        /// Set in OnSubscriptionsPageLoad; the Dirty setter calls it, so it must be set before
        /// Dirty changes.
        /// </summary>
        private PropertyPageSite subscriptionPageSite;
        private bool dirty = false;

        // Fetch threads run one at a time; only the most recently requested account is loaded.
        private readonly object fetchLock = new object();
        /// <summary>
        /// Written on the UI thread when an account is picked and read by fetch threads; volatile
        /// makes each thread see the latest write.
        /// </summary>
        private volatile object latestMailAccountID = null;

        // Subscription Input
        Dictionary<string, SubscriptionInfo> dict = new Dictionary<string, SubscriptionInfo>();

        /// <summary>
        /// Load is hooked here so the site lookup and account list wait until the control is
        /// hosted.
        /// </summary>
        public SubscriptionsPage()
        {
            InitializeComponent();
            this.Load += new System.EventHandler(this.OnSubscriptionsPageLoad);
        }
        private void PrepareMailAccountsComboBox()
        {
            // The item value is "default" plus the account Id, for example Id 0 gives "default0";
            // that value is the account ID passed to the fetch.
            List<MailAccount> accounts = OXMailAccountTools.GetMailAccounts();
            comboBoxAccount.Items.Clear();

            OXMailAccountComboBoxItem item;
            foreach (MailAccount account in accounts)
            {
                item = new OXMailAccountComboBoxItem(account.Name, "default" + account.Id);
                comboBoxAccount.Items.Add(item);
            }
            // Setting the index raises SelectedIndexChanged, which starts the first tree load; at
            // least one account must be present, as index 0 of an empty list throws.
            comboBoxAccount.SelectedIndex = 0;
        }

        /// <summary>
        /// The site is fetched first because the Dirty setter calls it; the final Dirty = false
        /// only notifies the site if something has already set dirty to true.
        /// </summary>
        private void OnSubscriptionsPageLoad(object sender, System.EventArgs e)
        {
            this.subscriptionPageSite = GetPropertyPageSite();
            treeViewSubscriptions.ImageList = imageListFolders;
            labelAccount.Text = Properties.Resources.LabelSubscriptionsAccount;
            PrepareMailAccountsComboBox();
            this.Dirty = false;
        }

        /// <summary>
        /// Only entries whose HasChanged is true are sent, each as a FolderUpdateRequest carrying a
        /// Folder with just Subscribed set, all batched in one MultipleRequest. Errors are shown to
        /// the user, and Dirty is cleared in every outcome.
        /// </summary>
        public void Apply()
        {
            Logger.Verbose("SubscriptionsPage: Applying changes.");
            try
            {
                if (dict != null && 0 < dict.Count)
                {
                    MultipleRequest multipleRequestItem = new MultipleRequest(true);
                    Folder folderItem;
                    foreach (KeyValuePair<string, SubscriptionInfo> item in dict)
                    {
                        if (item.Value.HasChanged)
                        {
                            folderItem = new Folder();
                            folderItem.Subscribed = item.Value.ActualState;
                            multipleRequestItem.Add<FolderUpdateResponse>(new FolderUpdateRequest(item.Value.TreeNode.FolderID, folderItem));
                        }
                    }

                    if (0 < multipleRequestItem.Count)
                    {
                        multipleRequestItem.GetResponse();
                        Logger.Info("SubscriptionsPage: Changes applied successfully.");
                        // update node state hashtable
                        treeViewState.Clear();
                        // Expansion state is captured before the reload replaces the nodes, keyed
                        // by folder ID so it can be matched on the new nodes.
                        treeViewState = SaveTreeViewState(treeViewSubscriptions);
                        // reload data
                        comboBoxAccount_SelectedIndexChanged(null, null);

                        // The reload above runs on a background thread; the expansion restore
                        // below runs once this modal box is closed, against whatever nodes the
                        // tree holds then.
                        MessageBox.Show(Resources.LabelSubscriptionsInfoMessage, Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // re-expand tree after loading new data
                        LoadTreeViewState(treeViewState, treeViewSubscriptions);
                    }
                    else
                    {
                        Logger.Info("SubscriptionsPage: No changes found.");
                    }
                }
            }
            catch (System.Exception ex)
            {
                Utils.ShowException(ex);
            }
            finally
            {
                Dirty = false;
            }
        }

        public void Apply_OLD()
        {
            MultipleRequest multipleRequestItem = new MultipleRequest(true);
            FolderGetRequest getSubscriptionFolderByIDRequest;
            FolderGetResponse subscriptionFolderResponse;
            FolderUpdateRequest updateSubscriptionFolderRequest;

            foreach (KeyValuePair<string, SubscriptionInfo> item in dict)
            {
                if (item.Value.HasChanged)
                {
                    getSubscriptionFolderByIDRequest = new FolderGetRequest(item.Key, "0", "1");
                    subscriptionFolderResponse = getSubscriptionFolderByIDRequest.GetResponse();
                    updateSubscriptionFolderRequest = new FolderUpdateRequest(new Folder() { Id = item.Key, Subscribed = item.Value.ActualState }, subscriptionFolderResponse.Timestamp);
                    // clipboard and history have IMAP-2018 error code
                    try
                    {
                        updateSubscriptionFolderRequest.GetResponse();
                        this.Dirty = false;
                    }
                    catch (Public.OXException ex)
                    {
                        if (ex.Response.Code.ToLower() == ("IMAP-2018").ToLower())
                        {
                            MessageBox.Show(String.Format("Default folder {0} must not be updated on server {1} with login {2} (user={3}, context={4}) (" + ex.Response.Code + "," + ex.Response.ErrorId + ")", ex.Response.ErrorParams), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            Logger.Error("Error updating subscribed flag on folder {0}", ex.Response.ErrorParams[0].ToString());
                            item.Value.TreeNode.Checked = item.Value.InitialState;
                            item.Value.ActualState = item.Value.InitialState;
                            this.Dirty = false;
                            continue;
                        }
                    }
                    // end of fix
                }
            }
        }
        /// <summary>
        /// The site is notified only when the value actually changes, so repeated sets of the same
        /// value cause no status updates.
        /// </summary>
        public bool Dirty
        {
            get { return dirty; }
            set
            {
                if (value != dirty)
                {
                    dirty = value;
                    subscriptionPageSite.OnStatusChange();
                }
            }
        }

        public void GetPageInfo(ref string HelpFile, ref int HelpContext)
        {
        }

        /// <summary>
        /// -518 is the standard OLE caption dispatch ID, which the host reads to title the page.
        /// </summary>
        [DispId(-518)]
        public string Caption
        {
            get { return ZenneNor.Properties.Resources.PropertyPageSubscriptions; }
        }

        /// <summary>
        /// Under the Forms-without-OLE mode the parent control is used as the site; otherwise
        /// IOleObject.GetClientSite is invoked on this control by reflection and its result is cast
        /// to PropertyPageSite.
        /// </summary>
        private PropertyPageSite GetPropertyPageSite()
        {
            // Under Mono the hosting property sheet is the parent (Utils.FormsWithoutOleObject).
            if (Utils.FormsWithoutOleObject)
                return Parent as PropertyPageSite;
            // We can't get the site through the normal ActiveX channels, as it wasn't created
            // through CreateControl in an assembly referenced by Outlook. Luckily, we can fall
            // down to plain old COM, thanks to http://support.microsoft.com/kb/828740
            // which is handy if you don't have the Shims redistributable .MSI

            // The location of System.Windows.Forms is derived from the location of mscorlib,
            // then its fully qualified assembly name is read from that file.
            Type objparent = typeof(System.Object);
            String Location = objparent.Assembly.CodeBase.Replace("mscorlib.dll", "System.Windows.Forms.dll");
            Location = Location.Replace("file:///", "");
            String FullyQualifiedAssemblyName = System.Reflection.AssemblyName.GetAssemblyName(Location).FullName;

            // This is the point we've been trying to reach.
            Type UnsafeNativeMethods = Type.GetType(System.Reflection.Assembly.CreateQualifiedName(FullyQualifiedAssemblyName, "System.Windows.Forms.UnsafeNativeMethods"));

            // Then we'll retrieve the type for IOleObject.
            Type IOleObject = UnsafeNativeMethods.GetNestedType("IOleObject");

            // The method we're going to invoke is GetClientSite.
            System.Reflection.MethodInfo DynamicMethod = IOleObject.GetMethod("GetClientSite");

            // Invoke the method against the active instance of the control.
            object retvalue = DynamicMethod.Invoke(this, null);

            // The cast throws InvalidCastException if the client site does not implement
            // PropertyPageSite.
            return (PropertyPageSite)retvalue;
        }

        /// <summary>
        /// Runs for each node the tree draws in OwnerDrawText mode, so checkboxes are removed again
        /// whenever a hidden-checkbox node is repainted; every node must be an OXTreeNode or the
        /// cast throws.
        /// </summary>
        private void tv_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            //This is a tricky way to hide the checkbox
            if (!((OXTreeNode)e.Node).ShowCheckbox)
            {
                HideCheckBox(e.Node);
            }
            // Lets the control draw the text itself; only the checkbox removal is custom.
            e.DrawDefault = true;
        }
        /// <summary>
        /// Copies a TVITEM into unmanaged memory and sends TVM_SETITEM to clear the node's state
        /// image. The buffer is freshly allocated, so StructureToPtr does not free old contents,
        /// and finally frees it even if SendMessage throws.
        /// </summary>
        private void HideCheckBox(TreeNode node)
        {
            TVITEM tvi = new TVITEM();
            tvi.hItem = node.Handle;
            tvi.mask = TVIF_STATE;
            tvi.stateMask = TVIS_STATEIMAGEMASK;
            tvi.state = 0;
            IntPtr lparam = Marshal.AllocHGlobal(Marshal.SizeOf(tvi));
            try
            {
                Marshal.StructureToPtr(tvi, lparam, false);
                SendMessage(treeViewSubscriptions.Handle, TVM_SETITEM, IntPtr.Zero, lparam);
            }
            finally
            {
                Marshal.FreeHGlobal(lparam);
            }
        }

        private void treeViewSubscriptions_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Index 0 is the closed folder image.
            e.Node.ImageIndex = 0;
        }

        private void treeViewSubscriptions_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Index 2 is the opened folder image.
            e.Node.ImageIndex = 2;
        }

        /// <summary>
        /// Runs on a worker thread. The lock makes loads run one after another, and a thread whose
        /// account is no longer the latest returns without fetching: picking A then B quickly
        /// leaves A's thread, if it gets the lock after B was chosen, doing nothing.
        /// </summary>
        private void LoadSubscriptions(object mailAccountID)
        {
            lock (fetchLock)
            {
                if (!Equals(mailAccountID, latestMailAccountID))
                {
                    return;
                }
                OXSubscriptionTools.FetchSubscriptions(treeViewSubscriptions, ref dict, mailAccountID.ToString(), progressBarMain);
            }
        }

        private void comboBoxAccount_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //Se seleccionó la Account así que volvemos a llenar el treeView
            //El filtro de cuentas de correo solo aplica para las carpetas de correo
            ParameterizedThreadStart threadStart = new ParameterizedThreadStart(LoadSubscriptions);
            // A new thread is started for every selection change; LoadSubscriptions discards the
            // stale ones.
            Thread thread = new Thread(threadStart);
            object mailAccountID = ((OXMailAccountComboBoxItem)comboBoxAccount.SelectedItem).Value;
            // Written before Start so the new thread already sees its own ID as the latest.
            latestMailAccountID = mailAccountID;
            thread.Start(mailAccountID);
        }

        /// <summary>
        /// Where TVM_SETITEM hides no checkbox (Mono), a folder that may not be subscribed keeps
        /// its check.
        /// </summary>
        private void treeViewSubscriptions_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Cancels the toggle for nodes whose checkbox should be hidden, so their check state
            // cannot change.
            e.Cancel = !((OXTreeNode)e.Node).ShowCheckbox;
        }

        private void treeViewSubscriptions_AfterCheck(object sender, TreeViewEventArgs e)
        {
            //Intercambio de la suscripción para hacer el Update despues
            dict[((OXTreeNode)e.Node).FolderID].ActualState = e.Node.Checked;
            // The node's FolderID must be a key in dict, which the fetch fills; a missing key
            // throws KeyNotFoundException.
            Dirty = true;
        }

        /// <summary>
        /// Replaces the treeViewState field with a fresh dictionary, fills it through
        /// IterateSaveNode and returns that same instance.
        /// </summary>
        public Dictionary<string, bool> SaveTreeViewState(TreeView treeView)
        {
            treeViewState = new Dictionary<string, bool>();
            TreeNodeCollection inputTreeNodes = treeView.Nodes;
            foreach (TreeNode tn in inputTreeNodes)
            {
                IterateSaveNode(tn);
            }

            return treeViewState;
        }

        /// <summary>
        /// Iterates the tree and collect the folder status.
        /// </summary>
        /// <param name="treeNode">The node to save the status</param>
        private void IterateSaveNode(TreeNode treeNode)
        {
            // Add throws ArgumentException on a repeated key, so folder IDs must be unique across
            // the tree.
            treeViewState.Add(((OXTreeNode)treeNode).FolderID, treeNode.IsExpanded);

            foreach (TreeNode tn in treeNode.Nodes)
            {
                IterateSaveNode(tn);
            }
        }

        /// <summary>
        /// Restores the expanded folders
        /// </summary>
        /// <param name="dict">Dictionary with the stored status</param>
        /// <param name="tv">TreeView to restore the folder status in</param>
        public void LoadTreeViewState(Dictionary<string, bool> dict, TreeView tv)
        {
            // The dict parameter hides the SubscriptionInfo field of the same name within this
            // method and IterateLoadNode.
            TreeNodeCollection inputTreeNodes = tv.Nodes;
            foreach (TreeNode tn in inputTreeNodes)
            {
                IterateLoadNode(dict, tn);
            }
        }

        /// <summary>
        /// Iterates the tree and restore the status of the expanded nodes
        /// </summary>
        /// <param name="dict">The dictionary to load</param>
        /// <param name="treeNode">The treeNode to iterated</param>
        private void IterateLoadNode(Dictionary<string, bool> dict, TreeNode treeNode)
        {
            // A folder missing from the saved state leaves expandNode false, so new folders stay
            // collapsed; nodes are only ever expanded here, never collapsed.
            dict.TryGetValue(((OXTreeNode)treeNode).FolderID, out bool expandNode);
            if (expandNode)
            {
                treeNode.Expand();
            }

            foreach (TreeNode tn in treeNode.Nodes)
            {
                IterateLoadNode(dict, tn);
            }
        }
    }
}
