// Stand-in for the Windows API Code Pack's task dialog (Microsoft.WindowsAPICodePack.Dialogs),
// which NuGet does not serve: only the members the add-in uses, shown as a WinForms dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum TaskDialogStandardIcon { None = 0, Warning = 65535 }

    [Flags]
    public enum TaskDialogStandardButtons { None = 0, Ok = 1, Cancel = 8 }

    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 8 }

    public class TaskDialog
    {
        public string Caption { get; set; }
        public string InstructionText { get; set; }
        public string Text { get; set; }
        public TaskDialogStandardIcon Icon { get; set; }
        public TaskDialogStandardButtons StandardButtons { get; set; }
        public string FooterCheckBoxText { get; set; }
        public bool? FooterCheckBoxChecked { get; set; }

        // Icon, instruction, text, check box and buttons top down; closing it otherwise is Cancel.
        public TaskDialogResult Show()
        {
            using (var form = new Form { Text = Caption, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false,
                StartPosition = FormStartPosition.CenterScreen, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
            {
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
                var buttons = new FlowLayoutPanel { AutoSize = true };
                var check = new CheckBox { Text = FooterCheckBoxText, Checked = FooterCheckBoxChecked == true, AutoSize = true, Visible = FooterCheckBoxText != null };
                if (Icon == TaskDialogStandardIcon.Warning) panel.Controls.Add(new PictureBox { Image = SystemIcons.Warning.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize });
                panel.Controls.Add(new Label { Text = InstructionText, Font = new Font(form.Font, FontStyle.Bold), AutoSize = true, MaximumSize = new Size(400, 0) });
                panel.Controls.Add(new Label { Text = Text, AutoSize = true, MaximumSize = new Size(400, 0) });
                panel.Controls.Add(check);
                if ((StandardButtons & TaskDialogStandardButtons.Ok) != 0) buttons.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK });
                if ((StandardButtons & TaskDialogStandardButtons.Cancel) != 0) buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
                panel.Controls.Add(buttons);
                form.Controls.Add(panel);
                var result = form.ShowDialog();
                FooterCheckBoxChecked = check.Checked;
                return result == DialogResult.OK ? TaskDialogResult.Ok : TaskDialogResult.Cancel;
            }
        }
    }
}
