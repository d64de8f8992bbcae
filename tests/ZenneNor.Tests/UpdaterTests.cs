using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using MeldaTo;
using Xunit;

namespace ZenneNor.Tests
{
    public class UpdaterTests
    {
        static string[] Args() => new[] { "UpdateSELRITIX.exe", "-username", "anna",
            "-password", OXCrypt.EncryptString("secret", "UPDATER_KEY_PLACEHOLDER"),
            "-downloadurl", "http://127.0.0.1:8008/ajax/updater/installer/AddInSetup.msi", "-availableaddinversion", "7.2.1",
            "-profilename", "Test", "-productname", "ZenneNor", "-md5", "021346e8d69b96acef621310b9291233" };

        [Fact]
        public void ProcessArgsDecryptsThePasswordTheAddInEncrypted()
        {
            Assert.True(MeldaToTools.ProcessArgs(Args(), out MeldaToInformation info));
            Assert.Equal("secret", info.Password);
            Assert.Equal("anna", info.Username);
            Assert.Equal("Test", info.ProfileName);
            Assert.Equal("021346e8d69b96acef621310b9291233", info.MD5);
        }

        [Fact]
        public void ProcessArgsRefusesAMissingOrEmptyArgument()
        {
            Assert.False(MeldaToTools.ProcessArgs(Args().Take(13).ToArray(), out _));
            // Update... without an offer: an empty download URL.
            Assert.False(MeldaToTools.ProcessArgs(Args().Select(a => a.StartsWith("http") ? "" : a).ToArray(), out _));
        }

        [Fact]
        public void Md5CheckRefusesAChangedFile()
        {
            MethodInfo matchesMD5 = typeof(UpdateSELRITIX.FormMain).GetMethod("MatchesMD5", BindingFlags.NonPublic | BindingFlags.Static);
            string file = Path.GetTempFileName(), md5;
            File.WriteAllText(file, "installer");
            using (MD5 hash = MD5.Create())
                md5 = BitConverter.ToString(hash.ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLowerInvariant();
            Assert.True((bool)matchesMD5.Invoke(null, new object[] { file, md5 }));
            File.AppendAllText(file, "changed");
            Assert.False((bool)matchesMD5.Invoke(null, new object[] { file, md5 }));
            File.Delete(file);
        }

        [Fact]
        public void AnInstallThatFailedOrWasAbortedIsNotReportedAsSuccessful()
        {
            using (var form = new UpdateSELRITIX.FormMain())
            {
                MethodInfo completed = typeof(UpdateSELRITIX.FormMain).GetMethod("bwInstallMSI_RunWorkerCompleted", BindingFlags.NonPublic | BindingFlags.Instance);
                var status = (System.Windows.Forms.Label)typeof(UpdateSELRITIX.FormMain).GetField("labelStatus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                completed.Invoke(form, new object[] { null, new RunWorkerCompletedEventArgs(0, null, false) });
                string success = status.Text;
                completed.Invoke(form, new object[] { null, new RunWorkerCompletedEventArgs(null, null, false) });
                Assert.NotEqual(success, status.Text);
                // msiexec could not be started.
                completed.Invoke(form, new object[] { null, new RunWorkerCompletedEventArgs(null, new Win32Exception(2), false) });
                Assert.Contains(MeldaTo.OX.OutlookTools.GetSystemMessage(2), status.Text);
            }
        }
    }
}
