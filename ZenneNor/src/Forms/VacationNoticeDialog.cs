/*
 * Loads the user's vacation auto-reply mail filter rule from the server, shows it for editing and
 * sends it back. On Load, LoadVacationNotice fetches the user's e-mail addresses and the first
 * rule returned for "vacation", or builds a default one. It also checks a cached server capability
 * to decide whether the first/last day pickers are shown. The rule lives in vacationNotice, and
 * isUpdate records whether it came from the server. When OK is clicked, SaveVacationNotice copies
 * the control values into that same object, rebuilds its test from the date pickers, and then
 * updates or creates the rule.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenneNor.Public;
using ZenneNor.Public.Ajax.MailFilter;

namespace ZenneNor.Forms
{
    public class VacationNoticeDialog : OXDialogBase
    {
        /// <summary>
        /// Cache shared by every dialog instance; null means the capability has not been determined
        /// yet.
        /// </summary>
        private static bool? _supportFromTill;
        /// <summary>
        /// True when the server returned an existing rule, so saving calls UpdateMailFilterRule
        /// instead of CreateMailFilterRule.
        /// </summary>
        private bool isUpdate;
        /// <summary>
        /// Set in LoadVacationNotice and modified in place by SaveVacationNotice before it is sent.
        /// </summary>
        private MailFilterRule vacationNotice;
        private IContainer components;
        private CheckBox checkBoxActive;
        private Label labelSubject;
        private TextBox textBoxSubject;
        private Label labelText;
        private TextBox textBoxText;
        private Label labelNumerOfDays;
        private NumericUpDown numericUpDownNumberOfDays;
        private Label labelEMailAddresses;
        private CheckedListBox checkedListBoxEMailAddresses;
        private Label labelFirstDay;
        private Label labelLastDay;
        private DateTimePicker dateTimePickerFirstDay;
        private DateTimePicker dateTimePickerLastDay;

        public VacationNoticeDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Whether the server offers the "currentdate" test needed for first/last day limits. A
        /// fetched config without that test is cached as false. A failed fetch or null Tests leaves
        /// the cache null, so the next access asks the server again.
        /// </summary>
        private static bool SupportsFromTill
        {
            get
            {
                if (!VacationNoticeDialog._supportFromTill.HasValue)
                {
                    MailFilterConfig mailFilterConfig = null;
                    try
                    {
                        mailFilterConfig = HttpAPI.GetMailFilterConfig();
                    }
                    catch (OXException ex)
                    {
                        Tools.LogException(ex, "Unable to retrieve mail filter config.");
                    }
                    if (mailFilterConfig != null && mailFilterConfig.Tests != null)
                    {
                        // Set false before scanning so that a config lacking the capability is
                        // cached rather than queried again.
                        VacationNoticeDialog._supportFromTill = new bool?(false);
                        foreach (MailFilterTestCapability test in mailFilterConfig.Tests)
                        {
                            if ("currentdate" == test.Test)
                            {
                                Logger.Verbose("Detected {0} capability, mail server supports from/till.", "currentdate");
                                VacationNoticeDialog._supportFromTill = new bool?(true);
                                break;
                            }
                        }
                    }
                    else
                        Logger.Error("Unable to detect from till for vacation notice");
                }
                // Yields false while the capability is still unknown.
                return VacationNoticeDialog._supportFromTill.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Builds an inactive rule that replies every 7 days from the given address. With date
        /// support its test is "allof" two "currentdate" tests: on or after today and on or before
        /// today plus 7 days, both as UTC dates. Without date support the test is "true", which
        /// carries no date limits.
        /// </summary>
        private static MailFilterRule GetDefaultVacationNotice(string defaultEMailAddress)
        {
            bool supportsFromTill = VacationNoticeDialog.SupportsFromTill;
            return new MailFilterRule()
            {
                Position = int.MinValue,
                Id = int.MinValue,
                Active = false,
                Flags = new string[1]{ "vacation" },
                RuleName = Properties.Resources.VacationNoticeRuleName,
                ActionCmds = new MailFilterActionCommand[1]{ new MailFilterActionCommand()
                {
                    Id = "vacation",
                    Addresses = new string[1]{ defaultEMailAddress },
                    Days = 7
                } },
                Test = new MailFilterTest()
                {
                    Id = supportsFromTill ? "allof" : "true",
                    Tests = supportsFromTill ? new MailFilterTest[2]{ new MailFilterTest()
       {
        Id = "currentdate",
        DatePart = "date",
        DateValue = new long[1]
        {
         (long) Tools.DateTimeToJsonDate(DateTime.Now.ToUniversalTime().Date)
        },
        Comparison = "ge"
       }, new MailFilterTest()
       {
        Id = "currentdate",
        DatePart = "date",
        DateValue = new long[1]
        {
         (long) Tools.DateTimeToJsonDate(DateTime.Now.AddDays(7.0).ToUniversalTime().Date)
        },
        Comparison = "le"
       } } : null
                }
            };
        }

        /// <summary>
        /// Enables every editing control only while Active is checked. LoadVacationNotice also
        /// calls it directly, because assigning Checked the value it already holds raises no event.
        /// </summary>
        private void OnCheckBoxActiveCheckedChanged(object sender, EventArgs e)
        {
            this.labelEMailAddresses.Enabled = this.labelSubject.Enabled = this.labelText.Enabled = this.checkedListBoxEMailAddresses.Enabled = this.numericUpDownNumberOfDays.Enabled = this.labelNumerOfDays.Enabled = this.textBoxSubject.Enabled = this.textBoxText.Enabled = this.labelLastDay.Enabled = this.labelFirstDay.Enabled = this.dateTimePickerLastDay.Enabled = this.dateTimePickerFirstDay.Enabled = this.checkBoxActive.Checked;
        }

        private void LoadVacationNotice()
        {
            string[] eMailAddresses = null;
            eMailAddresses = HttpAPI.GetEMailAddresses();
            // The exception reaches OnVacationNoticeDialogLoad, which shows an error and closes
            // the dialog.
            if (eMailAddresses == null || 1 > eMailAddresses.Length)
                throw new ApplicationException("No e-mail addresses received from server.");

            checkedListBoxEMailAddresses.Items.Clear();
            checkedListBoxEMailAddresses.Items.AddRange(eMailAddresses);

            // Cleared first so a rule from an earlier load is not reused when the server returns
            // none.
            vacationNotice = null;
            MailFilterRule[] mailFilterRules = HttpAPI.GetMailFilterRules("vacation");
            if (mailFilterRules != null && 0 < mailFilterRules.Length)
                vacationNotice = mailFilterRules[0];

            if (vacationNotice != null)
                isUpdate = true;
            else
            {
                // The default rule replies from the first address the server listed.
                vacationNotice = GetDefaultVacationNotice(eMailAddresses[0]);
                isUpdate = false;
            }

            if (SupportsFromTill)
                Logger.Info("Mail server supports from/till, enabling date controls");
            else
            {
                Logger.Info("Mail server doesn't support from/till, hiding date controls");
                labelFirstDay.Visible = false;
                labelLastDay.Visible = false;
                dateTimePickerLastDay.Visible = false;
                dateTimePickerFirstDay.Visible = false;
                // Moves the number-of-days and address controls by 66 pixels and grows the text
                // box by the same amount. Form height and minimum height shrink by 66.
                int num1 = 66;
                numericUpDownNumberOfDays.Location = new Point(numericUpDownNumberOfDays.Location.X, numericUpDownNumberOfDays.Location.Y + num1);
                labelNumerOfDays.Location = new Point(labelNumerOfDays.Location.X, labelNumerOfDays.Location.Y + num1);
                labelEMailAddresses.Location = new Point(labelEMailAddresses.Location.X, labelEMailAddresses.Location.Y + num1);
                checkedListBoxEMailAddresses.Location = new Point(checkedListBoxEMailAddresses.Location.X, checkedListBoxEMailAddresses.Location.Y + num1);
                textBoxText.Height += num1;
                this.Size = new Size(this.Size.Width, this.Size.Height - num1);
                this.MinimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height - num1);
            }

            checkBoxActive.Checked = vacationNotice.Active;
            // Only the first action command is read, and only the first is written back on save.
            if (vacationNotice.ActionCmds != null && 0 < vacationNotice.ActionCmds.Length)
            {
                textBoxSubject.Text = vacationNotice.ActionCmds[0].Subject;
                textBoxText.Text = vacationNotice.ActionCmds[0].Text;
                numericUpDownNumberOfDays.Value = vacationNotice.ActionCmds[0].Days;

                // An address is checked only if it exactly equals one stored in the rule. Stored
                // addresses missing from the server list are not shown and are dropped on save,
                // since only checked items are written.
                for (int index1 = 0; index1 < checkedListBoxEMailAddresses.Items.Count; ++index1)
                {
                    checkedListBoxEMailAddresses.SetItemChecked(index1, false);
                    if (vacationNotice.ActionCmds[0].Addresses != null && 0 < vacationNotice.ActionCmds[0].Addresses.Length)
                    {
                        for (int index2 = 0; index2 < vacationNotice.ActionCmds[0].Addresses.Length; ++index2)
                        {
                            if (vacationNotice.ActionCmds[0].Addresses[index2].Equals(checkedListBoxEMailAddresses.Items[index1]))
                            {
                                checkedListBoxEMailAddresses.SetItemChecked(index1, true);
                                break;
                            }
                        }
                    }
                }
            }

            // Each date is read in its own try block, so an error on the first day still lets the
            // last day load.
            DateTime? nullable;
            try
            {
                nullable = ExtractDate(vacationNotice.Test, "ge");
                if (nullable.HasValue && nullable.HasValue)
                {
                    dateTimePickerFirstDay.Value = nullable.Value;
                    dateTimePickerFirstDay.Checked = true;
                }
                else
                    dateTimePickerFirstDay.Checked = false;
            }
            catch (Exception ex1)
            {
                Utils.ShowException(ex1);
            }
            try
            {
                nullable = ExtractDate(vacationNotice.Test, "le");
                if (nullable.HasValue&&nullable.HasValue)
                {
                    dateTimePickerLastDay.Value = nullable.Value;
                    dateTimePickerLastDay.Checked = true;
                }
                else
                    dateTimePickerLastDay.Checked = false;
            }
            catch (Exception ex2)
            {
                Utils.ShowException(ex2);
            }

            // The rule can be saved only when at least one reply address is checked.
            buttonOK.Enabled = checkedListBoxEMailAddresses.CheckedItems.Count > 0;
            OnCheckBoxActiveCheckedChanged(checkBoxActive, null);
        }

        /// <summary>
        /// Finds the date of a "currentdate" test with the given comparison. It searches an "allof"
        /// test's subtests or else the test itself, and returns null when none matches. For
        /// example, the default rule with comparison "le" returns the second subtest's date, while
        /// a "true" test returns null.
        /// </summary>
        private static DateTime? ExtractDate(MailFilterTest test, string comparison)
        {
            if (test != null)
            {
                if ("allof" == test.Id && test.Tests != null && 0 < test.Tests.Length)
                {
                    foreach (MailFilterTest test1 in test.Tests)
                    {
                        if ("currentdate" == test1.Id && comparison == test1.Comparison && (test1.DateValue != null && 0 < test1.DateValue.Length))
                            return new DateTime?(Tools.JsonDateToDateTime(test1.DateValue[0]));
                    }
                }
                else
                {
                    if ("currentdate" == test.Id && comparison == test.Comparison && (test.DateValue != null && 0 < test.DateValue.Length))
                        return new DateTime?(Tools.JsonDateToDateTime(test.DateValue[0]));
                }
            }
            return new DateTime?();
        }

        private void OnVacationNoticeDialogLoad(object sender, EventArgs e)
        {
            // The cursor is restored and layout resumed in finally even when loading fails.
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            this.SuspendLayout();
            try
            {
                // No addresses are loaded yet at this point, so OK starts disabled until
                // LoadVacationNotice sets it.
                this.buttonOK.Enabled = this.checkedListBoxEMailAddresses.CheckedItems.Count > 0;
                Image image = Utils.GetImage("vacationnotice16.png");
                if (image != null)
                {
                    // The icon is taken from the bitmap's icon handle; the bitmap itself is
                    // disposed right after.
                    using (Bitmap bitmap = new Bitmap(image))
                        this.Icon = Icon.FromHandle(bitmap.GetHicon());
                }
                // Any exception here, including the missing-address one, shows the generic error
                // and closes the dialog.
                this.LoadVacationNotice();
            }
            catch (Exception ex)
            {
                Utils.ShowException(ex, Properties.Resources.GenericErrorMessage);
                this.Close();
            }
            finally
            {
                this.ResumeLayout();
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Returns false, keeping the dialog open, if the user declines the date warning or the
        /// server call throws; returns true after a successful save.
        /// </summary>
        private bool SaveVacationNotice()
        {
            this.vacationNotice.Active = this.checkBoxActive.Checked;
            // Creates the first action command if the rule has none, so the writes below have a
            // target.
            if (this.vacationNotice.ActionCmds == null)
                this.vacationNotice.ActionCmds = new MailFilterActionCommand[1];
            if (this.vacationNotice.ActionCmds[0] == null)
                this.vacationNotice.ActionCmds[0] = new MailFilterActionCommand();

            // Replaces the rule's addresses with the checked items, in list order.
            this.vacationNotice.ActionCmds[0].Addresses = new string[this.checkedListBoxEMailAddresses.CheckedItems.Count];
            for (int index = 0; index < this.checkedListBoxEMailAddresses.CheckedItems.Count; ++index)
                this.vacationNotice.ActionCmds[0].Addresses[index] = (string)this.checkedListBoxEMailAddresses.CheckedItems[index];
            vacationNotice.ActionCmds[0].Days = (int)numericUpDownNumberOfDays.Value;
            vacationNotice.ActionCmds[0].Id = "vacation";
            vacationNotice.ActionCmds[0].Subject = textBoxSubject.Text;
            vacationNotice.ActionCmds[0].Text = textBoxText.Text;

            // Both dates checked gives an "allof" of a ge and an le test. One date gives a single
            // test. No dates, or no server support, gives a "true" test.
            if (SupportsFromTill && (dateTimePickerFirstDay.Checked || dateTimePickerLastDay.Checked))
            {
                if (dateTimePickerFirstDay.Checked && dateTimePickerLastDay.Checked)
                {
                    // When the first day is after the last day, the user is asked whether to
                    // continue. "No" is the default button, and answering it aborts the save.
                    if (dateTimePickerFirstDay.Value > dateTimePickerLastDay.Value && DialogResult.No == MessageBox.Show(this, string.Format("{0}{1}{1}{2}", Properties.Resources.VacationNoticeDatesNoEffect, Environment.NewLine, Properties.Resources.QuestionContinue), Configuration.Settings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                        return false;
                    vacationNotice.Test = new MailFilterTest();
                    vacationNotice.Test.Id = "allof";
                    vacationNotice.Test.Tests = new MailFilterTest[2];
                    vacationNotice.Test.Tests[0] = ExtractTest(dateTimePickerFirstDay, "ge");
                    vacationNotice.Test.Tests[1] = ExtractTest(dateTimePickerLastDay, "le");
                }
                else if (dateTimePickerFirstDay.Checked)
                    vacationNotice.Test = ExtractTest(dateTimePickerFirstDay, "ge");
                else if (dateTimePickerLastDay.Checked)
                    vacationNotice.Test = ExtractTest(dateTimePickerLastDay, "le");
                else
                    throw new ApplicationException("should never get here");
            }
            else
            {
                vacationNotice.Test = new MailFilterTest();
                vacationNotice.Test.Id = "true";
            }

            try
            {
                // isUpdate, set during loading, chooses between changing the existing rule and
                // creating a new one.
                if (isUpdate)
                    HttpAPI.UpdateMailFilterRule(vacationNotice);
                else
                    HttpAPI.CreateMailFilterRule(vacationNotice);
            }
            catch (Exception ex)
            {
                Utils.ShowException(ex, "Error saving vacation notice");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a "currentdate" test from the picker's local calendar date and the given
        /// comparison. It returns null for a null or unchecked picker, but SaveVacationNotice calls
        /// it only with checked pickers.
        /// </summary>
        private static MailFilterTest ExtractTest(DateTimePicker picker, string comparison)
        {
            if (picker != null&&picker.Checked)
            {
                return new MailFilterTest()
                {
                    Id = "currentdate",
                    DatePart = "date",
                    DateValue = new long[]
                {
                    (long) Tools.DateTimeToJsonDate(picker.Value.Date)
                },
                    Comparison = comparison
                };
            }
            return null;
        }

        /// <summary>
        /// Closes with OK only after a successful save; on failure the dialog stays open so the
        /// user can correct the input.
        /// </summary>
        private void OnButtonOKClick(object sender, EventArgs e)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (this.SaveVacationNotice())
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Rechecks the OK state after each mouse release over the address list.
        /// </summary>
        private void checkedListBoxEMailAddresses_MouseUp(object sender, MouseEventArgs e)
        {
            this.buttonOK.Enabled = this.checkedListBoxEMailAddresses.CheckedItems.Count > 0;
        }

        /// <summary>
        /// Disposes designer components before the base dialog cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The day count is limited to 1 through 31 with a default of 7. Both date
        /// pickers show a check box and start unchecked, and that checked state is what Load and
        /// Save read as "date set".
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VacationNoticeDialog));
            this.checkBoxActive = new CheckBox();
            this.labelSubject = new Label();
            this.textBoxSubject = new TextBox();
            this.labelText = new Label();
            this.textBoxText = new TextBox();
            this.labelNumerOfDays = new Label();
            this.numericUpDownNumberOfDays = new NumericUpDown();
            this.labelEMailAddresses = new Label();
            this.checkedListBoxEMailAddresses = new CheckedListBox();
            this.labelFirstDay = new Label();
            this.labelLastDay = new Label();
            this.dateTimePickerFirstDay = new DateTimePicker();
            this.dateTimePickerLastDay = new DateTimePicker();
            this.panelTop.SuspendLayout();
            ((ISupportInitialize)this.numericUpDownNumberOfDays).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            // 
            // labelHorizLine
            // 
            resources.ApplyResources(this.labelHorizLine, "labelHorizLine");
            // 
            // labelHorizLine2
            // 
            resources.ApplyResources(this.labelHorizLine2, "labelHorizLine2");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Click += new EventHandler(this.OnButtonOKClick);
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            // 
            // labelSubHeader
            // 
            resources.ApplyResources(this.labelSubHeader, "labelSubHeader");
            // 
            // checkBoxActive
            // 
            resources.ApplyResources(this.checkBoxActive, "checkBoxActive");
            this.checkBoxActive.Name = "checkBoxActive";
            this.checkBoxActive.UseVisualStyleBackColor = true;
            this.checkBoxActive.CheckedChanged += new EventHandler(this.OnCheckBoxActiveCheckedChanged);
            // 
            // labelSubject
            // 
            resources.ApplyResources(this.labelSubject, "labelSubject");
            this.labelSubject.Name = "labelSubject";
            // 
            // textBoxSubject
            // 
            resources.ApplyResources(this.textBoxSubject, "textBoxSubject");
            this.textBoxSubject.Name = "textBoxSubject";
            // 
            // labelText
            // 
            resources.ApplyResources(this.labelText, "labelText");
            this.labelText.Name = "labelText";
            // 
            // textBoxText
            // 
            this.textBoxText.AcceptsReturn = true;
            this.textBoxText.AcceptsTab = true;
            resources.ApplyResources(this.textBoxText, "textBoxText");
            this.textBoxText.Name = "textBoxText";
            // 
            // labelNumerOfDays
            // 
            resources.ApplyResources(this.labelNumerOfDays, "labelNumerOfDays");
            this.labelNumerOfDays.Name = "labelNumerOfDays";
            // 
            // numericUpDownNumberOfDays
            // 
            resources.ApplyResources(this.numericUpDownNumberOfDays, "numericUpDownNumberOfDays");
            this.numericUpDownNumberOfDays.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numericUpDownNumberOfDays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownNumberOfDays.Name = "numericUpDownNumberOfDays";
            this.numericUpDownNumberOfDays.Value = new decimal(new int[] { 7, 0, 0, 0 });
            // 
            // labelEMailAddresses
            // 
            resources.ApplyResources(this.labelEMailAddresses, "labelEMailAddresses");
            this.labelEMailAddresses.Name = "labelEMailAddresses";
            // 
            // checkedListBoxEMailAddresses
            // 
            resources.ApplyResources(this.checkedListBoxEMailAddresses, "checkedListBoxEMailAddresses");
            this.checkedListBoxEMailAddresses.FormattingEnabled = true;
            this.checkedListBoxEMailAddresses.Name = "checkedListBoxEMailAddresses";
            this.checkedListBoxEMailAddresses.MouseUp += new MouseEventHandler(this.checkedListBoxEMailAddresses_MouseUp);
            // 
            // labelFirstDay
            // 
            resources.ApplyResources(this.labelFirstDay, "labelFirstDay");
            this.labelFirstDay.Name = "labelFirstDay";
            // 
            // labelLastDay
            // 
            resources.ApplyResources(this.labelLastDay, "labelLastDay");
            this.labelLastDay.Name = "labelLastDay";
            // 
            // dateTimePickerFirstDay
            // 
            resources.ApplyResources(this.dateTimePickerFirstDay, "dateTimePickerFirstDay");
            this.dateTimePickerFirstDay.Checked = false;
            this.dateTimePickerFirstDay.Name = "dateTimePickerFirstDay";
            this.dateTimePickerFirstDay.ShowCheckBox = true;
            // 
            // dateTimePickerLastDay
            // 
            resources.ApplyResources(this.dateTimePickerLastDay, "dateTimePickerLastDay");
            this.dateTimePickerLastDay.Checked = false;
            this.dateTimePickerLastDay.Name = "dateTimePickerLastDay";
            this.dateTimePickerLastDay.ShowCheckBox = true;
            // 
            // VacationNoticeDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.checkBoxActive);
            this.Controls.Add(this.textBoxSubject);
            this.Controls.Add(this.dateTimePickerLastDay);
            this.Controls.Add(this.labelSubject);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.dateTimePickerFirstDay);
            this.Controls.Add(this.checkedListBoxEMailAddresses);
            this.Controls.Add(this.labelEMailAddresses);
            this.Controls.Add(this.labelNumerOfDays);
            this.Controls.Add(this.labelFirstDay);
            this.Controls.Add(this.numericUpDownNumberOfDays);
            this.Controls.Add(this.labelLastDay);
            this.Name = "VacationNoticeDialog";
            this.Load += new EventHandler(this.OnVacationNoticeDialogLoad);
            this.Controls.SetChildIndex(this.labelLastDay, 0);
            this.Controls.SetChildIndex(this.numericUpDownNumberOfDays, 0);
            this.Controls.SetChildIndex(this.labelFirstDay, 0);
            this.Controls.SetChildIndex(this.labelNumerOfDays, 0);
            this.Controls.SetChildIndex(this.labelEMailAddresses, 0);
            this.Controls.SetChildIndex(this.checkedListBoxEMailAddresses, 0);
            this.Controls.SetChildIndex(this.dateTimePickerFirstDay, 0);
            this.Controls.SetChildIndex(this.textBoxText, 0);
            this.Controls.SetChildIndex(this.labelText, 0);
            this.Controls.SetChildIndex(this.labelSubject, 0);
            this.Controls.SetChildIndex(this.dateTimePickerLastDay, 0);
            this.Controls.SetChildIndex(this.textBoxSubject, 0);
            this.Controls.SetChildIndex(this.checkBoxActive, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.labelHorizLine, 0);
            this.Controls.SetChildIndex(this.labelHorizLine2, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.panelTop.ResumeLayout(false);
            ((ISupportInitialize)this.numericUpDownNumberOfDays).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
