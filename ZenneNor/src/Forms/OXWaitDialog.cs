using System;
using System.Drawing;
using System.Windows.Forms;
using ZenneNor.Properties;

namespace ZenneNor.Forms
{
    /// <summary>
    /// Waits for a background worker. Cancel ends the dialog with DialogResult.Cancel, on which the
    /// caller cancels its worker; setting CloseForm, also from another thread, ends it with OK.
    /// </summary>
    public class OXWaitDialog : OXMessageBox
    {
        private bool closeForm;

        public OXWaitDialog()
        {
            this.Caption = ZenneNor.Configuration.Settings.ProductName;
            this.Message = Resources.FetchingData + Environment.NewLine + Resources.TakeSomeTime;
            this.Buttons = MessageBoxButtons.OKCancel;
            this.button2.Visible = false;
            this.labelMessage.Height -= 25;
            // Placed by the label, which the base form has already scaled to the screen's font.
            this.Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(this.labelMessage.Left, this.labelMessage.Bottom + 2), Width = this.labelMessage.Width });
        }

        public bool CloseForm
        {
            get { return this.closeForm; }
            set
            {
                this.closeForm = value;
                // Before the window exists, OnShown closes it instead.
                if (value && this.IsHandleCreated)
                {
                    this.BeginInvoke((MethodInvoker)delegate { this.DialogResult = DialogResult.OK; });
                }
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (this.closeForm)
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
