using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ProfMan;
using Xunit;
using ZenneNor.OXProfileHelper;

namespace ZenneNor.Tests
{
    public class ProfileHelperTests
    {
        /// <summary>
        /// Named because the overwrite test reads the same property; the test asserts it holds the
        /// user name given to Create.
        /// </summary>
        const int PR_ASERV_USER = 0x6601001F;

        // The program's own steps, called as Main calls them.
        static object Call(string method, params object[] args)
        {
            // GetMethod returns null if the step is renamed, made public or made an instance
            // method, and the test then fails with a NullReferenceException. An exception thrown
            // by the step arrives wrapped in a TargetInvocationException.
            return typeof(Program).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        static int Create(string name, string user, bool overwrite)
        {
            Config config = Config.GetDefaults();
            config.ProfileName = name;
            config.ServerURL = "http://127.0.0.1:8008";
            config.UserName = user;
            config.Password = "secret";
            config.ShowUI = 0;
            config.OverWriteProfile = overwrite;
            return (int)Call("CreateProfile", config);
        }

        [Fact]
        public void CreatedProfileReadsBackThroughProfiles()
        {
            // The finally deletes the profile even when an assertion fails, so the next run does
            // not find a leftover profile of the same name.
            try
            {
                Assert.Equal(0, Create("HelperCreate", "anton", false));
                // Services is indexed from 1, and the profile holds one service.
                Service service = ProfManLoader.new_Profiles()["HelperCreate"].Services[1];
                Assert.Equal("SYTENOR_SVC", service.ServiceName);
                // The stored server property is the configured URL with "/usm-json" appended.
                Assert.Equal("http://127.0.0.1:8008/usm-json", service.GetProperty(0x6600001E));
                Assert.Equal("anton", service.GetProperty(PR_ASERV_USER));
                Assert.Equal(true, service.GetProperty(0x6605000B));
            }
            finally { ProfManLoader.new_Profiles().Delete("HelperCreate"); }
        }

        [Fact]
        public void ListProfilesNamesProfileServiceAndProvider()
        {
            try
            {
                Create("HelperList", "anton", false);
                string info = (string)Call("GetProfileInfo");
                Assert.Contains("Name: HelperList", info);
                Assert.Contains("ServiceName: SYTENOR_SVC", info);
                Assert.Contains("Provider 1/1", info);
            }
            finally { ProfManLoader.new_Profiles().Delete("HelperList"); }
        }

        [Fact]
        public void OverwriteReplacesServiceSettings()
        {
            try
            {
                Create("HelperOverwrite", "anton", false);
                // Overwriting must replace the service, not add a second one; the count of 1
                // checks this.
                Assert.Equal(0, Create("HelperOverwrite", "bert", true));
                Services services = ProfManLoader.new_Profiles()["HelperOverwrite"].Services;
                Assert.Equal(1, services.Count);
                Assert.Equal("bert", services[1].GetProperty(PR_ASERV_USER));
            }
            finally { ProfManLoader.new_Profiles().Delete("HelperOverwrite"); }
        }

        // Main reads the test host's command line, which holds no helper options; the usage box it
        // shows is closed once it is up.
        [Fact]
        public void BadArgumentsGiveInvalidCommandlineArgs()
        {
            // OpenForms is copied with ToArray because closing a form changes the collection being
            // enumerated.
            EventHandler close = (s, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Close(); };
            Application.Idle += close;
            try { Assert.Equal((int)ErrorValue.INVALID_COMMANDLINE_ARGS, Program.Main(null)); }
            finally { Application.Idle -= close; }
        }
    }
}
