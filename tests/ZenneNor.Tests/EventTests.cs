using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using OfficeModel;
using OutlookHost;
using ProfMan;
using SYTENOR;
using Xunit;
using ZenneNor.Configuration;
using ZenneNor.Outlook;
using ZenreNor;
using Application = System.Windows.Forms.Application;
using Provider = OutlookHost.Provider;
using Resources = ZenneNor.Properties.Resources;

namespace ZenneNor.Tests
{
    /// <summary>
    /// Outlook's events through the add-in's wrappers: the host stand-in's items and folders, with
    /// the stand-in server in-process; the dialogs the add-in opens are answered as a user would.
    /// </summary>
    public class EventTests : IDisposable
    {
        // Each test has its own Outlook: the add-in's UI dispatcher is the thread that starts it.
        private readonly OutlookWithAddIn outlook = new OutlookWithAddIn("Events");
        private readonly Host host;
        private readonly MNameSpace ns;

        public EventTests()
        {
            host = outlook.Host;
            ns = host.App.Session;
            // The start's server requests end with the collected addresses folder.
            for (int i = 0; i < 100 && null == Globals.ContactCollectFolderID; i++)
                Thread.Sleep(100);
        }

        public void Dispose() => outlook.Dispose();

        /// <summary>
        /// First folder with that name; throws if there is none.
        /// </summary>
        private MFolder Folder(string name) => ns.AllFolders.First(f => f.Name == name);

        /// <summary>
        /// The control itself, then all of its descendants, so labels and check boxes inside panels
        /// are found too.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(All).Prepend(c);

        /// <summary>Runs the action, answering each dialog it opens (ticking its check box if asked); gives the dialogs' texts.</summary>
        private static List<string> Answering(System.Action action, DialogResult answer = DialogResult.OK, bool check = false)
        {
            var texts = new List<string>();
            EventHandler close = (s, e) =>
            {
                // Only forms that have no DialogResult yet. A form answered on an earlier tick but
                // not yet closed is not answered twice.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToArray())
                {
                    // Mono's message box keeps its text in a field; the task dialog in labels.
                    texts.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string
                        ?? string.Join("\n", All(form).OfType<Label>().Select(l => l.Text)));
                    // Every check box in the dialog is set to check, so it can be cleared as well
                    // as ticked.
                    foreach (CheckBox box in All(form).OfType<CheckBox>()) box.Checked = check;
                    // Setting DialogResult on a modal form ends its ShowDialog.
                    form.DialogResult = answer;
                }
            };
            // A timer, not Application.Idle: Mono does not always raise Idle for a new dialog.
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += close;
                timer.Start();
                // The timer only ticks while a message loop runs, as it does inside a modal
                // dialog. Disposing it stops it once action returns.
                action();
            }
            return texts;
        }

        /// <summary>Runs the UI thread's dispatcher, as Outlook's message loop does, until the condition holds.</summary>
        private static bool Pumping(Func<bool> condition)
        {
            // Up to 100 × 100 ms = 10 s. The condition's final value is returned so the caller can
            // assert on it.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                // Work the add-in posts to its UI dispatcher only runs while the dispatcher is run
                // here.
                OutlookHost.Explorer.RunDispatcher();
                Thread.Sleep(100);
            }
            return condition();
        }

        /// <summary>
        /// A pattern with a weekday mask. Appointment and task saves must both refuse it.
        /// </summary>
        private static MRecurrencePattern EveryWeekday() => new MRecurrencePattern { Interval = 0,
            DayOfWeekMask = OlDaysOfWeek.olMonday | OlDaysOfWeek.olTuesday | OlDaysOfWeek.olWednesday | OlDaysOfWeek.olThursday | OlDaysOfWeek.olFriday };

        private string AddressEntryID(OXABEIDTYPE type, uint id)
        {
            // The hex address book entry ID for a server user or resource number.
            host.Provider.OX2ABEID(type, id, out string hex);
            return hex;
        }

        [Fact]
        public void AppointmentSavesTheServerCannotStoreAreRefused()
        {
            var item = (MAppointmentItem)Folder("Calendar").Items.Add();
            item.Subject = "Daily";
            item.Display();
            item.Pattern = EveryWeekday();
            // The refused save leaves the item unsaved, so its EntryID stays empty.
            Assert.Contains(Resources.Error_CVT_E_NO_WEEKDAYS, Answering(item.Save).Single());
            Assert.Equal("", item.EntryID);
            // The pattern is removed so that only the private appointment with a participant is
            // being tested.
            item.Pattern = null;
            item.Sensitivity = OlSensitivity.olPrivate;
            item.Recipients.Add("ben").EntryID = AddressEntryID(OXABEIDTYPE.OXABEID_USER, 4);
            // With a 7.4 or newer server, a private appointment with participants is accepted.
            Assert.True(Globals.ServerVersionBiggerOrEqual7Dot4);
            Assert.Empty(Answering(item.Save));
            Assert.NotEqual("", item.EntryID);
            // A static flag; the finally restores it even if the assert fails, so later tests see
            // a 7.4 server.
            Globals.ServerVersionBiggerOrEqual7Dot4 = false;
            try { Assert.Contains(Resources.Error_CVT_E_NO_PRIVATE_PARTICIPANTS, Answering(item.Save).Single()); }
            finally { Globals.ServerVersionBiggerOrEqual7Dot4 = true; }
            // In a public folder a private appointment is refused, with participants as well.
            MFolder board = Folder("Public folders").Folders.Add("Board", OlDefaultFolders.olFolderCalendar);
            // The folder type is set on the provider's properties, which is where the add-in reads
            // it.
            host.Provider.Props(board.EntryID)[Provider.PR_OXFOLDER_TYPE] = 2;
            var visit = (MAppointmentItem)board.Items.Add();
            visit.Display();
            visit.Sensitivity = OlSensitivity.olPrivate;
            visit.Recipients.Add("ben").EntryID = AddressEntryID(OXABEIDTYPE.OXABEID_USER, 4);
            Assert.Contains(Resources.ErrorNoPrivateInPublicFolder, Answering(visit.Save).Single());
            Assert.Equal("", visit.EntryID);
        }

        [Fact]
        public void TaskSavesWithRegeneratingOrWeekdayRecurrenceAreRefused()
        {
            var task = (MTaskItem)Folder("Tasks").Items.Add();
            task.Display();
            // The regenerating pattern is refused first, then the weekday one. Neither save stores
            // the task.
            task.Pattern = new MRecurrencePattern { Regenerate = true };
            Assert.Contains(Resources.Error_CVT_E_NO_SLIDING_TASK, Answering(task.Save).Single());
            task.Pattern = EveryWeekday();
            Assert.Contains(Resources.Error_CVT_E_NO_WEEKDAYS, Answering(task.Save).Single());
            Assert.Equal("", task.EntryID);
        }

        [Fact]
        public void DeleteAfterSubmitOnAMailIsReverted()
        {
            var mail = (MMailItem)Folder("Inbox").Items.List.First();
            mail.Display();
            // Setting the property raises the add-in's handler, which reports it and turns it back
            // off.
            Assert.Equal(Resources.OptionNotSupported, Answering(() => mail.DeleteAfterSubmit = true).Single());
            Assert.False(mail.DeleteAfterSubmit);
        }

        [Fact]
        public void FolderMovesOutOfTheirPlaceAreRefused()
        {
            MFolder root = Folder("ZenneNor - anna"), publicFolders = Folder("Public folders"), tasks = Folder("Tasks"), addressBook = Folder("Global address book");
            MFolder collected = Folder("Contacts").Folders.Add("Collected addresses");
            // The new folder gets the server ID the add-in knows as its collected addresses
            // folder.
            host.Provider.Props(collected.EntryID)[Provider.PR_OXFOLDER_ID] = Globals.ContactCollectFolderID;
            host.Provider.Props(collected.EntryID)[Provider.PR_OXFOLDER_TYPE] = 1;
            MFolder old = tasks.Folders.Add("Old");
            host.Provider.Props(old.EntryID)[Provider.PR_OXFOLDER_TYPE] = 1;
            Func<MFolder, MFolder, string> move = (folder, to) =>
            {
                // The folder is selected before each move, as a user would select it.
                ns.App.Explorer.CurrentFolder = folder;
                // SingleOrDefault gives null when no dialog came, as for the permitted move at the
                // end.
                return Answering(() => folder.MoveTo(to)).SingleOrDefault();
            };
            Assert.Equal(Resources.ErrorDeleteCollectedAddresses, move(collected, ns.Bin));
            Assert.Contains(Resources.ErrorNoMoveOfSystemFolders, move(publicFolders, tasks));
            Assert.Contains(Resources.ErrorNoMoveOfPublicFolder, move(addressBook, Folder("Contacts")));
            Assert.Contains(Resources.ErrorNoMoveOfPrivateFolder, move(tasks, publicFolders));
            Assert.Contains(Resources.ErrorNoMoveOfPrivateFolder, move(tasks, Folder("Shared folders")));
            // Every refused move left its folder under its old parent.
            Assert.Equal(new object[] { Folder("Contacts"), root, publicFolders, root }, new[] { collected, publicFolders, addressBook, tasks }.Select(f => f.Parent));
            Assert.Null(move(old, ns.Bin));
            Assert.Same(ns.Bin, old.Parent);
        }

        [Fact]
        public void ItemMovesOutOfSharedAndPublicFoldersAreRefusedOrDeleted()
        {
            MFolder shared = Folder("Calendar (ben)"), team = Folder("Public folders").Folders.Add("Team", OlDefaultFolders.olFolderContacts), calendar = Folder("Calendar");
            host.Provider.Props(team.EntryID)[Provider.PR_OXFOLDER_TYPE] = 2;
            var contact = (MItem)team.Items.Add();
            // Saved first, so the item exists when the move is tried.
            contact.Save();
            ns.App.Explorer.CurrentFolder = team;
            Assert.Contains(Resources.ErrorNoMoveFromPublicFolder, Answering(() => contact.Move(Folder("Contacts"))).Single());
            Assert.Same(team, contact.Folder);

            MItem call = shared.Items.List.First();
            // Shown again: the listener of its first showing no longer checks.
            ns.App.Explorer.CurrentFolder = shared;
            ns.App.Explorer.CurrentFolder = calendar;
            ns.App.Explorer.CurrentFolder = shared;
            Assert.Contains(Resources.ErrorNoMoveFromSharedFolder, Answering(() => call.Move(calendar)).Single());
            // To the trash: the task dialog offers the hard delete; Cancel keeps the item, and with
            // "don't show again" ticked the dialog still comes next time.
            try
            {
                // The suppression is cleared first, so the dialog comes no matter what an earlier
                // run stored.
                TaskDialogTools.SuppressDialog("FromShareToTrash", false);
                Assert.Contains(Resources.ErrorPermanentlyDeleteInsteadOfMove, Answering(call.Delete, DialogResult.Cancel, true).Single());
                Assert.Same(shared, call.Folder);
                // Cancel does not store the ticked "don't show again".
                Assert.False(TaskDialogTools.IsSuppressedDialog("FromShareToTrash"));
                // OK with "don't show again": deleted on the server, not moved; the choice is kept.
                Answering(call.Delete, DialogResult.OK, true);
                // A hard delete: the item is neither in the shared folder nor in the trash.
                Assert.DoesNotContain(call, shared.Items.List.Concat(ns.Bin.Items.List));
                // The kept choice is stored as 1 under the add-in's registry key.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Config.GetDefaults().RegistryKey + "SuppressedDialogs"))
                    Assert.Equal(1, key.GetValue("FromShareToTrash"));
            }
            finally { TaskDialogTools.SuppressDialog("FromShareToTrash", false); }

            var meeting = (MAppointmentItem)calendar.Items.Add();
            meeting.Subject = "Room booking";
            // A resource as participant, given by its resource entry ID.
            meeting.Recipients.Add("Room 1").AddressEntry = new MAddressEntry { Name = "Room 1", ID = AddressEntryID(OXABEIDTYPE.OXABEID_RESOURCE, 9) };
            meeting.Save();
            ns.App.Explorer.CurrentFolder = calendar;
            // Yes deletes the appointment for good instead of moving it to the trash.
            Assert.Contains(Resources.ErrorNoMoveAppointmentsWithResourcesToTrash, Answering(meeting.Delete, DialogResult.Yes).Single());
            Assert.DoesNotContain(meeting, calendar.Items.List.Concat(ns.Bin.Items.List));
        }

        [Fact]
        public void PrivateIsRefusedForAnItemInAPublicFolder()
        {
            var item = (MItem)Folder("Global address book").Items.Add(OlItemType.olContactItem);
            item.Subject = "Board";
            item.Save();
            // The ribbon toggle acts on the explorer's selection, which the finally empties again.
            ns.App.Explorer.Selection.List.Add(item);
            try
            {
                bool cancel = false;
                Assert.Contains(Resources.ErrorNoPrivateInPublicFolder, Answering(() => ((Connect)host.AddIn).OnToggleAction(new MRibbonControl("Private"), true, ref cancel)).Single());
                // cancel tells the ribbon to leave the toggle as it was.
                Assert.True(cancel);
            }
            finally { ns.App.Explorer.Selection.List.Clear(); }
        }

        [Fact]
        public void WorkingOfflineSwitchesSyncOffAndBackOn()
        {
            try
            {
                // Going offline must turn sync off (SyncOn 0) and show the tray icon as offline.
                ns.Offline = true;
                Assert.True(Pumping(() => 0 == host.Provider.SyncOn && Globals.isTrayiconOffline));
                // At once: the watcher acts on the change against the state it handled.
                ns.Offline = false;
                Assert.True(Pumping(() => 1 == host.Provider.SyncOn && !Globals.isTrayiconOffline));
            }
            finally { ns.Offline = false; }
        }

        [Fact]
        public void TheVersionCheckAppliesTheServersLimitsAndOffersTheNewerClient()
        {
            Connect connect = (Connect)host.AddIn;
            // The add-in's private UI object; its handler is bound by name so the checker reports
            // to it.
            object ui = typeof(Connect).GetField("addInUI", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(connect);
            Func<MyEventArgs> check = () =>
            {
                MyEventArgs result = null;
                var checker = new OXVersionChecker();
                // Added before the capture, so the add-in's handler runs first and its dialogs
                // come before result is set.
                checker.VersionCheckReady += (EventHandler<MyEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<MyEventArgs>), ui, "check_VersionCheckReady");
                checker.VersionCheckReady += (s, e) => result = e;
                // BeginCheck's thread, run here so that the dialogs come on this thread.
                typeof(OXVersionChecker).GetMethod("StartVersionChecking", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(checker, null);
                // Null if the check never raised VersionCheckReady.
                return result;
            };
            Config config = Settings.Config;
            try
            {
                // A clone is changed, and the finally puts the original Config back.
                Settings.Config = (Config)config.Clone();
                // The limits are compared as versions, not text: 7.10.6 is above 7.4.0 because 10
                // > 4, even though "7.10" sorts before "7.4" as a string.
                Settings.Config.MinOXVersionHard = Settings.Config.MinUSMVersionHard = "7.2.0";
                Settings.Config.MinOXVersionSoft = Settings.Config.MinUSMVersionSoft = "7.4.0";
                MyEventArgs passed = check();
                Assert.True(passed.HardLimitOXPassed && passed.HardLimitUSMPassed && passed.SoftLimitOXPassed && passed.SoftLimitUSMPassed && passed.OXClientLimitPassed);
                Assert.Equal("7.10.6-Rev12", passed.ActualOXVersion);
                Assert.Equal("7.10.6", passed.ActualUSMVersion);
                // update.xml offers 7.2.1 and requires 7.0.0: the update balloon, and what its click needs.
                Assert.True(passed.UpdateAvailable);
                Assert.Equal("7.2.1", Globals.updateAvailableVersion);
                Assert.EndsWith("/AddInSetup.msi", Globals.updateDownloadURL);
                Assert.Equal("021346e8d69b96acef621310b9291233", Globals.updateMD5);
                object tray = ui.GetType().BaseType.GetField("trayIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ui);
                Assert.Equal(true, tray.GetType().GetField("isUpdateBalloonTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray));

                // Two checks only: the checker leaves update.xml's response open, and a third
                // request to the server would wait for one of the two connections.
                Settings.Config.MinOXVersionHard = "8.0.0";
                Settings.Config.MinUSMVersionSoft = "7.12.0";
                MyEventArgs failed = null;
                List<string> texts = Answering(() => failed = check());
                Assert.False(failed.HardLimitOXPassed || failed.SoftLimitUSMPassed);
                // The first dialog is the hard limit message, which also says Outlook goes
                // offline. The second is the soft limit message.
                Assert.Contains(string.Format(Resources.HardLimitFailedServer, "7.10.6-Rev12", "8.0.0"), texts[0]);
                Assert.Contains(Resources.OutlookOffline, texts[0]);
                Assert.Contains(string.Format(Resources.SoftLimitFailedUSM, "7.10.6", "7.12.0"), texts[1]);
                // The failed hard limit sets the provider's SyncOn to 3. The finally sets it back
                // to 1.
                Assert.True(Pumping(() => 3 == host.Provider.SyncOn));
            }
            finally
            {
                Settings.Config = config;
                host.Provider.SyncOn = 1;
            }
        }
    }
}
