using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using OfficeModel;
using OutlookHost;
using Xunit;
using ZenreNor;

namespace ZenneNor.Tests
{
    /// <summary>
    /// The add-in started through the host stand-in's classes, with the stand-in server in-process.
    /// </summary>
    public class HostTests
    {
        [Fact]
        public void EnablesTheCommandsOfTheServersModules()
        {
            using (OutlookWithAddIn outlook = new OutlookWithAddIn("HostEnabled"))
            {
                Connect connect = outlook.Connect;
                // The server reports the logged-in user as ID 3.
                Assert.Equal(3, int.Parse(Configuration.Settings.UserID));
                string[] ids = { "MailfilterButton", "VacationNoticeButton", "PersonalDataButton", "PasswordChangeButton" };
                // The module commands become enabled once the server has answered, waiting up to
                // 10 s.
                for (int i = 0; i < 100 && !ids.All(id => connect.GetEnabled(new MRibbonControl(id))); i++)
                    Thread.Sleep(100);
                // Options must be enabled as well as the module commands.
                Assert.All(ids.Append("OptionsButton"), id => Assert.True(connect.GetEnabled(new MRibbonControl(id))));
                Assert.All(ids, id => Assert.True(connect.GetVisible(new MRibbonControl(id)) && !string.IsNullOrEmpty(connect.GetLabel(new MRibbonControl(id)))));
                // The command's dialog opens; it is closed once it is up.
                string opened = null;
                // Closes each modal form on idle and records the type name of the last one closed.
                EventHandler close = (s, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) { opened = form.GetType().Name; form.Close(); } };
                Application.Idle += close;
                try { connect.OnAction(new MRibbonControl("MailfilterButton")); }
                finally { Application.Idle -= close; }
                Assert.Equal("MailFilterDialog", opened);
            }
        }

        [Fact]
        public void StartsDisabledWithoutTheSyncService()
        {
            // Started without the sync service, so there is no provider and the add-in stays
            // disabled.
            using (OutlookWithAddIn outlook = new OutlookWithAddIn("HostDisabled", false))
            {
                Host host = outlook.Host;
                Assert.Null(host.Provider);
                Assert.Null(Globals.OXSync);
                Assert.True(Globals.IsSYTEVAN2Disabled);
                // Even Options is disabled without the sync service.
                Assert.False(((Connect)host.AddIn).GetEnabled(new MRibbonControl("OptionsButton")));
            }
        }
    }
}
