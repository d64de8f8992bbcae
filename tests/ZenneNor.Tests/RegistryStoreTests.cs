using Microsoft.Win32;
using Xunit;
using ZenneNor.Configuration;

namespace ZenneNor.Tests
{
    public class RegistryStoreTests
    {
        [Fact]
        public void ProfileValueComesBeforeUserValue()
        {
            // The same key the application loads from; the profile's values live in a subkey named
            // after the profile.
            string key = Config.GetDefaults().RegistryKey;
            using (RegistryKey user = Registry.CurrentUser.CreateSubKey(key))
            using (RegistryKey profile = user.CreateSubKey("StoreTest"))
            {
                user.SetValue("CommandBarRowIndex", 1);
                profile.SetValue("CommandBarRowIndex", 2);
                // Set only at user level, so the profile config must fall back to it.
                user.SetValue("LogAutoFlush", 0);
            }
            try
            {
                RegistryStore store = new RegistryStore();
                bool hasProfileSpecifics;
                Config config = store.Load("StoreTest", out hasProfileSpecifics);
                // True because the profile subkey holds at least one value.
                Assert.True(hasProfileSpecifics);
                Assert.Equal(2, config.CommandBarRowIndex);
                Assert.False(config.LogAutoFlush);
                // A profile without its own subkey gets the user-level value, 1.
                Assert.Equal(1, store.Load("OtherProfile").CommandBarRowIndex);
            }
            finally
            {
                // Removes everything written above so other tests and runs see the user key
                // unchanged.
                using (RegistryKey user = Registry.CurrentUser.OpenSubKey(key, true))
                {
                    user.DeleteSubKeyTree("StoreTest");
                    user.DeleteValue("CommandBarRowIndex");
                    user.DeleteValue("LogAutoFlush");
                }
            }
        }
    }
}
