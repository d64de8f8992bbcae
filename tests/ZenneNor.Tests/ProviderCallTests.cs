using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using OfficeModel;
using OutlookHost;
using ProfMan;
using Xunit;
using ZenneNor.Forms;
using ZenreNor;
using Application = System.Windows.Forms.Application;

namespace ZenneNor.Tests
{
    /// <summary>
    /// The sync provider's calls into the add-in, as the host stand-in's panel makes them, with the
    /// stand-in server in-process. Each test has its own.
    /// </summary>
    public class ProviderCallTests : IDisposable
    {
        const string ProfileName = "ProviderCalls";
        /// <summary>
        /// Field initializers run before the constructor, so host and connect are read from a
        /// started instance.
        /// </summary>
        readonly OutlookWithAddIn outlook = new OutlookWithAddIn(ProfileName);
        readonly Host host;
        readonly Connect connect;

        public ProviderCallTests()
        {
            host = outlook.Host;
            connect = outlook.Connect;
        }

        public void Dispose()
        {
            outlook.Dispose();
        }

        string Call(string function, string json, int expected = 0)
        {
            // AddinCall returns an HRESULT. Unknown functions return 0x80004005 with an empty
            // result, as the simple-calls test checks.
            Assert.Equal(expected, connect.AddinCall(function, json, out string result));
            return result;
        }

        /// <summary>
        /// Replies carry their value under "data".
        /// </summary>
        static object Data(string json) => ((Dictionary<string, object>)JsonFx.Json.JsonReader.Deserialize(json))["data"];

        // Runs the call; each modal window that opens is answered by answer (or left open: fails).
        static T Answering<T>(Func<Form, bool> answer, Func<T> call, List<string> opened)
        {
            // The snapshot via ToArray is needed because Close changes OpenForms during the loop.
            // Only visible modal forms are recorded, in the order they appear. A form that answer
            // does not handle is closed, so the call returns instead of blocking the test.
            EventHandler idle = (s, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray()) { opened.Add(form.GetType().Name); if (!answer(form)) form.Close(); } };
            Application.Idle += idle;
            try { return call(); }
            finally { Application.Idle -= idle; }
        }

        static bool Press(Form form, string text)
        {
            // Searches the form's controls and one level of their children. First throws if no
            // visible button has that text.
            Button button = form.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<Control>().Append(c)).OfType<Button>().First(b => b.Visible && b.Text == text);
            button.PerformClick();
            return true;
        }

        [Fact]
        public void AnswersTheSimpleCalls()
        {
            Assert.Equal(Public.AssemblyInfo.AssemblyVersion, Data(Call("GetVersion", "{}")));
            Assert.Equal("Up to date", ((Dictionary<string, object>)Data(Call("GetI18NStrings", "{\"labels\":[\"MSG_SYNC_IDLE\"]}")))["MSG_SYNC_IDLE"]);
            Assert.Equal(string.Empty, Call("NoSuchFunction", "{}", unchecked((int)0x80004005)));

            MFolder inbox = (MFolder)host.App.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
            MMailItem mail = (MMailItem)inbox.Items.Add(OlItemType.olMailItem);
            mail.BodyFormat = OlBodyFormat.olFormatPlain;
            mail.Save();
            Call("ConvertToHTML", "{\"eid\":\"" + mail.EntryID + "\"}");
            Assert.Equal(OlBodyFormat.olFormatHTML, mail.BodyFormat);

            MContactItem contact = (MContactItem)host.App.CreateItem(OlItemType.olContactItem);
            contact.FileAs = "Berg, Anna";
            mail.Attachments.Add(contact);
            // One attached contact must give exactly one vCard; Single fails on none or several.
            Assert.Contains("FN:Berg, Anna", (string)((object[])Data(Call("GetVCARD", "{\"eid\":\"" + mail.EntryID + "\"}"))).Single());

            host.App.Explorer.CurrentFolder = inbox;
            Assert.Equal(true, Data(Call("RefreshCurrentFolder", "{\"eid\":\"" + inbox.EntryID + "\"}")));
            // A refresh must leave the same folder object current.
            Assert.Same(inbox, host.App.Explorer.CurrentFolder);
        }

        [Fact]
        public void RemoveProfileDeletesItsSettings()
        {
            // Saving writes the profile's settings key, which the next assertion needs to exist
            // before removal.
            Configuration.Settings.Save();
            string key = Configuration.Config.GetDefaults().RegistryKey.TrimEnd('\\') + "\\" + ProfileName;
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(key));
            // The first subkey of the profile's messaging key is passed as the service id.
            string service = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\" + ProfileName).GetSubKeyNames()[0];
            Call("RemoveProfile", "{\"service_id\":\"" + service + "\"}");
            Assert.Null(Registry.CurrentUser.OpenSubKey(key));
        }

        [Fact]
        public void MessageBoxAnswersTheButtonPressed()
        {
            var opened = new List<string>();
            string result = Answering(f => { f.DialogResult = DialogResult.Yes; return true; },
                () => Call("MessageBox", "{\"caption\":\"Sync\",\"message\":\"Continue?\",\"icon\":32,\"buttons\":4,\"modal\":true}"), opened);
            Assert.Equal(new[] { "OXMessageBox" }, opened);
            // 6 is the numeric value of DialogResult.Yes.
            Assert.Equal(6, Convert.ToInt32(Data(result)));
        }

        [Fact]
        public void ErrorDialogIsAnsweredByARuleOrByTheDialog()
        {
            var opened = new List<string>();
            // MAPI_E_NETWORK_ERROR: the shipped rule delays, no window opens, and it is listed as handled.
            string result = Answering(f => false, () => Call("ErrorDialog", "{\"actions\":15,\"error\":{\"code\":2147746069}}"), opened);
            Assert.Empty(opened);
            Assert.Equal(2, Convert.ToInt32(Data(result)));
            Assert.Equal(60000, Convert.ToInt32(((Dictionary<string, object>)JsonFx.Json.JsonReader.Deserialize(result))["delay"]));
            // The Options dialog check at the end depends on this list not being empty.
            Assert.NotEqual(0, AddInUI.HandledErrors.Count);
            // No rule: the dialog asks; its Stop button answers.
            result = Answering(f => Press(f, Properties.Resources.ButtonTextStop),
                () => Call("ErrorDialog", "{\"actions\":15,\"error\":{\"code\":2147500037,\"folder\":{\"path\":\"/Inbox\"}}}"), opened);
            // opened was not cleared after the first call, but that call opened nothing, so only
            // this dialog is listed.
            Assert.Equal(new[] { "ErrorDialog" }, opened);
            Assert.Equal(0, Convert.ToInt32(Data(result)));
            // The server refused the login (LGI-0006): the dialog asks for the password; OK hands it on and retries at once.
            opened.Clear();
            // The password box is private and found by its field name, so renaming the field
            // breaks this test.
            result = Answering(f => { ((TextBox)f.GetType().GetField("textBoxPassword", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Text = "n3w"; return Press(f, Properties.Resources.ButtonTextOK); },
                () => Call("ErrorDialog", "{\"actions\":15,\"error\":{\"code\":2147500037,\"last_usm_call\":{\"reply\":{\"status\":2,\"oxError\":{\"error\":\"Invalid credentials\",\"code\":\"LGI-0006\",\"error_id\":\"7\"}}}}}"), opened);
            Assert.Equal(new[] { "ErrorDialog" }, opened);
            Assert.Equal("n3w", host.Provider.Password);
            Assert.Equal("n3w", Configuration.Settings.Password);
            Assert.Equal(new object[] { 2, 0 }, new[] { Data(result), ((Dictionary<string, object>)JsonFx.Json.JsonReader.Deserialize(result))["delay"] }.Select(Convert.ToInt32).Cast<object>());

            // The Options dialog lists the handled error on its sync issues tab.
            var options = new OptionsDialog();
            // Shown so the dialog's controls and tab pages are created before they are inspected.
            options.Show();
            var tabs = (TabControl)typeof(OptionsDialog).GetField("tabControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(options);
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Name == "tabPageSyncIssues");
            Assert.NotEmpty(tabs.SelectedTab.Controls.OfType<HandledErrorControl>());
            options.Close();
        }

        [Fact]
        public void AnExportErrorIsAnsweredByTheUpsyncHandler()
        {
            // A task moved out of a shared folder, which the server refused (TSK-0034): Yes moves it back.
            MFolder shared = host.App.Session.AllFolders.First(f => f.Name == "Calendar (ben)"), tasks = host.App.Session.AllFolders.First(f => f.Name == "Tasks");
            MItem task = tasks.Items.List.First();
            // The errors map in the request is keyed by the item's UUID, not its entry id.
            host.Provider.GetUUIDFromEID(task.EntryID, out string uuid);
            string json = "{\"actions\":15,\"error\":{\"code\":2147500037,\"state\":10,\"folder\":{\"entryid\":\"" + shared.EntryID + "\"},\"folder_destination\":{\"entryid\":\"" + tasks.EntryID
                + "\"},\"errors\":{\"" + uuid + "\":{\"oxError\":{\"error\":\"Not allowed\",\"code\":\"TSK-0034\",\"error_id\":\"8\"}}}}}";
            var opened = new List<string>();
            // The ErrorDialog is closed unanswered and every other modal window is answered Yes.
            // Assert.Single therefore also shows that the error dialog never opened, only the
            // handler's question.
            string result = Answering(f => { if (f is ErrorDialog) return false; f.DialogResult = DialogResult.Yes; return true; }, () => Call("ErrorDialog", json), opened);
            Assert.Single(opened);
            // The task must end up in the folder it was moved out of.
            Assert.Same(shared, task.Folder);
            Assert.Equal(2, Convert.ToInt32(Data(result)));
        }

        [Fact]
        public void AdjustFolderRightsGivesAFolderItsParentsRights()
        {
            MFolder publicFolders = host.App.Session.AllFolders.First(f => f.Name == "Public folders");
            MFolder projects = publicFolders.Folders.List.First(f => f.Name == "Global address book").Folders.Add("Projects", OlDefaultFolders.olFolderContacts);
            Dictionary<uint, object> props = host.Provider.Props(projects.EntryID);
            // Preset to 1 so the later check for 2 shows that AdjustFolderRights changed the type.
            props[OutlookHost.Provider.PR_OXFOLDER_TYPE] = 1;
            Assert.Equal(0, connect.AdjustFolderRights(new SimpleObject(host.Provider, projects.EntryID)));
            Assert.Equal(2, props[OutlookHost.Provider.PR_OXFOLDER_TYPE]);
            // The user as admin, and the parent's read right for all users.
            Assert.Contains("\"entity\":\"3\"", (string)props[OutlookHost.Provider.PR_OXFOLDER_PERMISSIONS]);
            Assert.Contains("\"bits\":257", (string)props[OutlookHost.Provider.PR_OXFOLDER_PERMISSIONS]);
            // A system folder is refused.
            Assert.Equal(unchecked((int)0x80004005), connect.AdjustFolderRights(new SimpleObject(host.Provider, publicFolders.EntryID)));
        }

        [Fact]
        public void StatusMessageSetsTheTrayIcon()
        {
            BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            object ui = typeof(Connect).GetField("addInUI", hidden).GetValue(connect);
            Assert.Equal(0, connect.StatusMessage("%MSG_SYNC_ERROR%"));
            // The tray icon field is declared on the base type of the UI object, not on the type
            // itself.
            object tray = ui.GetType().BaseType.GetField("trayIcon", hidden).GetValue(ui);
            Func<string, object> field = name => tray.GetType().GetField(name, hidden).GetValue(tray);
            NotifyIcon icon = (NotifyIcon)field("trayIcon");
            Assert.Same(field("iconError"), icon.Icon);
            // EndsWith, because the tray text carries a prefix before the status message.
            Assert.EndsWith(Interop.I18nStrings.GetResourceString("MSG_SYNC_ERROR"), icon.Text);
            connect.StatusMessage("%MSG_SYNC_OFFLINE%");
            Assert.Same(field("iconOffline"), icon.Icon);
            connect.StatusMessage("%MSG_SYNC_IDLE%");
            Assert.Same(field("iconIdle"), icon.Icon);
            Assert.EndsWith("Up to date", icon.Text);
            // The tray menu's Continue (sync delayed) and Start (sync stopped) switch sync off and on.
            connect.StatusMessage("%MSG_SYNC_DELAYED%");
            connect.StatusMessage("%MSG_SYNC_STOPPED%");
            // The comparison expects exactly one SetSyncOn(0) followed by one SetSyncOn(1), so the
            // log is cleared before each click. After a click the menu item must be hidden.
            foreach (MenuItem item in icon.ContextMenu.MenuItems.Cast<MenuItem>().Take(2))
            {
                Assert.True(item.Visible);
                host.Provider.Log.Clear();
                item.PerformClick();
                Assert.False(item.Visible);
                Assert.Equal(new[] { "SetSyncOn(0)", "SetSyncOn(1)" }, host.Provider.Log.Where(l => l.StartsWith("SetSyncOn")));
            }
        }
    }
}
