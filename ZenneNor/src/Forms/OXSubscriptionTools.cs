using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenneNor.Public;
using ZenneNor.Public.Ajax.Folders;

namespace ZenneNor.Forms
{
    public static class OXSubscriptionTools
    {
        /// <summary>
        /// id, title, subfolders, capabilities, subscribed
        /// </summary>
        private const string Columns = "1,300,304,313,314";

        /// <summary>
        /// Runs on a worker thread: reads the account's folder (e.g. "default0") and all folders
        /// below it from the server, unsubscribed ones included, and replaces dict with their states
        /// by folder id; then, on the tree's thread, replaces the tree with them (Checked =
        /// subscribed). The progress bar shows meanwhile. On an error the tree and dict stay as
        /// they were.
        /// </summary>
        public static void FetchSubscriptions(TreeView treeView, ref Dictionary<string, SubscriptionInfo> dict, string account, ProgressBar progressBar)
        {
            try
            {
                treeView.Invoke((MethodInvoker)delegate { progressBar.Visible = true; });
                OXTreeNode root = null;
                try
                {
                    Dictionary<string, SubscriptionInfo> infos = new Dictionary<string, SubscriptionInfo>();
                    root = CreateNode(new FolderGetRequest(account, "0", Columns).GetResponse().Folder, infos);
                    dict = infos;
                }
                finally
                {
                    treeView.Invoke((MethodInvoker)delegate
                    {
                        progressBar.Visible = false;
                        if (null != root)
                        {
                            treeView.Nodes.Clear();
                            treeView.Nodes.Add(root);
                            root.Expand();
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // The page may have been closed meanwhile; an exception must not end the thread.
                Tools.LogException(ex, "error fetching subscriptions");
            }
        }

        /// <summary>
        /// A folder without the subscription capability gets no checkbox.
        /// </summary>
        private static OXTreeNode CreateNode(Folder folder, Dictionary<string, SubscriptionInfo> infos)
        {
            OXTreeNode node = new OXTreeNode(folder.Title, folder.Id,
                Capabilities.Subscriptions == ((Capabilities)folder.Capabilities & Capabilities.Subscriptions));
            node.Checked = folder.Subscribed;
            infos[folder.Id] = new SubscriptionInfo(folder.Subscribed, folder.Subscribed, node);
            if (folder.HasSubfolders)
            {
                foreach (object[] row in new SubfolderGetRequest(folder.Id, Columns, true).GetResponse().Data)
                {
                    node.Nodes.Add(CreateNode(Folder.FromCSV(Columns, row), infos));
                }
            }
            return node;
        }
    }
}
