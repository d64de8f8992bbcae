using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OfficeModel;
using OutlookHost;
using ProfMan;
using Xunit;
using ZenneNor.Forms;
using ZenneNor.Public;
using ZenneNor.Public.Ajax.MailFilter;
using ZenreNor;

namespace ZenneNor.Tests
{
    /// <summary>
    /// The mail filter, vacation notice and password dialogs, each filled and confirmed through its
    /// own controls, with the add-in started in the host stand-in and the stand-in server in-process.
    /// </summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class for every test, so each test starts its own
        /// add-in and Dispose shuts it down.
        /// </summary>
        private readonly OutlookWithAddIn outlook = new OutlookWithAddIn("Dialogs");
        private readonly Host host;
        private readonly List<string> messages = new List<string>();

        public DialogTests()
        {
            host = outlook.Host;
            Connect connect = outlook.Connect;
            // Waits up to 100 × 100 ms = 10 s for the password command to become enabled; the
            // dialogs below talk to the server, so they wait for that much of the start. On
            // timeout it moves on and the asserts fail later.
            for (int i = 0; i < 100 && !connect.GetEnabled(new MRibbonControl("PasswordChangeButton")); i++)
                Thread.Sleep(100);
        }

        public void Dispose()
        {
            outlook.Dispose();
        }

        /// <summary>Shows the dialog; each modal form that comes up is handed once to answer (message boxes are recorded and confirmed).</summary>
        private DialogResult Show(Form dialog, Action<Form> answer)
        {
            // Idle fires again and again while a dialog is open; seen makes each form get answered
            // only on the first pass.
            HashSet<Form> seen = new HashSet<Form>();
            EventHandler idle = (s, e) =>
            {
                // ToArray takes a snapshot, because answering a form can close it or open another
                // and so change OpenForms. seen.Add in the filter is false for a form already
                // handled.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToArray())
                {
                    // A form with a private msgbox_text field is taken as a message box: its text
                    // goes into messages and it is confirmed with OK. Every other modal form is
                    // passed to answer.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (null != text)
                    {
                        messages.Add((string)text.GetValue(form));
                        form.DialogResult = DialogResult.OK;
                    }
                    else
                        answer(form);
                }
            };
            Application.Idle += idle;
            // The handler is removed whether ShowDialog returns or throws, so it never acts on a
            // later dialog.
            try { return dialog.ShowDialog(); }
            finally { Application.Idle -= idle; }
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name gives a null FieldInfo and a
        /// NullReferenceException.
        /// </summary>
        private static T Get<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        private static void Click(object form, string name) => Get<Button>(form, name).PerformClick();

        private static TableLayoutPanel Table(Form form, string name) => Get<TableLayoutPanel>(form, name);

        [Fact]
        public void MailFilterAddsARuleWithACustomHeaderAndRefusesAnIncompleteOne()
        {
            Show(new MailFilterDialog(), form =>
            {
                // The handler is called for the filter dialog and for every dialog opened from it.
                // Type and the rule name already entered tell them apart.
                if (form is MailFilterDialog)
                {
                    // New opens an empty rule dialog (the last MailFilterRuleDialog branch); Edit
                    // opens the same rule again (the branch that checks its contents).
                    Click(form, "buttonNew");
                    // The new rule is selected; editing shows its condition and action again.
                    Click(form, "buttonEdit");
                    Click(form, "buttonOK");
                }
                else if (form is MailFilterRuleDialog && "Priority" == Get<TextBox>(form, "textBoxRuleName").Text)
                {
                    // Second showing of the rule: the comparison and the redirect address must
                    // have survived the first OK.
                    Assert.Equal("contains", Table(form, "tableLayoutPanelConditions").GetControlFromPosition(1, 0).Text);
                    Assert.Equal("boss@example.org", Table(form, "tableLayoutPanelActions").GetControlFromPosition(1, 0).Text);
                    Click(form, "buttonOK");
                }
                else if (form is MailFilterRuleDialog)
                {
                    Get<TextBox>(form, "textBoxRuleName").Text = "Priority";
                    TableLayoutPanel conditions = Table(form, "tableLayoutPanelConditions"), actions = Table(form, "tableLayoutPanelActions");
                    ((Button)conditions.GetControlFromPosition(0, 0)).PerformClick();
                    // Clicking the add button at (0,0) puts a combo box into that same cell, so
                    // the cell is read again.
                    ComboBox test = (ComboBox)conditions.GetControlFromPosition(0, 0);
                    // Choosing "Other header" opens MailFilterCustomHeaderDialog, which the last
                    // branch answers.
                    test.SelectedIndex = test.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "Other header");
                    ((Button)actions.GetControlFromPosition(0, 0)).PerformClick();
                    ComboBox action = (ComboBox)actions.GetControlFromPosition(0, 0);
                    action.SelectedItem = "Redirect to";
                    actions.GetControlFromPosition(1, 0).Text = "boss@example.org";
                    // No comparison chosen yet: refused, the dialog stays open.
                    Click(form, "buttonOK");
                    // The refusal shows a message box. It is recorded and later matched against
                    // the text the test expects.
                    Assert.False(form.DialogResult == DialogResult.OK);
                    ((ComboBox)conditions.GetControlFromPosition(1, 0)).SelectedItem = "contains";
                    // With a value in the third cell the condition is complete, so the second OK
                    // is accepted.
                    conditions.GetControlFromPosition(2, 0).Text = "1";
                    Click(form, "buttonOK");
                }
                else if (form is MailFilterCustomHeaderDialog)
                {
                    // Single throws unless the header dialog has exactly one text box.
                    form.Controls.OfType<TextBox>().Single().Text = "X-Priority";
                    ((MailFilterCustomHeaderDialog)form).button2.PerformClick();
                }
            });
            Assert.Equal(new[] { "Condition 1: Please choose a comparison." }, messages);
            // The newly added rule comes back last in the server's list.
            MailFilterRule rule = HttpAPI.GetMailFilterRules().Last();
            Assert.Equal("Priority", rule.RuleName);
            Assert.Equal(new[] { "X-Priority" }, rule.Test.Headers);
            Assert.Equal("contains", rule.Test.Comparison);
            Assert.Equal("boss@example.org", rule.ActionCmds[0].To);
            // The total includes the rules the server already had. The edit must update the rule
            // in place, not add another one.
            Assert.Equal(3, HttpAPI.GetMailFilterRules().Length);
        }

        [Fact]
        public void VacationNoticeIsSavedAndShownAgain()
        {
            Show(new VacationNoticeDialog(), form =>
            {
                Get<CheckBox>(form, "checkBoxActive").Checked = true;
                Get<TextBox>(form, "textBoxSubject").Text = "Away";
                Get<NumericUpDown>(form, "numericUpDownNumberOfDays").Value = 3;
                // Only item 2 is ticked here, yet two addresses are expected, so the dialog opens
                // with one address already checked.
                Get<CheckedListBox>(form, "checkedListBoxEMailAddresses").SetItemChecked(2, true);
                Click(form, "buttonOK");
            });
            MailFilterRule rule = HttpAPI.GetMailFilterRules("vacation").Single();
            Assert.True(rule.Active);
            Assert.Equal("Away", rule.ActionCmds[0].Subject);
            Assert.Equal(3, rule.ActionCmds[0].Days);
            Assert.Equal(2, rule.ActionCmds[0].Addresses.Length);
            // A fresh dialog loads the notice from the server again. Close without OK saves
            // nothing.
            Show(new VacationNoticeDialog(), form =>
            {
                Assert.Equal("Away", Get<TextBox>(form, "textBoxSubject").Text);
                Assert.Equal(2, Get<CheckedListBox>(form, "checkedListBoxEMailAddresses").CheckedItems.Count);
                form.Close();
            });
        }

        [Fact]
        public void PasswordChangeRefusesAWrongOldPasswordAndChangesIt()
        {
            Show(new PasswordChangeDialog(), form =>
            {
                Get<TextBox>(form, "tbOldPW").Text = "wrong";
                Get<TextBox>(form, "tbNewPW").Text = "N3w-Secret!9";
                Get<TextBox>(form, "tbConfirmPW").Text = "N3w-Secret!9";
                // The strength bar rates the new password as soon as it is typed.
                Assert.False(string.IsNullOrEmpty(Get<PasswordStrengthBar>(form, "pbPW").PasswordStrength));
                Click(form, "buttonOK");
                // A wrong old password leaves the dialog open, so the same form is filled again
                // with the right one.
                Assert.True(form.Visible);
                Get<TextBox>(form, "tbOldPW").Text = "secret";
                Click(form, "buttonOK");
            });
            Assert.Equal(new[] { "The current password is wrong." }, messages);
            Assert.Equal("N3w-Secret!9", Configuration.Settings.Password);
            // Both the add-in's settings and the provider must hold the new password.
            Assert.Equal("N3w-Secret!9", host.Provider.Password);
            // OXSafe closes its registry key in a finalizer; under Mono a late one closes the key the next OXSafe opens.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The profile's stored password is changed as well.
            Assert.Equal("N3w-Secret!9", new OXSafe("anna").Password);
            // The stored password is set back for the tests that follow.
            new OXSafe("anna").Password = "secret";
            // Without a session the next request logs in again; getting the rules shows that this
            // login works.
            ZenneNor.Public.Ajax.Settings.SessionId = null;
            Assert.NotEmpty(HttpAPI.GetMailFilterRules());
        }
    }
}
