using System.Windows.Forms;

namespace ZenneNor.Forms
{
    /// <summary>
    /// A server folder in the subscriptions tree.
    /// </summary>
    public class OXTreeNode : TreeNode
    {
        public string FolderID { get; set; }

        /// <summary>
        /// False for a folder that cannot be subscribed; the page then hides its checkbox.
        /// </summary>
        public bool ShowCheckbox { get; set; }

        public OXTreeNode(string text, string folderID, bool showCheckbox)
            : base(text)
        {
            this.FolderID = folderID;
            this.ShowCheckbox = showCheckbox;
        }
    }
}
