using System;
using OutlookHost;
using ProfMan;
using ZenreNor;

namespace ZenneNor.Tests
{
    /// <summary>
    /// The add-in started by the host stand-in on a profile of its own (with the sync service
    /// unless told otherwise), the stand-in server in-process; disposing closes Outlook, so the
    /// add-in shuts down and its watcher stops. Globals is process-wide: each start begins from
    /// what a new process has.
    /// </summary>
    public class OutlookWithAddIn : IDisposable
    {
        public readonly OXServer.Server Server = new OXServer.Server(0);
        public readonly Host Host;
        private readonly string profileName;

        public OutlookWithAddIn(string profileName, bool syncService = true)
        {
            this.profileName = profileName;
            Globals.OXSync = null;
            Globals.IsSYTEVAN2Disabled = false;
            Globals.ContactCollectFolderID = null;
            Configuration.Settings.ShuttingDown = false;
            Server.Start();
            Profiles profiles = ProfManLoader.new_Profiles();
            if (null != profiles[profileName])
                profiles.Delete(profileName);
            Profile profile = profiles.Add(profileName, false, false, 0);
            if (syncService)
                profile.Services.Add("SYTENOR_SVC", "SYTENOR_SVC", false, 0).Configure(ServiceConfigureUIEnum.fNeverShowUI, 0,
                    new PropertyBag { [0x6600001E] = "http://127.0.0.1:" + Server.Port + "/usm-json", [0x6601001F] = "anna", [0x67F0001F] = "secret" });
            Host = new Host(profileName, "16.0");
            new Explorer(Host); // the add-in finds Outlook's window; its timer runs what the add-in queues on the dispatcher
            Host.Start();
        }

        public Connect Connect => (Connect)Host.AddIn;

        public void Dispose()
        {
            try
            {
                Host.Close();
                Host.Window.Dispose();
                // The offline watcher polls once a second; it ends before the next start replaces it.
                System.Threading.Thread.Sleep(1100);
            }
            finally
            {
                Server.Stop();
                ProfManLoader.new_Profiles().Delete(profileName);
                Globals.OXSync = null;
                Public.Ajax.Settings.SessionId = null;
            }
        }
    }
}
