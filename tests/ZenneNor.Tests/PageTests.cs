using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PropertyPage = Microsoft.Office.Interop.Outlook.PropertyPage;
using PropertyPageSite = Microsoft.Office.Interop.Outlook.PropertyPageSite;
using OfficeModel;
using OutlookHost;
using ProfMan;
using Xunit;
using ZenneNor.Forms;
using ZenreNor;

namespace ZenneNor.Tests
{
    /// <summary>
    /// Personal data, Options and the folder property pages through their own code, in the add-in
    /// started by the host stand-in with the stand-in server in-process.
    /// </summary>
    public class PageTests : IDisposable
    {
        readonly OutlookWithAddIn outlook = new OutlookWithAddIn("Pages");
        readonly Host host;
        // Answers the modal windows a step opens (message boxes, SelectUsersDialog).
        Action<Form> modal = f => { if (!(f is OXWaitDialog)) f.Close(); };

        public PageTests()
        {
            host = outlook.Host;
            // Attached for the whole test and removed in Dispose.
            Application.Idle += CloseModal;
        }

        public void Dispose()
        {
            Application.Idle -= CloseModal;
            outlook.Dispose();
        }

        void CloseModal(object sender, EventArgs e)
        {
            // ToArray, because closing a form changes OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray()) modal(form);
        }

        /// <summary>
        /// An instance field declared private in a base class is not found through the derived type
        /// (FlattenHierarchy only covers statics), so OXDialogBase is searched next.
        /// </summary>
        static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy)?.GetValue(o)
            ?? (T)typeof(OXDialogBase).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        /// <summary>
        /// Calls an event handler by name with a null sender and empty arguments.
        /// </summary>
        static void Call(object o, string method) => o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { null, EventArgs.Empty });
        /// <summary>
        /// Pumps messages for up to 600 × 50 ms = 30 s so background work can reach the UI, then
        /// asserts.
        /// </summary>
        static void Until(Func<bool> done) { for (int i = 0; i < 600 && !done(); i++) { Application.DoEvents(); Thread.Sleep(50); } Assert.True(done()); }

        [Fact]
        public void PersonalDataSendsTheChangedField()
        {
            var dialog = new PersonalDataDialog();
            dialog.Show();
            Assert.Equal("Berg", F<TextBox>(dialog, "tbBLastname").Text);
            Until(() => F<PictureBox>(dialog, "pbMain").Image?.Width == 2); // the server's picture
            F<TextBox>(dialog, "tbBStreet").Text = "Hauptstr. 5";
            F<TextBox>(dialog, "tbBStreet").DataBindings[0].WriteValue(); // as leaving the field does
            F<Button>(dialog, "buttonOK").PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            // The changed street reaches the server, and the unchanged last name is still there.
            Assert.Equal("Hauptstr. 5", Public.HttpAPI.GetUser("3").StreetBusiness);
            Assert.Equal("Berg", Public.HttpAPI.GetUser("3").LastName);
        }

        [Fact]
        public void OptionsSaveResyncDebugFeedbackAboutAndUpdate()
        {
            var dialog = new OptionsDialog();
            dialog.Show();
            // Lets the dialog's load work run before its buttons are used.
            Application.DoEvents();
            F<Button>(dialog, "buttonResyncGroups").PerformClick();
            F<Button>(dialog, "buttonResyncResources").PerformClick();
            // Each resync button calls the provider, which records the call in its log.
            Assert.Contains("ResyncGroups()", host.Provider.Log);
            Assert.Contains("ResyncResources()", host.Provider.Log);
            var tabs = F<TabControl>(dialog, "tabControl");
            tabs.SelectedTab = F<TabPage>(dialog, "tabPageDebug"); // SysInfo behind OXWaitDialog
            Assert.Contains("---- Profile ----", F<TextBox>(dialog, "textBoxSystemInformation").Text);
            // The file name uses Windows separators; they are turned into '/' before it is opened
            // here.
            Assert.Contains("|- Inbox", File.ReadAllText(Outlook.SysInfo.FileName.Replace('\\', '/')));
            tabs.SelectedTab = F<TabPage>(dialog, "tabPageAbout");
            Until(() => F<Label>(dialog, "labelServerAbout").Text.Contains("USM Version"));
            // Update starts the updater with what the version check found.
            string dir = Path.Combine(Path.GetTempPath(), "pagetests"), args = Path.Combine(dir, "args");
            Directory.CreateDirectory(dir);
            // A shell script with the updater's name that writes its arguments to args. chmod
            // makes it executable.
            File.WriteAllText(Path.Combine(dir, "UpdateSELRITIX.exe"), "#!/bin/sh\necho \"$@\" > " + args + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "UpdateSELRITIX.exe")).WaitForExit();
            // Private static folder where the add-in looks for the updater. It is saved and put
            // back in the finally.
            FieldInfo path = typeof(Configuration.Settings).GetField("addinPath", BindingFlags.Static | BindingFlags.NonPublic);
            object saved = path.GetValue(null);
            Globals.updateDownloadURL = "http://127.0.0.1:" + outlook.Server.Port + "/ajax/updater/installer/AddInSetup.msi";
            Globals.updateAvailableVersion = "7.2.1";
            Globals.updateMD5 = "021346e8d69b96acef621310b9291233";
            try
            {
                // The old args file is removed, so the wait only passes on output from this run.
                File.Delete(args);
                path.SetValue(null, dir);
                Call(dialog, "buttonUpdate_Click");
                // The updater is started without waiting for it, so the test polls until its
                // arguments appear.
                Until(() => File.Exists(args) && File.ReadAllText(args).Contains("021346e8d69b96acef621310b9291233"));
                Assert.Contains("-downloadurl " + Globals.updateDownloadURL + " -availableaddinversion 7.2.1", File.ReadAllText(args));
            }
            finally { path.SetValue(null, saved); Globals.updateDownloadURL = Globals.updateAvailableVersion = Globals.updateMD5 = null; }

            // The settings tab saves to the registry; the feedback tab composes the mail.
            dialog = new OptionsDialog();
            dialog.Show();
            Application.DoEvents();
            // Chooses whichever of 200 and 300 the dialog does not show, so saving always changes
            // the value.
            decimal interval = F<NumericUpDown>(dialog, "numericUpDownPollingInterval").Value == 300 ? 200 : 300; // minutes
            F<NumericUpDown>(dialog, "numericUpDownPollingInterval").Value = interval;
            F<NumericUpDown>(dialog, "numericUpDownSyncMsgMax").Value = interval / 2; // the provider's, in its own key
            F<Button>(dialog, "buttonOK").PerformClick();
            // Minutes are stored as milliseconds: 200 gives 200 × 60000 = 12,000,000.
            Assert.Equal((int)interval * 60000, Configuration.Settings.PollingInterval);
            // A new dialog, so the value is read back from where the provider keeps it.
            dialog = new OptionsDialog();
            dialog.Show();
            Application.DoEvents();
            Assert.Equal(interval / 2, F<NumericUpDown>(dialog, "numericUpDownSyncMsgMax").Value);
            F<TabControl>(dialog, "tabControl").SelectedTab = F<TabPage>(dialog, "tabPageFeedback");
            F<Button>(dialog, "buttonSendFeedback").PerformClick();
            Assert.Equal(Configuration.Settings.FeedbackEMail, dialog.ComposedMail.To);
            Assert.NotEmpty(((MMailItem)dialog.ComposedMail).Attachments.List);
            dialog.ComposedMail.Display(false);
            // Displaying the composed mail opens exactly one inspector.
            Assert.Single(host.App.Inspectors.List);
        }

        /// <summary>
        /// A form that can host a property page and implements PropertyPageSite for it.
        /// </summary>
        class Site : Form, PropertyPageSite { public void OnStatusChange() { } }

        // The folder's Properties: the add-in's pages, each on a site.
        T Page<T>(string folder) where T : UserControl
        {
            // Raises the options-pages event for the folder, as opening its Properties does.
            MPropertyPages pages = host.App.Session.FireOptionsPagesAdd(host.App.Session.AllFolders.First(f => f.Name == folder));
            // Single throws unless exactly one of the pages has this type.
            T page = pages.List.OfType<T>().Single();
            var site = new Site();
            site.Controls.Add(page);
            site.Show();
            Application.DoEvents();
            return page;
        }

        [Fact]
        public void ResyncPageOpensWithoutVersionCheckAndResyncs()
        {
            // With no USM version known, the page must still open without a version check.
            Globals.USMVersionClean = null;
            var page = Page<FolderResyncPage>("Inbox");
            F<Button>(page, "buttonResync").PerformClick();
            Assert.Contains(host.Provider.Log, l => l.StartsWith("ResyncFolder("));
        }

        [Fact]
        public void PermissionsPageAddsAUserThroughSelectUsersDialog()
        {
            // A private folder: its owner (the provider's creator) must stay its administrator.
            var page = Page<FolderPermissionsPage>("Calendar");
            var list = F<ListView>(page, "listViewPermissions");
            Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "Berg, Anna");
            modal = f =>
            {
                if (!(f is SelectUsersDialog d)) { f.Close(); return; }
                // Selects the second user listed; that user shows up as entity 4 in the saved
                // permissions.
                F<ListView>(d, "listViewUsers").SelectedIndices.Add(1); // Kuhn, Ben
                Call(d, "OnButtonAddClick");
                Call(d, "OnButtonOKClick");
            };
            F<Button>(page, "buttonAdd").PerformClick();
            Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "Kuhn, Ben");
            ((PropertyPage)page).Apply();
            string entry = host.App.Session.AllFolders.First(f => f.Name == "Calendar").EntryID;
            Assert.Contains("\"entity\":\"4\"", (string)host.Provider.Props(entry)[OutlookHost.Provider.PR_OXFOLDER_PERMISSIONS]);
        }

        [Fact]
        public void SubscriptionsPageSubscribesAFolder()
        {
            var page = Page<SubscriptionsPage>("Inbox");
            var tree = F<TreeView>(page, "treeViewSubscriptions");
            // The tree is filled in the background, so the test waits for its first node.
            Until(() => tree.Nodes.Count > 0);
            TreeNode inbox = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Inbox");
            inbox.Expand();
            // The Inbox may not be unsubscribed: it keeps its check.
            inbox.Checked = false;
            Assert.True(inbox.Checked);
            TreeNode archive = inbox.Nodes.Cast<TreeNode>().First(n => n.Text == "Archive");
            Assert.False(archive.Checked);
            archive.Checked = true;
            ((PropertyPage)page).Apply();
            // Asks the server directly whether the folder is now subscribed.
            Assert.True(new Public.Ajax.Folders.FolderGetRequest("default0/INBOX/Archive", null, null).GetResponse().Folder.Subscribed);
        }
    }
}
