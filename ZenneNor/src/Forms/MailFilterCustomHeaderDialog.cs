using System.Drawing;
using System.Windows.Forms;
using ZenneNor.Properties;

namespace ZenneNor.Forms
{
    /// <summary>
    /// Asks for the name of the mail header a filter condition tests. OK is enabled once a name
    /// is entered.
    /// </summary>
    public class MailFilterCustomHeaderDialog : OXMessageBox
    {
        private TextBox textBoxHeader;

        public MailFilterCustomHeaderDialog()
        {
            this.Caption = ZenneNor.Configuration.Settings.ProductName;
            this.Message = Resources.MailFilterTestCustomHeader;
            this.Buttons = MessageBoxButtons.OKCancel;
            this.labelMessage.Height -= 25;
            this.textBoxHeader = new TextBox { Location = new Point(this.labelMessage.Left, this.labelMessage.Bottom + 2), Width = this.labelMessage.Width };
            this.textBoxHeader.TextChanged += delegate { this.button2.Enabled = 0 < this.Header.Length; };
            this.Controls.Add(this.textBoxHeader);
            this.button2.Enabled = false;
            this.AcceptButton = this.button2;
        }

        public string Header
        {
            get { return this.textBoxHeader.Text.Trim(); }
        }
    }
}
