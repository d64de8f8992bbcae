using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Interop.Outlook;
using OfficeModel;
using Xunit;
using ZenneNor.AddInCall;
using ZenneNor.Interop.Extensibility;
using ZenneNor.Public;
using ZenreNor;

namespace ZenneNor.Tests
{
    /// <summary>
    /// The add-in as Outlook loads it: Connect on an in-memory Outlook without the sync provider,
    /// so it starts in disabled mode. Its state is process-wide, so these tests share one class.
    /// </summary>
    public class AddInTests
    {
        private static readonly MApplication outlook = new MApplication("16.0.0.0");
        /// <summary>
        /// Connect keeps process-wide state, so it is started once here and every test shares this
        /// instance.
        /// </summary>
        private static readonly Connect connect = Start();

        private static Connect Start()
        {
            Connect addIn = new Connect();
            Array custom = new object[0];
            // No host registers the add-in, so it gets null for its COMAddIn object. It then
            // starts in disabled mode because the session has no sync provider.
            addIn.OnConnection(outlook, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            return addIn;
        }

        private static string Call(string function, string json, int expected = 0)
        {
            string result;
            Assert.Equal(expected, connect.AddinCall(function, json, out result));
            return result;
        }

        private static object Data(string json)
        {
            return ((Dictionary<string, object>)JsonFx.Json.JsonReader.Deserialize(json))["data"];
        }

        [Fact]
        public void GetVersionAnswersTheVersion()
        {
            Assert.Equal(AssemblyInfo.AssemblyVersion, Data(Call("GetVersion", "{}")));
            // An unknown function name fails with E_FAIL and gives an empty string, never null.
            Assert.Equal(string.Empty, Call("NoSuchFunction", "{}", unchecked((int)0x80004005)));
        }

        [Fact]
        public void GetI18NStringsAnswersTextForTheLabels()
        {
            var data = (Dictionary<string, object>)Data(Call("GetI18NStrings", "{\"labels\":[\"IDOK\",\"CROSSCHECK_WARNING\",\"NO_SUCH_LABEL\"]}"));
            Assert.NotEqual("IDOK", data["IDOK"]);
            Assert.Contains("\r\n", (string)data["CROSSCHECK_WARNING"]);
            // A label with no translation comes back as the label itself.
            Assert.Equal("NO_SUCH_LABEL", data["NO_SUCH_LABEL"]);
        }

        [Fact]
        public void RibbonNamesTheCommands()
        {
            Func<string, string[]> ids = xml => XDocument.Parse(xml).Descendants().Select(e => (string)e.Attribute("id")).ToArray();
            // IsSYTEVAN2Disabled is global. The finally block puts back the disabled state the
            // other tests expect.
            Globals.IsSYTEVAN2Disabled = true;
            string[] offline = ids(connect.GetCustomUI("Microsoft.Outlook.Explorer"));
            Assert.Contains("OptionsButton", offline);
            Assert.DoesNotContain("MailfilterButton", offline);
            Globals.IsSYTEVAN2Disabled = false;
            try
            {
                string[] online = ids(connect.GetCustomUI("Microsoft.Outlook.Explorer"));
                Assert.Contains("MailfilterButton", online);
                Assert.Contains("VacationNoticeButton", online);
                Assert.Contains("PersonalDataButton", online);
                Assert.Contains("PasswordChangeButton", online);
            }
            finally { Globals.IsSYTEVAN2Disabled = true; }
        }

        [Fact]
        public void ErrorWrapperBuildsLocationAndMessage()
        {
            MAPIFolder inbox = outlook.Session.Folders.Add("Personal Folders").Folders.Add("Inbox", OlDefaultFolders.olFolderInbox);
            MMailItem mail = (MMailItem)inbox.Items.Add(OlItemType.olMailItem);
            mail.Save();
            ErrorDialogCall call = ErrorDialogCall.FromJSON(string.Format(
                "{{\"actions\":3,\"error\":{{\"code\":{0},\"folder\":{{\"path\":\"/Inbox\"}},\"message\":{{\"path\":\"/Inbox/Hello\",\"entryid\":\"{1}\"}}}}}}",
                (uint)Interop.MAPI.CVT_E_NO_WEEKDAYS, mail.EntryID));
            ErrorWrapper error = new ErrorWrapper(call.Error);
            Assert.Contains(Properties.Resources.Error_CVT_E_NO_WEEKDAYS, error.ErrorMessage);
            Assert.Contains(Properties.Resources.ErrorLocationFolder + " /Inbox", error.ErrorLocation);
            Assert.Contains(Properties.Resources.ErrorLocationMail + " /Inbox/Hello", error.ErrorLocation);
            // actions 3 carries exactly these two flags.
            Assert.Equal(SYTENOR.ERRORACTION.EA_STOP | SYTENOR.ERRORACTION.EA_RESTORE, call.Actions);
        }

        [Fact]
        public void OXCryptRoundTrip()
        {
            string secret = OXCrypt.EncryptString("pässword", "key");
            Assert.NotEqual("pässword", secret);
            Assert.Equal("pässword", OXCrypt.DecryptString(secret, "key"));
        }

        [Fact]
        public void SyncIssuesAreDelayedByTheShippedRulesUntilTheRetriesRunOut()
        {
            AddInUI.SyncIssueHandler handler = AddInUI.SyncIssueHandler.Load();
            // Each call of the provider arrives as a new object.
            Func<ErrorDialogCall> serverError = () => ErrorDialogCall.FromJSON("{\"actions\":15,\"error\":{\"code\":1,\"errors\":{\"a\":{\"errorStatus\":6}}}}");
            Assert.Equal(new long[] { 10000, 20000, 40000 }, Enumerable.Range(0, 3).Select(i => handler.Handle(serverError(), null).Delay));
            Assert.Null(handler.Handle(serverError(), null));
            // This code gets a fixed 60000. With actions 1 the same code gets no delay at all, so
            // the result depends on the actions offered as well as the code.
            Assert.Equal(60000, handler.Handle(ErrorDialogCall.FromJSON("{\"actions\":15,\"error\":{\"code\":2147746069}}"), null).Delay);
            Assert.Null(handler.Handle(ErrorDialogCall.FromJSON("{\"actions\":1,\"error\":{\"code\":2147746069}}"), null));
        }
    }
}
