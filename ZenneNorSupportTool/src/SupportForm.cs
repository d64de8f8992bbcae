using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ProfMan;
using ZenneNor.Configuration;
using ZenneNor.Public;

namespace ZenneNor.SupportTool
{
    /// <summary>
    /// Main window: the profiles with the sync service and their accounts, the repair actions for
    /// the chosen profile and the log as it is written.
    /// </summary>
    public class SupportForm : Form
    {
        /// <summary>
        /// The profile whose row is selected on load. If no row has this name, none is selected.
        /// </summary>
        private readonly string profileName;
        /// <summary>
        /// MultiSelect is off, so Chosen reads only the first selected item. HideSelection is off,
        /// so the choice stays visible while a button has focus.
        /// </summary>
        private readonly ListView profiles = new ListView { Dock = DockStyle.Top, Height = 160, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        private readonly TextBox log = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private TextBoxTraceListener listener;

        public SupportForm(string profileName)
        {
            this.profileName = profileName;
            Text = Settings.ProductName + " Support Tool";
            ClientSize = new Size(720, 480);
            profiles.Columns.Add("Profile", 160);
            profiles.Columns.Add("User", 140);
            profiles.Columns.Add("Server", 400);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            AddButton(buttons, "Refresh", ListAccounts);
            // Chosen is called on each click, so clicking with no profile chosen throws, and
            // AddButton shows the message.
            AddButton(buttons, "Re-create service", delegate { Recreate(Chosen()); });
            AddButton(buttons, "Cache files", ListCacheFiles);
            AddButton(buttons, "End processes", EndProcesses);
            // The last control added docks first, so the profiles sit at the top, the buttons
            // below them, and the log fills the rest.
            Controls.AddRange(new Control[] { log, buttons, profiles });
        }

        /// <summary>
        /// A button whose action's failure is logged and shown by its message.
        /// </summary>
        void AddButton(Control parent, string text, Action action)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += delegate
            {
                // Any failure, including "Please choose a profile.", is logged under the button's
                // text and shown as a warning.
                try { action(); }
                catch (Exception ex)
                {
                    Tools.LogException(ex, text);
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            };
            parent.Controls.Add(button);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The listener is added here and removed when the form closes, so Trace output reaches
            // the log box only while the form is open.
            listener = new TextBoxTraceListener(log);
            Trace.Listeners.Add(listener);
            // The window handle exists by the time OnLoad runs.
            ProfileHelper.WindowHandle = Handle;
            ListAccounts();
            foreach (ListViewItem item in profiles.Items)
            {
                item.Selected = item.Text == profileName;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Trace.Listeners.Remove(listener);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// One row per profile with the sync service, the profiles of one account side by side.
        /// </summary>
        void ListAccounts()
        {
            // Clearing the list also drops the current selection.
            profiles.Items.Clear();
            foreach (KeyValuePair<string, List<IProfile>> account in ProfileHelper.GetAccountsInProfiles())
            {
                foreach (IProfile profile in account.Value)
                {
                    OXtenderProfile oxProfile = new OXtenderProfile(profile);
                    // Tag holds the OXtenderProfile that Chosen reads back.
                    profiles.Items.Add(new ListViewItem(new string[] { profile.Name, oxProfile.Username, oxProfile.ServerURL }) { Tag = oxProfile });
                }
            }
        }

        OXtenderProfile Chosen()
        {
            if (0 == profiles.SelectedItems.Count)
            {
                throw new ApplicationException("Please choose a profile.");
            }
            return (OXtenderProfile)profiles.SelectedItems[0].Tag;
        }

        /// <summary>
        /// Removes the profile's sync service and adds it again with the profile's settings.
        /// </summary>
        public static void Recreate(OXtenderProfile oxProfile)
        {
            IProfile profile = oxProfile.Profile;
            Logger.Info("Re-creating service of profile '{0}'...", profile.Name);
            // If adding the service fails after this removal, the profile is left without the
            // service.
            ProfileHelper.RemoveOXtenderService(ref profile);
            ProfileHelper.AddOXtenderService(ref profile, oxProfile.ServerURL, oxProfile.Username, oxProfile.Password, oxProfile.ServerWins);
        }

        void ListCacheFiles()
        {
            OXtenderProfile oxProfile = Chosen();
            ProfileHelper.ListCacheFileInfo();
            Logger.Info("Cache files of profile '{0}': {1}", oxProfile.Profile.Name, string.Join(", ", ProfileHelper.GetExistingCacheFiles(oxProfile.ServerURL, oxProfile.Username)));
        }

        void EndProcesses()
        {
            string[] names = ProfileHelper.GetPotentialMAPIProcesses();
            Logger.Info("Processes named by the provider's logs: {0}", string.Join(", ", names));
            // Asks only when some names were found. Nothing is ended unless the answer is Yes.
            if (0 < names.Length && DialogResult.Yes == MessageBox.Show(this, "End all processes named " + string.Join(", ", names) + "?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                ProfileHelper.KillProcesses(names);
            }
        }
    }
}
