using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using OfficeModel;
using OutlookHost;
using ProfMan;
using Xunit;
using ZenreNor;

namespace ZenneNor.Tests
{
    /// <summary>
    /// The add-in started through the host stand-in's classes, with the stand-in server in-process.
    /// Globals is process-wide: each test starts from what a new process has and leaves it so.
    /// </summary>
    public class HostTests : IDisposable
    {
        public HostTests()
        {
            Globals.OXSync = null;
            Globals.IsSYTEVAN2Disabled = false;
        }

        public void Dispose()
        {
            Globals.OXSync = null;
        }

        private static Host Start(string profileName, string serverURL)
        {
            Profiles profiles = ProfManLoader.new_Profiles();
            if (null != profiles[profileName])
                profiles.Delete(profileName);
            Profile profile = profiles.Add(profileName, false, false, 0);
            if (null != serverURL)
                profile.Services.Add("SYTENOR_SVC", "SYTENOR_SVC", false, 0).Configure(ServiceConfigureUIEnum.fNeverShowUI, 0,
                    new PropertyBag { [0x6600001E] = serverURL, [0x6601001F] = "anna", [0x67F0001F] = "secret" });
            Host host = new Host(profileName, "16.0");
            host.Start();
            return host;
        }

        [Fact]
        public void EnablesTheCommandsOfTheServersModules()
        {
            OXServer.Server server = new OXServer.Server(0);
            server.Start();
            try
            {
                Connect connect = (Connect)Start("HostEnabled", "http://127.0.0.1:" + server.Port + "/usm-json").AddIn;
                Assert.Equal(3, int.Parse(Configuration.Settings.UserID));
                string[] ids = { "MailfilterButton", "VacationNoticeButton", "PersonalDataButton", "PasswordChangeButton" };
                for (int i = 0; i < 100 && !ids.All(id => connect.GetEnabled(new MRibbonControl(id))); i++)
                    Thread.Sleep(100);
                Assert.All(ids.Append("OptionsButton"), id => Assert.True(connect.GetEnabled(new MRibbonControl(id))));
                Assert.All(ids, id => Assert.True(connect.GetVisible(new MRibbonControl(id)) && !string.IsNullOrEmpty(connect.GetLabel(new MRibbonControl(id)))));
                // The command's dialog opens; it is closed once it is up.
                string opened = null;
                EventHandler close = (s, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) { opened = form.GetType().Name; form.Close(); } };
                Application.Idle += close;
                try { connect.OnAction(new MRibbonControl("MailfilterButton")); }
                finally { Application.Idle -= close; }
                Assert.Equal("MailFilterDialog", opened);
            }
            finally { server.Stop(); ProfManLoader.new_Profiles().Delete("HostEnabled"); }
        }

        [Fact]
        public void StartsDisabledWithoutTheSyncService()
        {
            try
            {
                Host host = Start("HostDisabled", null);
                Assert.Null(host.Provider);
                Assert.Null(Globals.OXSync);
                Assert.True(Globals.IsSYTEVAN2Disabled);
                Assert.False(((Connect)host.AddIn).GetEnabled(new MRibbonControl("OptionsButton")));
            }
            finally { ProfManLoader.new_Profiles().Delete("HostDisabled"); }
        }
    }
}
