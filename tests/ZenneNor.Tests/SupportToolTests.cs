using System;
using System.IO;
using System.Linq;
using ProfMan;
using Xunit;
using ZenneNor.SupportTool;

namespace ZenneNor.Tests
{
    public class SupportToolTests
    {
        const string Url = "http://127.0.0.1:8008/usm-json";

        static IProfile Create(string name, string user)
        {
            IProfile profile = ProfManLoader.new_Profiles().Add(name, false, false, 0);
            ProfileHelper.AddOXtenderService(ref profile, Url, user, "secret", true);
            return profile;
        }

        [Fact]
        public void ProfilesOfOneServerAndUserAreOneAccount()
        {
            try
            {
                Create("SupportA", "sue");
                Create("SupportB", "sue");
                Create("SupportC", "tom");
                var accounts = ProfileHelper.GetAccountsInProfiles();
                Assert.Equal(new[] { "SupportA", "SupportB" }, accounts[ProfileHelper.GetAccountID(Url, "sue")].Select(p => p.Name));
                Assert.Equal(new[] { "SupportC" }, accounts[ProfileHelper.GetAccountID(Url, "tom")].Select(p => p.Name));
            }
            finally
            {
                foreach (string name in new[] { "SupportA", "SupportB", "SupportC" })
                    if (null != ProfManLoader.new_Profiles()[name]) ProfManLoader.new_Profiles().Delete(name);
            }
        }

        [Fact]
        public void RecreatingTheServiceKeepsProfileAndOtherServices()
        {
            try
            {
                IProfile profile = Create("SupportRecreate", "sue");
                profile.Services.Add("CONTAB", "Outlook Address Book", false, 0);
                SupportForm.Recreate(new OXtenderProfile(ProfileHelper.GetProfile("SupportRecreate")));
                Services services = ProfManLoader.new_Profiles()["SupportRecreate"].Services;
                Assert.Equal(new[] { "CONTAB", "SYTENOR_SVC" }, Enumerable.Range(1, services.Count).Select(i => services[i].ServiceName).OrderBy(n => n));
                OXtenderProfile recreated = new OXtenderProfile(ProfileHelper.GetProfile("SupportRecreate"));
                Assert.Equal(new object[] { Url, "sue", "secret", true }, new object[] { recreated.ServerURL, recreated.Username, recreated.Password, recreated.ServerWins });
            }
            finally { ProfManLoader.new_Profiles().Delete("SupportRecreate"); }
        }

        [Fact]
        public void CacheFilesMatchByTheirOwnNameNotByTheirFolder()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OXSTORE2");
            string file = Path.Combine(folder, "@@srv@@bob.ost");
            Directory.CreateDirectory(folder);
            File.WriteAllText(file, "");
            try
            {
                Assert.Equal(new[] { file }, ProfileHelper.GetExistingCacheFiles("srv", "bob"));
                // The folder's own name is no user of the file.
                Assert.Empty(ProfileHelper.GetExistingCacheFiles("srv", "OXSTORE2"));
            }
            finally { File.Delete(file); }
        }
    }
}
