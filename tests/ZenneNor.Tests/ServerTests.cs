using System;
using System.Linq;
using Xunit;
using ZenneNor.Public;
using ZenneNor.Public.Ajax;
using ZenneNor.Public.Ajax.Calendar;
using ZenneNor.Public.Ajax.Config;
using ZenneNor.Public.Ajax.Contacts;
using ZenneNor.Public.Ajax.Folders;
using ZenneNor.Public.Ajax.Groups;
using ZenneNor.Public.Ajax.Image;
using ZenneNor.Public.Ajax.MailFilter;
using ZenneNor.Public.Ajax.Mail_Account;
using ZenneNor.Public.Ajax.Multiple;
using ZenneNor.Public.Ajax.Quota;
using ZenneNor.Public.Ajax.Tasks;

namespace ZenneNor.Tests
{
    /// <summary>
    /// The client layer against the stand-in server, started in-process on a free port. The client's
    /// settings are process-wide, so these tests share one class and run one after the other.
    /// </summary>
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// The data file is read from beside the test assembly, so it must be copied to the output
        /// folder.
        /// </summary>
        private readonly OXServer.Server server = new OXServer.Server(0, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ServerTests).Assembly.Location), "OXServer", "data.json"));

        public ServerTests()
        {
            this.server.Start();
            // Called after Start, because the port is only known once the server is running.
            Settings.Init("http://127.0.0.1:" + this.server.Port, "anna", "secret", "test", "1.0");
            Settings.ForceHTTP10 = true;
            // UserID is set through reflection because its setter is not public. "3" is the user
            // read back in the contact test.
            typeof(Configuration.Settings).GetProperty("UserID").SetValue(null, "3");
        }

        public void Dispose()
        {
            // Clearing the session makes the next test log in afresh, because the settings are
            // shared across the process.
            Settings.SessionId = null;
            this.server.Stop();
        }

        [Fact]
        public void LoginFailsWithTheServersCodeAndADroppedSessionLogsInAgain()
        {
            Settings.Init(Settings.ServerURL, "anna", "wrong", "test", "1.0");
            OXException error = Assert.Throws<OXException>(() => HttpAPI.GetServerVersion());
            // The server's error code is surfaced on the exception's response.
            Assert.Equal("LGI-0006", error.Response.Code);

            Settings.Init(Settings.ServerURL, "anna", "secret", "test", "1.0");
            Assert.Equal("7.10.6-Rev12", HttpAPI.GetServerVersion());
            // A session the server does not know must trigger a new login: the call still succeeds
            // and the session id changes.
            Settings.SessionId = "expired";
            Assert.Equal("7.10.6-Rev12", HttpAPI.GetServerVersion());
            Assert.NotEqual("expired", Settings.SessionId);
        }

        [Fact]
        public void ConfigAndQuota()
        {
            Assert.Contains("com.openexchange.mail.filter", (string[])new ConfigGetRequest("availableModules").GetResponse().Data);
            Assert.Equal(1234, new MailQuotaRequest().GetResponse().Data.CountUse);
        }

        [Fact]
        public void MailFilterRulesAreStoredAndReadBack()
        {
            Assert.Contains("vacation", HttpAPI.GetMailFilterConfig().ActionCommands);
            MailFilterRule rule = new MailFilterRule { RuleName = "Test", Active = true, Test = new MailFilterTest { Id = "true" } };
            rule.ActionCmds = new[] { new MailFilterActionCommand { Id = MailFilterActionCommand.KEEP } };
            rule.Id = HttpAPI.CreateMailFilterRule(rule);
            rule.RuleName = "Renamed";
            HttpAPI.UpdateMailFilterRule(rule);
            // The order is reversed so that the read-back can only match if the reorder was
            // applied.
            int[] order = HttpAPI.GetMailFilterRules().Select(r => r.Id).Reverse().ToArray();
            HttpAPI.ReorderMailFilterRules(order);
            MailFilterRule[] rules = HttpAPI.GetMailFilterRules();
            Assert.Equal(order, rules.Select(r => r.Id));
            Assert.Equal("Renamed", rules.Single(r => r.Id == rule.Id).RuleName);
            // Only one rule carries the vacation action; the test rule uses keep and must not be
            // counted.
            Assert.Single(HttpAPI.GetMailFilterRules("vacation"));
            HttpAPI.DeleteMailFilterRule(rule.Id);
            Assert.DoesNotContain(HttpAPI.GetMailFilterRules(), r => r.Id == rule.Id);
        }

        [Fact]
        public void FoldersListCreateUpdateAndClear()
        {
            Folder[] mail = HttpAPI.GetMailFolders();
            Assert.Equal(new[] { "default0", "default1" }, mail.Select(f => f.Id));
            Assert.Equal("Inbox", mail[0].Subfolders[0].Title);
            string id = new CreateFolderRequest("1", new Folder { Title = "Notes", Module = "contacts" }).GetResponse().ObjectID;
            FolderGetResponse folder = new FolderGetRequest(id, "1", "1,300,314").GetResponse();
            // The timestamp from the get is passed with the update.
            new FolderUpdateRequest(new Folder { Id = id, Subscribed = false }, folder.Timestamp).GetResponse();
            Assert.False(new FolderGetRequest(id, "1", "1,300,314").GetResponse().Folder.Subscribed);
            // A path of two entries: the new folder and its parent "1".
            Assert.Equal(2, new FolderPathRequest(id, "1,300").GetResponse().Data.Length);
            new FolderClearRequest(new[] { id }, folder.Timestamp).GetResponse();
        }

        [Fact]
        public void ContactUpdateWithPictureAndAddresses()
        {
            Contact user = HttpAPI.GetUser("3");
            // Reset first so GetChanges holds only the department. The id, folder and
            // last-modified values are then copied onto the changes for the update.
            user.Reset();
            user.Department = "Sales";
            Contact changes = user.GetChanges();
            changes.Id = user.Id;
            changes.FolderId = user.FolderId;
            changes.LastModified = user.LastModified;
            string picture = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllBytes(picture, new byte[] { 1, 2, 3 });
            HttpAPI.UpdateContact(changes, picture);
            Contact read = HttpAPI.GetUser("3");
            Assert.Equal("Sales", read.Department);
            Assert.Equal(new byte[] { 1, 2, 3 }, new ImageGetRequest(read.Image1URL).GetResponse().RawData);
            Assert.Contains("a.berg@example.org", HttpAPI.GetEMailAddresses());
            Assert.Contains("anna.berg@example.net", HttpAPI.GetEMailAddresses());
        }

        [Fact]
        public void UsersGroupsAccountsAppointmentsAndTasks()
        {
            Assert.Equal(2, new ZenneNor.Public.Ajax.User.UserGetAllRequest("1,610").GetResponse().UserData.Length);
            Assert.Contains(new GroupSearchRequest("st*").GetResponse().Groups, g => g.Name == "staff");
            const string columns = "1001, 1006";
            // The column list must match the order of the CSV row it parses; Data[1] is the second
            // account.
            MailAccount account = OXCommonObject<MailAccount>.FromCSV(columns, new MailAccountGetAllRequest(columns).GetResponse().Data[1]);
            Assert.Equal("Private mailbox", account.Name);
            Assert.Equal("Team meeting", new AppointmentGetRequest("20", "24").GetResponse().Appointment.Title);
            Assert.NotNull(new TaskNewRequest(new Task { Title = "Call back", FolderId = "25" }).GetResponse().Data.Id);
        }

        [Fact]
        public void PasswordChange()
        {
            Assert.Contains("PSW-0005", Assert.Throws<OXException>(() => HttpAPI.ChangePassword("wrong", "new")).Message);
            HttpAPI.ChangePassword("secret", "changed");
            // Dropping the session forces the next call to log in, which must now fail with the
            // old password.
            Settings.SessionId = null;
            Assert.Throws<OXException>(() => HttpAPI.GetServerVersion());
            // Logging in again with the new password must succeed.
            Settings.Init(Settings.ServerURL, "anna", "changed", "test", "1.0");
            Assert.Equal("7.10.6-Rev12", HttpAPI.GetServerVersion());
        }

        [Fact]
        public void MultipleAnswersEachCall()
        {
            // Replies are read back by the index at which each request was added.
            MultipleResponse response = new MultipleRequest(true).Add(new MailFilterConfigGetRequest()).Add(new MailQuotaRequest()).GetResponse();
            Assert.Contains("vacation", response.GetResponse<MailFilterConfigGetResponse>(0).Config.ActionCommands);
            Assert.Equal(1234, response.GetResponse<MailQuotaResponse>(1).Data.CountUse);
        }
    }
}
