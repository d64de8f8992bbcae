using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZenneNor.Properties;

namespace ZenneNor.Forms
{
    /// <summary>
    /// Tells that an appointment was refused because its resources are booked: the resources, the
    /// appointment with its creator and times, and what to do.
    /// </summary>
    public class OXResourceConflictDialog : OXMessageBox
    {
        /// <summary>
        /// start and end are the server's dates (milliseconds since 1970, UTC); conflicts holds the
        /// resource names as keys.
        /// </summary>
        public OXResourceConflictDialog(string title, string organizer, string start, string end, Dictionary<string, string> conflicts)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Resources.ConflictsHeadline);
            foreach (string resource in conflicts.Keys)
            {
                sb.Append("    ").AppendLine(resource);
            }
            sb.AppendLine();
            sb.Append(Resources.ConflictsAppointment).Append(' ').AppendLine(title);
            sb.Append(Resources.ConflictsCreatedBy).Append(' ').AppendLine(organizer);
            sb.Append(Resources.ConflictsStart).Append(' ').AppendLine(FormatDate(start));
            sb.Append(Resources.ConflictsEnd).Append(' ').AppendLine(FormatDate(end));
            sb.AppendLine();
            sb.Append(Resources.ConflictsSuggestion);

            this.Caption = Resources.ConflictsDetected;
            this.Message = sb.ToString();
            this.Icon = MessageBoxIcon.Exclamation;
            this.Buttons = MessageBoxButtons.OK;
            // The message label is anchored on all sides, so it grows with the form.
            this.Height += Math.Max(0, this.labelMessage.GetPreferredSize(new Size(this.labelMessage.Width, 0)).Height - this.labelMessage.Height);
        }

        private static string FormatDate(string date)
        {
            double value;
            return double.TryParse(date, out value) ? ZenneNor.Public.Tools.JsonDateToDateTime(value).ToLocalTime().ToString("g") : date;
        }
    }
}
