using System.Drawing;
using System.Windows.Forms;

namespace ZenneNor.Forms
{
    /// <summary>
    /// Tells why a folder name is refused and asks for a new one, starting from the old name.
    /// </summary>
    public class OXFolderRenameDialog : OXMessageBox
    {
        private TextBox textBoxName;

        public OXFolderRenameDialog(string message, string name)
        {
            this.Caption = ZenneNor.Configuration.Settings.ProductName;
            this.Message = message;
            this.Icon = MessageBoxIcon.Exclamation;
            this.Buttons = MessageBoxButtons.OKCancel;
            this.labelMessage.Height -= 25;
            this.textBoxName = new TextBox { Text = name, Location = new Point(this.labelMessage.Left, this.labelMessage.Bottom + 2), Width = this.labelMessage.Width };
            this.Controls.Add(this.textBoxName);
            this.AcceptButton = this.button2;
        }

        public string GetNewFoldername()
        {
            return this.textBoxName.Text;
        }
    }
}
