using System;
using System.Diagnostics;
using System.Windows.Forms;
using ZenneNor.Outlook;
using ZenneNor.Public;

namespace ZenneNor.Forms
{
    /// <summary>
    /// Lists the add-in's and the provider's log files; a double click opens one.
    /// </summary>
    public class LogFilesControl : UserControl
    {
        private ListBox listBoxFiles;

        public LogFilesControl()
        {
            this.listBoxFiles = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
            this.listBoxFiles.DoubleClick += new EventHandler(this.OnListBoxFilesDoubleClick);
            this.Controls.Add(this.listBoxFiles);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.listBoxFiles.Items.AddRange(LogfilesHelper.CollectLogfilesAddIn().ToArray());
            this.listBoxFiles.Items.AddRange(LogfilesHelper.CollectLogfilesProvider().ToArray());
        }

        private void OnListBoxFilesDoubleClick(object sender, EventArgs e)
        {
            if (null != this.listBoxFiles.SelectedItem)
            {
                try
                {
                    Process.Start((string)this.listBoxFiles.SelectedItem);
                }
                catch (Exception ex)
                {
                    Tools.LogException(ex, "error opening log file");
                }
            }
        }
    }
}
