/*
 * Edits one server-side mail filter rule in a dialog built from two grids: condition rows (test,
 * comparison, value, add and remove buttons) and action rows (action, value, add and remove
 * buttons). A static constructor asks the server which tests, comparisons and actions it supports
 * and turns them into localized combo entries, which then stay fixed for the process. Setting Rule
 * clears both grids and rebuilds rows from the rule's test tree and action commands. OK validates
 * every row and writes the name, a test tree and an action list back into that same rule object.
 * Rows are inserted and removed by shifting controls between grid rows, and an emptied grid falls
 * back to a lone "+" row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenneNor.Public;
using ZenneNor.Public.Ajax.MailFilter;
using ZenneNor.Properties;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ZenneNor.Forms
{
    public partial class MailFilterRuleDialog : OXDialogBase
    {
        /// <summary>
        /// Pixel height used for every row style that AddRow inserts and for the combo boxes placed
        /// in those rows.
        /// </summary>
        private const int ROWHEIGHT = 26;

        /// <summary>
        /// Test choices built once by the static constructor from the server's capabilities, in the
        /// order the server lists the tests. Every new condition row copies these same item objects
        /// into its own test combo.
        /// </summary>
        private static readonly TestComboItem[] testComboItems;
        /// <summary>
        /// Pairs a localized test title with the localized comparison texts allowed for it.
        /// ToString returns the title, which is what the combo shows and what the rest of the
        /// dialog compares against resource strings.
        /// </summary>
        private class TestComboItem
        {
            public TestComboItem(string title, string[] comparisons)
            {
                Title = title;
                Comparisons = comparisons;
            }
            public string Title { get; set; }
            /// <summary>
            /// Holds display texts, not server keywords; GetComparison maps them back when the rule
            /// is collected.
            /// </summary>
            public string[] Comparisons { get; set; }
            public override string ToString()
            {
                return Title;
            }
        }

        private static ImageList _imageListFlags = null;
        /// <summary>
        /// Lazily builds one image list shared by all dialogs, holding tag_1.png to tag_10.png at
        /// indexes 0 to 9, so image index n-1 shows flag n.
        /// </summary>
        private static ImageList imageListFlags
        {
            get
            {
                if (_imageListFlags == null)
                {
                    _imageListFlags = new ImageList();
                    for (int i = 1; i <= 10; i++)
                        _imageListFlags.Images.Add(Utils.GetImage(string.Format("tag_{0}.png", i)));
                }
                return _imageListFlags;
            }
        }
        private ImageComboBox.ImageComboBoxItem[] _flagImageComboBoxItems = null;
        /// <summary>
        /// Builds the ten flag entries once per dialog. Entry i, from 1 to 10, uses image index i-1
        /// and the MailFilterFlagN text formatted with i, so selected index k stands for flag k+1,
        /// which CollectActionCommand writes as $cl_(k+1) and InsertAction reads back.
        /// </summary>
        private ImageComboBox.ImageComboBoxItem[] flagImageComboBoxItems
        {
            get
            {
                if (_flagImageComboBoxItems == null)
                {
                    List<ImageComboBox.ImageComboBoxItem> items = new List<ImageComboBox.ImageComboBoxItem>();
                    for (int i = 1; i <= 10; i++)
                        items.Add(new ImageComboBox.ImageComboBoxItem(i - 1, string.Format(Resources.MailFilterFlagN, i), 0));
                    _flagImageComboBoxItems = items.ToArray();
                }
                return _flagImageComboBoxItems;
            }
        }

        private static ImageList _imageListFolders = null;
        /// <summary>
        /// Shared folder icons. InsertMailFolderItems depends on this order: 0 closed, 1 closed
        /// disabled, 2 opened, 3 opened disabled.
        /// </summary>
        private static ImageList imageListFolders
        {
            get
            {
                if (_imageListFolders == null)
                {
                    _imageListFolders = new ImageList();
                    _imageListFolders.Images.Add(Utils.GetImage("folder_closed.png"));
                    _imageListFolders.Images.Add(Utils.GetImage("folder_closed_dis.png"));
                    _imageListFolders.Images.Add(Utils.GetImage("folder_opened.png"));
                    _imageListFolders.Images.Add(Utils.GetImage("folder_opened_dis.png"));
                }
                return _imageListFolders;
            }
        }
        /// <summary>
        /// Folder entries cached across dialogs. AdjustAction fills it on the first Move selection
        /// and FormClosed sets it back to null, so each dialog session asks the server for folders
        /// at most once, even when that request failed and left an empty array.
        /// </summary>
        private static ImageComboBox.ImageComboBoxItem[] _folderImageComboBoxItems = null;

        /// <summary>
        /// Entries for the match-mode combo, added in the order the server lists allof, anyof and
        /// true among its tests; Reset picks the default from these.
        /// </summary>
        private static readonly string[] allAnyComboItems;
        /// <summary>
        /// Localized action names in server order. One server command can add several entries, as
        /// addflags adds mark as, tag and flag.
        /// </summary>
        private static readonly string[] actionComboStrings;
        /// <summary>
        /// Assigned only while the static constructor handles an addflags capability; otherwise it
        /// stays null.
        /// </summary>
        private static readonly string[] systemFlagsComboStrings;

        /// <summary>
        /// Server capabilities, read once when the class is first used.
        /// </summary>
        private static readonly MailFilterConfig mailFilterConfig;

        private MailFilterRule rule;
        /// <summary>
        /// Assigning a different rule object resets the dialog and loads that rule into the rows;
        /// assigning the same reference does nothing. OK writes back into this object, so it has to
        /// be set before OK is pressed.
        /// </summary>
        public MailFilterRule Rule
        {
            get { return rule; }
            set
            {
                if (rule != value)
                {
                    rule = value;
                    InsertRule(rule);
                }
            }
        }

        /// <summary>
        /// Runs once per process on first use of the class and makes a blocking server call. If the
        /// configuration cannot be read, the exception escapes the type initializer, so every later
        /// use of the class in the process fails with a TypeInitializationException instead of
        /// retrying.
        /// </summary>
        static MailFilterRuleDialog()
        {
            mailFilterConfig = HttpAPI.GetMailFilterConfig();
            if (mailFilterConfig == null)
                throw new Exception("Unable to get mail filter configuration from server");

            List<TestComboItem> testComboItemsList = new List<TestComboItem>();
            List<string> allAnyComboItemsList = new List<string>();
            if (mailFilterConfig.Tests != null)
            {
                foreach (MailFilterTestCapability cap in mailFilterConfig.Tests)
                {
                    // Comparisons are translated to localized texts first, so the current-date
                    // filter below works on those texts.
                    string[] comps = ConstructComparisons(cap);
                    if ("currentdate" == cap.Test) // currentDate
                    {
                        // remove the "matches" and "contains" comparisons for current date tests
                        comps = RemoveMatchesAndContains(comps);
                    }
                    // Maps each server test to combo entries. A single header capability expands
                    // into seven header-based choices that share one comparison array, while
                    // allof, anyof and true feed the match-mode combo instead of the test list.
                    // Unknown tests are only logged, so they never appear in the dialog.
                    switch (cap.Test)
                    {
                        case "envelope": // to
                            testComboItemsList.Add(new TestComboItem(Resources.MailFilterTestEnvelopeTo, comps));
                            break;
                        case "size":
                            testComboItemsList.Add(new TestComboItem(Resources.MailFilterTestSize, comps));
                            break;
                        case "currentdate":
                            testComboItemsList.Add(new TestComboItem(Resources.MailFilterTestCurrentDate, comps));
                            break;
                        case "body":
                            testComboItemsList.Add(new TestComboItem(Resources.MailFilterTestContent, comps));
                            break;
                        case "header":
                            testComboItemsList.Add(new TestComboItem(Resources.MailFilterTestSenderFrom, comps));
                            testComboItemsList.Add(new TestComboItem(Resources.MailFilterTestAnyRecipient, comps));
                            testComboItemsList.Add(new TestComboItem(Resources.MailFilterTestSubject, comps));
                            testComboItemsList.Add(new TestComboItem(Resources.MailFilterTestMailingList, comps));
                            testComboItemsList.Add(new TestComboItem(Resources.MailFilterTestTo, comps));
                            testComboItemsList.Add(new TestComboItem(Resources.MailFilterTestCC, comps));
                            testComboItemsList.Add(new TestComboItem(Resources.MailFilterTestCustomHeader, comps));
                            break;
                        case "allof":
                            allAnyComboItemsList.Add(Resources.MailFilterIncomingMatchesAll);
                            break;
                        case "anyof":
                            allAnyComboItemsList.Add(Resources.MailFilterIncomingMatchesAny);
                            break;
                        case "true":
                            allAnyComboItemsList.Add(Resources.MailFilterIncomingForAll);
                            break;
                        default:
                            Logger.Warning("Server supports {0}, but client doesn't know how to handle it.", cap.Test);
                            break;
                    }
                }
            }
            // Both arrays are fixed here and never rebuilt, so a later change of server
            // capabilities is not seen until the process restarts.
            testComboItems = testComboItemsList.ToArray();
            allAnyComboItems = allAnyComboItemsList.ToArray();

            {
                List<string> actionComboStringsList = new List<string>();
                if (mailFilterConfig.ActionCommands != null)
                {
                    // Unknown commands are logged and skipped, so the action combo only offers
                    // what both sides understand.
                    foreach (string cap in mailFilterConfig.ActionCommands)
                    {
                        switch (cap)
                        {
                            case "keep":
                                actionComboStringsList.Add(Resources.MailFilterActionKeep);
                                break;
                            case "addflags":
                                actionComboStringsList.Add(Resources.MailFilterActionMarkAs);
                                actionComboStringsList.Add(Resources.MailFilterActionTagMailWith);
                                actionComboStringsList.Add(Resources.MailFilterActionFlagMailWith);
                                // The two system flags offered by Mark as; CollectActionCommand
                                // turns them into \\seen and \\deleted.
                                systemFlagsComboStrings = new string[]
                                    {
                                        Resources.MailFilterSystemFlagRead, Resources.MailFilterSystemFlagDeleted,
                                    };
                                break;
                            case "discard":
                                actionComboStringsList.Add(Resources.MailFilterActionDiscard);
                                break;
                            case "move":
                                actionComboStringsList.Add(Resources.MailFilterActionMove);
                                break;
                            case "redirect":
                                actionComboStringsList.Add(Resources.MailFilterActionRedirect);
                                break;
                            case "reject":
                                actionComboStringsList.Add(Resources.MailFilterActionReject);
                                break;
                            default:
                                Logger.Warning("Server supports {0}, but client doesn't know how to handle it.", cap);
                                break;
                        }
                    }
                }
                actionComboStrings = actionComboStringsList.ToArray();
            }
        }

        /// <summary>
        /// Translates server comparison keywords into localized display texts, keeping server order
        /// and dropping unknown keywords with a warning. A null capability or a missing or empty
        /// comparison list gives an empty array, which leaves the row's comparison combo empty.
        /// Example: is, over and an unknown keyword give the Is exactly and Is bigger than texts.
        /// </summary>
        private static string[] ConstructComparisons(MailFilterTestCapability capability)
        {
            if (capability == null || capability.Comparison == null || capability.Comparison.Length == 0)
                return new string[] { };
            List<string> comparisons = new List<string>(capability.Comparison.Length);
            foreach (string comp in capability.Comparison)
            {
                switch (comp)
                {
                    case "contains":
                        comparisons.Add(Resources.MailFilterComparisonContains);
                        break;
                    case "is":
                        comparisons.Add(Resources.MailFilterComparisonIsExactly);
                        break;
                    case "matches":
                        comparisons.Add(Resources.MailFilterComparisonMatches);
                        break;
                    case "regex":
                        comparisons.Add(Resources.MailFilterComparisonMatchesRegex);
                        break;
                    case "over":
                        comparisons.Add(Resources.MailFilterComparisonIsBiggerThan);
                        break;
                    case "under":
                        comparisons.Add(Resources.MailFilterComparisonIsSmallerThan);
                        break;
                    case "le":
                        comparisons.Add(Resources.MailFilterComparisonIsAtMost);
                        break;
                    case "ge":
                        comparisons.Add(Resources.MailFilterComparisonIsAtLeast);
                        break;
                    default:
                        Logger.Warning("Server supports {0}, but client doesn't know how to handle it.", comp);
                        break;
                }
            }
            return comparisons.ToArray();
        }

        /// <summary>
        /// Filters by localized text, so it has to run on the output of ConstructComparisons. A
        /// null input returns null rather than an empty array.
        /// </summary>
        private static string[] RemoveMatchesAndContains(string[] comparisons)
        {
            if (comparisons != null)
            {
                List<string> comps = new List<string>();
                foreach (string comparison in comparisons)
                {
                    if (Resources.MailFilterComparisonMatches == comparison || Resources.MailFilterComparisonContains == comparison)
                        Logger.Warning("Skipping comparison '{0}'.", comparison);
                    else
                        comps.Add(comparison);
                }
                return comps.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Flattens the folder tree depth first into items, each folder directly followed by its
        /// descendants. The image index picks the opened icon for folders with subfolders and the
        /// disabled icon for read-only folders, so a read-only folder with subfolders gets 3.
        /// Indentation grows one level per depth but stops at 10.
        /// </summary>
        private static void InsertMailFolderItems(ZenneNor.Public.Ajax.Folders.Folder[] folders, ref List<ImageComboBox.ImageComboBoxItem> items, int level)
        {
            if (folders != null && 0 < folders.Length)
            {
                foreach (ZenneNor.Public.Ajax.Folders.Folder folder in folders)
                {
                    ImageComboBox.ImageComboBoxItem item = new ImageComboBox.ImageComboBoxItem(folder);
                    item.Text = folder.Title;
                    item.IndentLevel = level;
                    if (folder.ReadOnly)
                        item.ImageIndex = folder.HasSubfolders ? 3 : 1;
                    else
                        item.ImageIndex = folder.HasSubfolders ? 2 : 0;
                    items.Add(item);
                    if (folder.HasSubfolders && folder.Subfolders != null && 0 < folder.Subfolders.Length)
                        InsertMailFolderItems(folder.Subfolders, ref items, Math.Min(10, level + 1));
                }
            }
        }

        /// <summary>
        /// Loads the mail folders from the server under a wait cursor. Any exception is shown to
        /// the user and swallowed, so the caller never sees an exception and gets the items
        /// gathered so far, which is an empty array when the fetch itself failed.
        /// </summary>
        public static ImageComboBox.ImageComboBoxItem[] GetFolderImageComboBoxItems()
        {
            List<ImageComboBox.ImageComboBoxItem> items = new List<ImageComboBox.ImageComboBoxItem>();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ZenneNor.Public.Ajax.Folders.Folder[] folders = HttpAPI.GetMailFolders();
                if (folders != null && 0 < folders.Length)
                    InsertMailFolderItems(folders, ref items, 0);
            }
            catch (Exception ex)
            {
                Utils.ShowException(ex, "Unable to get mail folders");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return items.ToArray();
        }

        /// <summary>
        /// Only builds the designer controls; the grids stay empty until Rule is set, which runs
        /// Reset.
        /// </summary>
        public MailFilterRuleDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handler of the placeholder "+" button: replaces it at row 0 with the first real action
        /// row. Layout is suspended so removal and insertion are laid out once, and the finally
        /// keeps the panel from staying suspended when a step throws.
        /// </summary>
        private void OnButtonAddFirstActionClick(object sender, EventArgs e)
        {
            tableLayoutPanelActions.SuspendLayout();
            try
            {
                RemoveRow(tableLayoutPanelActions, 0);
                AddAction(0);
            }
            finally
            {
                tableLayoutPanelActions.ResumeLayout();
            }
        }

        /// <summary>
        /// Swaps the condition placeholder at row 0 for the first real condition row, with layout
        /// suspended as for actions.
        /// </summary>
        private void OnButtonAddFirstConditionClick(object sender, EventArgs e)
        {
            tableLayoutPanelConditions.SuspendLayout();
            try
            {
                RemoveRow(tableLayoutPanelConditions, 0);
                AddCondition(0);
            }
            finally
            {
                tableLayoutPanelConditions.ResumeLayout();
            }
        }

        /// <summary>
        /// Removes the row holding the clicked "-" button. GetRow on the sender gives its current
        /// row even after earlier shifts, because the panel tracks each control's cell. When the
        /// last row goes, the placeholder row is put back so a condition can be added again.
        /// </summary>
        private void OnButtonRemoveConditionClick(object sender, EventArgs e)
        {
            int row = tableLayoutPanelConditions.GetRow(sender as Control);
            tableLayoutPanelConditions.SuspendLayout();
            try
            {
                RemoveRow(tableLayoutPanelConditions, row);
                if (tableLayoutPanelConditions.Controls.Count == 0)
                    AddDummyCondition();
            }
            finally
            {
                tableLayoutPanelConditions.ResumeLayout();
            }
        }

        /// <summary>
        /// Inserts a new condition directly below the row of the clicked "+" button and pushes
        /// later rows down. Example: clicking "+" on row 1 adds a row at 2 and moves the former row
        /// 2 to 3.
        /// </summary>
        private void OnButtonAddConditionClick(object sender, EventArgs e)
        {
            int row = tableLayoutPanelConditions.GetRow(sender as Control);
            tableLayoutPanelConditions.SuspendLayout();
            try
            {
                AddCondition(row + 1);
            }
            finally
            {
                tableLayoutPanelConditions.ResumeLayout();
            }
        }

        /// <summary>
        /// Same as for conditions: remove the clicked row and restore the placeholder when the grid
        /// becomes empty.
        /// </summary>
        private void OnButtonRemoveActionClick(object sender, EventArgs e)
        {
            int row = tableLayoutPanelActions.GetRow(sender as Control);
            tableLayoutPanelActions.SuspendLayout();
            try
            {
                RemoveRow(tableLayoutPanelActions, row);
                if (tableLayoutPanelActions.Controls.Count == 0)
                    AddDummyAction();
            }
            finally
            {
                tableLayoutPanelActions.ResumeLayout();
            }
        }

        /// <summary>
        /// Inserts a new action row right below the clicked one.
        /// </summary>
        private void OnButtonAddActionClick(object sender, EventArgs e)
        {
            int row = tableLayoutPanelActions.GetRow(sender as Control);
            tableLayoutPanelActions.SuspendLayout();
            try
            {
                AddAction(row + 1);
            }
            finally
            {
                tableLayoutPanelActions.ResumeLayout();
            }
        }

        /// <summary>
        /// Makes column 1 of an action row match the action chosen in column 0, replacing the
        /// control when the needed type differs. Redirect, reject and tag use a text box; move and
        /// flag use an image combo with folders or numbered flags; mark as uses a plain combo of
        /// system flags. Keep and discard need no value, so the control is only hidden. Called from
        /// the combo's change event and from InsertAction, which reads column 1 right afterwards.
        /// </summary>
        private void AdjustAction(int row)
        {
            if (0 > row || row >= tableLayoutPanelActions.RowCount)
                throw new ArgumentOutOfRangeException("Row must be between 0 and tableLayoutPanelActions.RowCount - 1");

            // Column 0 holds the action combo and column 1 the value control; a row missing either
            // throws.
            ComboBox combo = tableLayoutPanelActions.GetControlFromPosition(0, row) as ComboBox;
            Control otherControl = tableLayoutPanelActions.GetControlFromPosition(1, row);
            if (combo == null || otherControl == null)
                throw new ApplicationException("Unable to get all controls of the action");

            // With nothing chosen, the whole row is disabled.
            if (-1 == combo.SelectedIndex || 0 == combo.Items.Count)
            {
                combo.Items.Clear();
                combo.Enabled = false;
                otherControl.Enabled = false;
            }
            else
            {
                if (Resources.MailFilterActionKeep == combo.Text ||
                    Resources.MailFilterActionDiscard == combo.Text)
                {
                    // The control stays in its cell, so a later switch can reuse or replace it;
                    // CollectActionCommand does not read it for these two actions.
                    otherControl.Visible = false;
                }
                else
                {
                    otherControl.Visible = true;
                    otherControl.Enabled = true;

                    if (Resources.MailFilterActionRedirect == combo.Text ||
                        Resources.MailFilterActionReject == combo.Text ||
                        Resources.MailFilterActionTagMailWith == combo.Text)
                    {
                        // An existing text box is reused but emptied, so switching between two
                        // text-based actions drops the old value.
                        if (otherControl is TextBox)
                        {
                            (otherControl as TextBox).Clear();
                        }
                        else
                        {
                            // The old control is removed before its replacement is added to the
                            // same cell, so the row keeps one value control.
                            tableLayoutPanelActions.Controls.Remove(otherControl);
                            TextBox textBox = new TextBox();
                            textBox.Dock = DockStyle.Fill;
                            tableLayoutPanelActions.Controls.Add(textBox, 1, row);
                        }
                    }
                    else if (Resources.MailFilterActionMove == combo.Text ||
                             Resources.MailFilterActionFlagMailWith == combo.Text)
                    {
                        ImageComboBox imageCombo = null;

                        if (otherControl is ImageComboBox)
                        {
                            imageCombo = otherControl as ImageComboBox;
                            imageCombo.Items.Clear();
                        }
                        else
                        {
                            tableLayoutPanelActions.Controls.Remove(otherControl);
                            imageCombo = new ImageComboBox();
                            imageCombo.IndentWidth = 10;
                            imageCombo.Dock = DockStyle.Fill;
                            imageCombo.Height = ROWHEIGHT;
                            imageCombo.DropDownStyle = ComboBoxStyle.DropDownList;
                            tableLayoutPanelActions.Controls.Add(imageCombo, 1, row);
                        }

                        // Both branches reload the items every time and clear the selection, so an
                        // earlier folder or flag choice does not carry over.
                        if (Resources.MailFilterActionFlagMailWith == combo.Text)
                        {
                            imageCombo.ImageList = imageListFlags;
                            imageCombo.Items.AddRange(flagImageComboBoxItems);
                            imageCombo.SelectedIndex = -1;
                        }
                        else if (Resources.MailFilterActionMove == combo.Text)
                        {
                            imageCombo.ImageList = imageListFolders;
                            // Folders come from the shared cache, fetched from the server only
                            // when the cache is null.
                            if (_folderImageComboBoxItems == null)
                                _folderImageComboBoxItems = MailFilterRuleDialog.GetFolderImageComboBoxItems();
                            imageCombo.Items.AddRange(_folderImageComboBoxItems);
                            imageCombo.SelectedIndex = -1;
                        }
                    }
                    else if (Resources.MailFilterActionMarkAs == combo.Text)
                    {
                        // A plain combo is reused with its selection cleared; any other control,
                        // an image combo included, is replaced by a new combo holding the two
                        // system flags.
                        if (otherControl is ComboBox && !(otherControl is ImageComboBox))
                        {
                            (otherControl as ComboBox).SelectedIndex = -1;
                        }
                        else
                        {
                            tableLayoutPanelActions.Controls.Remove(otherControl);
                            ComboBox systemFlagsCombo = new ComboBox();
                            systemFlagsCombo.Items.AddRange(systemFlagsComboStrings);
                            systemFlagsCombo.Height = ROWHEIGHT;
                            systemFlagsCombo.Dock = DockStyle.Fill;
                            systemFlagsCombo.DropDownStyle = ComboBoxStyle.DropDownList;
                            tableLayoutPanelActions.Controls.Add(systemFlagsCombo, 1, row);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes the comparison combo and value control of a condition row match the chosen test.
        /// Column 2 holds a date picker for the current-date test and a text box for every other
        /// test, and is swapped when the kind changes. With no test chosen, the comparison list is
        /// emptied and column 2 is left as an empty, disabled text box.
        /// </summary>
        private void AdjustCondition(int row)
        {
            if (0 > row || row >= tableLayoutPanelConditions.RowCount)
                throw new ArgumentOutOfRangeException("Row must be between 0 and tableLayoutPanelConditions.RowCount - 1");

            // Column 2 is read both ways because it holds either a text box or a date picker, so
            // at most one of those two casts succeeds.
            ComboBox testCombo = tableLayoutPanelConditions.GetControlFromPosition(0, row) as ComboBox;
            ComboBox comparisonCombo = tableLayoutPanelConditions.GetControlFromPosition(1, row) as ComboBox;
            TextBox textBox = tableLayoutPanelConditions.GetControlFromPosition(2, row) as TextBox;
            DateTimePicker dateTimePicker = tableLayoutPanelConditions.GetControlFromPosition(2, row) as DateTimePicker;
            if (testCombo == null || comparisonCombo == null || (textBox == null && dateTimePicker == null))
                throw new ApplicationException("Unable to get all controls of the condition");

            if (-1 == testCombo.SelectedIndex || 0 == testCombo.Items.Count)
            {
                comparisonCombo.Items.Clear();
                comparisonCombo.Enabled = false;
                if (dateTimePicker != null)
                {
                    // Leaving no test selected also turns a date picker back into a text box.
                    tableLayoutPanelConditions.Controls.Remove(dateTimePicker);
                    dateTimePicker = null;
                    textBox = new TextBox();
                    textBox.Dock = DockStyle.Fill;
                    tableLayoutPanelConditions.Controls.Add(textBox, 2, row);
                }
                if (textBox != null)
                {
                    textBox.Clear();
                    textBox.Enabled = false;
                }
            }
            else
            {
                // Choosing the custom header entry opens a dialog asking for the header name. On
                // OK the name becomes its own entry and is selected; on cancel the selection is
                // cleared. Either way the row is adjusted again for the new selection, and the
                // rest of this call is skipped.
                if (testCombo.Text == Resources.MailFilterTestCustomHeader)
                {
                    MailFilterCustomHeaderDialog dlg = new MailFilterCustomHeaderDialog();
                    if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(this))
                        InsertCustomHeader(testCombo, dlg.Header);
                    else
                        testCombo.SelectedIndex = -1;
                    AdjustCondition(row);
                    return;
                }

                // The comparison list is rebuilt from the selected item's own array, so a custom
                // header added by InsertCustomHeader offers the same comparisons as the custom
                // entry.
                if (testCombo.SelectedItem is TestComboItem)
                {
                    TestComboItem item = testCombo.SelectedItem as TestComboItem;
                    comparisonCombo.Items.Clear();
                    comparisonCombo.Items.AddRange(item.Comparisons);
                }
                comparisonCombo.Enabled = true;

                // An existing control of the right kind is kept, so a typed value survives
                // switching between two text-based tests.
                if (testCombo.Text == Resources.MailFilterTestCurrentDate)
                {
                    if (textBox != null)
                    {
                        tableLayoutPanelConditions.Controls.Remove(textBox);
                        textBox = null;
                        dateTimePicker = new DateTimePicker();
                        dateTimePicker.Dock = DockStyle.Fill;
                        dateTimePicker.Format = DateTimePickerFormat.Short;
                        tableLayoutPanelConditions.Controls.Add(dateTimePicker, 2, row);
                    }
                }
                else if (dateTimePicker != null)
                {
                    tableLayoutPanelConditions.Controls.Remove(dateTimePicker);
                    dateTimePicker = null;
                    textBox = new TextBox();
                    textBox.Dock = DockStyle.Fill;
                    tableLayoutPanelConditions.Controls.Add(textBox, 2, row);
                }

                if (textBox != null)
                    textBox.Enabled = true;
                else if (dateTimePicker != null)
                    dateTimePicker.Enabled = true;
            }
        }

        /// <summary>
        /// The row is found through the panel, so one handler serves every condition row; a sender
        /// that is not a combo box throws.
        /// </summary>
        private void OnTestComboSelectedIndexChanged(object sender, EventArgs e)
        {
            if (null == sender || false == sender is ComboBox)
                throw new ArgumentException("sender");

            ComboBox combo = sender as ComboBox;
            int row = tableLayoutPanelConditions.GetRow(combo);
            AdjustCondition(row);
        }

        private void OnActionComboSelectedIndexChanged(object sender, EventArgs e)
        {
            if (null == sender || false == sender is ComboBox)
                throw new ArgumentException("sender");

            ComboBox combo = sender as ComboBox;
            int row = tableLayoutPanelActions.GetRow(combo);
            AdjustAction(row);
        }

        /// <summary>
        /// Disables the whole condition grid when the rule applies to all messages; the selected
        /// item is compared as a string.
        /// </summary>
        private void OnComboBoxAllAnySelectedIndexChanged(object sender, EventArgs e)
        {
            tableLayoutPanelConditions.Enabled = !Resources.MailFilterIncomingForAll.Equals(comboBoxAllAny.SelectedItem);
        }

        /// <summary>
        /// The placeholder row: one "+" button in column 0 whose click swaps it for a real row. Its
        /// single control is what the Controls.Count checks elsewhere treat as an empty grid.
        /// </summary>
        private void AddDummyCondition()
        {
            Button dummyButton = new Button();
            dummyButton.Text = "+";
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(dummyButton, Resources.MailFilterAddConditionButtonToolTip);
            dummyButton.Click += new EventHandler(OnButtonAddFirstConditionClick);
            dummyButton.Height = ROWHEIGHT;
            dummyButton.Width = 40;
            List<Control> controls = new List<Control>();
            controls.Add(dummyButton);
            AddRow(tableLayoutPanelConditions, 0, controls);
        }

        private void AddDummyAction()
        {
            Button dummyButton = new Button();
            dummyButton.Text = "+";
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(dummyButton, Resources.MailFilterAddActionButtonToolTip);
            dummyButton.Click += new EventHandler(OnButtonAddFirstActionClick);
            dummyButton.Height = ROWHEIGHT;
            dummyButton.Width = 40;
            List<Control> controls = new List<Control>();
            controls.Add(dummyButton);
            AddRow(tableLayoutPanelActions, 0, controls);
        }

        /// <summary>
        /// Appends an action row and returns its index, first removing the placeholder when it is
        /// the only control. After Reset the grid keeps one trailing empty row, so RowCount - 1 is
        /// the first free row: with the placeholder gone RowCount is 1 and the row goes to 0; with
        /// one real row RowCount is 2 and the next goes to 1.
        /// </summary>
        private int AddAction()
        {
            if (1 == tableLayoutPanelActions.Controls.Count)
                RemoveRow(tableLayoutPanelActions, 0);
            int ret = tableLayoutPanelActions.RowCount - 1;
            AddAction(ret);
            return ret;
        }

        /// <summary>
        /// Same scheme for conditions: drop a lone placeholder, add at RowCount - 1 and return that
        /// row.
        /// </summary>
        private int AddCondition()
        {
            if (1 == tableLayoutPanelConditions.Controls.Count)
                RemoveRow(tableLayoutPanelConditions, 0);
            int ret = tableLayoutPanelConditions.RowCount - 1;
            AddCondition(ret);
            return ret;
        }

        /// <summary>
        /// Builds a condition row's five controls in column order (test combo, comparison combo,
        /// value text box, "+" and "-") and inserts them at the given row. AdjustCondition then
        /// leaves comparison and value disabled until a test is chosen. The "-" button in column 4
        /// is what CollectTests and ValidateData use to tell a real row from the placeholder.
        /// </summary>
        private void AddCondition(int row)
        {
            List<Control> controls = new List<Control>();
            ComboBox combo = new ComboBox();
            combo.Items.AddRange(testComboItems);
            combo.SelectedIndexChanged += new EventHandler(OnTestComboSelectedIndexChanged);
            combo.Height = ROWHEIGHT;
            combo.Dock = DockStyle.Fill;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            controls.Add(combo);
            ComboBox comparison = new ComboBox();
            comparison.Dock = DockStyle.Fill;
            comparison.DropDownStyle = ComboBoxStyle.DropDownList;
            controls.Add(comparison);
            TextBox textBox = new TextBox();
            textBox.Dock = DockStyle.Fill;
            controls.Add(textBox);
            Button addButton = new Button();
            addButton.Text = "+";
            ToolTip toolTipAdd = new ToolTip();
            toolTipAdd.SetToolTip(addButton, Resources.MailFilterAddConditionButtonToolTip);
            addButton.Click += new EventHandler(OnButtonAddConditionClick);
            addButton.Dock = DockStyle.Fill;
            controls.Add(addButton);
            Button removeButton = new Button();
            removeButton.Text = "-";
            ToolTip toolTipRemove = new ToolTip();
            toolTipRemove.SetToolTip(removeButton, Resources.MailFilterRemoveConditionButtonToolTip);
            removeButton.Click += new EventHandler(OnButtonRemoveConditionClick);
            removeButton.Dock = DockStyle.Fill;
            controls.Add(removeButton);
            AddRow(tableLayoutPanelConditions, row, controls);
            AdjustCondition(row);
        }

        /// <summary>
        /// Builds an action row's four controls (action combo, value text box, "+" and "-"); the
        /// value control is fitted to the action once one is chosen. The "-" button in column 3
        /// marks a real row for CollectActionCommands and ValidateData.
        /// </summary>
        private void AddAction(int row)
        {
            List<Control> controls = new List<Control>();
            ComboBox combo = new ComboBox();
            combo.Items.AddRange(actionComboStrings);
            combo.SelectedIndexChanged += new EventHandler(OnActionComboSelectedIndexChanged);
            combo.Height = ROWHEIGHT;
            combo.Dock = DockStyle.Fill;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            controls.Add(combo);
            TextBox textBox = new TextBox();
            textBox.Dock = DockStyle.Fill;
            controls.Add(textBox);
            Button addButton = new Button();
            addButton.Text = "+";
            ToolTip toolTipAdd = new ToolTip();
            toolTipAdd.SetToolTip(addButton, Resources.MailFilterAddActionButtonToolTip);
            addButton.Click += new EventHandler(OnButtonAddActionClick);
            addButton.Dock = DockStyle.Fill;
            controls.Add(addButton);
            Button removeButton = new Button();
            removeButton.Text = "-";
            ToolTip toolTipRemove = new ToolTip();
            toolTipRemove.SetToolTip(removeButton, Resources.MailFilterRemoveActionButtonToolTip);
            removeButton.Click += new EventHandler(OnButtonRemoveActionClick);
            removeButton.Dock = DockStyle.Fill;
            controls.Add(removeButton);
            AddRow(tableLayoutPanelActions, row, controls);
        }

        /// <summary>
        /// Returns the dialog to an empty rule: default name, match-mode entries reloaded, later
        /// rules processed, and both grids stripped to one row with their columns rebuilt before
        /// the placeholder rows go in.
        /// </summary>
        private void Reset()
        {
            textBoxRuleName.Clear();
            textBoxRuleName.Text = Resources.MailFilterNewRuleName;
            comboBoxAllAny.Items.Clear();
            comboBoxAllAny.Items.AddRange(allAnyComboItems);
            // Default match mode is any when the server offers it, else all, else the first entry;
            // with no entries nothing is selected.
            if (comboBoxAllAny.Items.Contains(Resources.MailFilterIncomingMatchesAny))
                comboBoxAllAny.SelectedItem = Resources.MailFilterIncomingMatchesAny;
            else if (comboBoxAllAny.Items.Contains(Resources.MailFilterIncomingMatchesAll))
                comboBoxAllAny.SelectedItem = Resources.MailFilterIncomingMatchesAll;
            else if (0 < comboBoxAllAny.Items.Count)
                comboBoxAllAny.SelectedIndex = 0;
            checkBoxProcessSubsequent.Checked = true;

            // Row styles are cleared together with the controls; RowCount 1 becomes the trailing
            // empty row that AddAction() and AddCondition() count on.
            tableLayoutPanelConditions.Controls.Clear();
            tableLayoutPanelConditions.RowCount = 1;
            tableLayoutPanelConditions.RowStyles.Clear();
            tableLayoutPanelConditions.ColumnStyles.Clear();
            // Three equal shares for test, comparison and value, then two fixed 40-pixel columns
            // for the "+" and "-" buttons.
            tableLayoutPanelConditions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3333F));
            tableLayoutPanelConditions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3333F));
            tableLayoutPanelConditions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3333F));
            tableLayoutPanelConditions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40));
            tableLayoutPanelConditions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40));

            tableLayoutPanelActions.Controls.Clear();
            tableLayoutPanelActions.RowCount = 1;
            tableLayoutPanelActions.RowStyles.Clear();
            tableLayoutPanelActions.ColumnStyles.Clear();
            // Two halves for action and value, then the two 40-pixel button columns.
            tableLayoutPanelActions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
            tableLayoutPanelActions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
            tableLayoutPanelActions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40));
            tableLayoutPanelActions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40));

            AddDummyCondition();
            AddDummyAction();
        }

        /// <summary>
        /// Adds one row for a server action command. A stop command adds no row; it only unchecks
        /// the process-subsequent box, which CollectActionCommands turns back into a trailing stop.
        /// Setting combo.Text selects the matching action entry, and AdjustAction runs before
        /// column 1 is read so the right control type is in place.
        /// </summary>
        private void InsertAction(MailFilterActionCommand actionCommand)
        {
            if (actionCommand == null)
                throw new ArgumentNullException("actionCommand");

            if ("stop" == actionCommand.Id)
            {
                checkBoxProcessSubsequent.Checked = false;
                return;
            }

            int row = AddAction();
            ComboBox combo = tableLayoutPanelActions.GetControlFromPosition(0, row) as ComboBox;
            TextBox textBox = null;
            ImageComboBox imageComboBox = null;

            switch (actionCommand.Id)
            {
                case "keep":
                    combo.Text = Resources.MailFilterActionKeep;
                    AdjustAction(row);
                    break;
                case "discard":
                    combo.Text = Resources.MailFilterActionDiscard;
                    AdjustAction(row);
                    break;
                case "redirect":
                    combo.Text = Resources.MailFilterActionRedirect;
                    AdjustAction(row);
                    textBox = tableLayoutPanelActions.GetControlFromPosition(1, row) as TextBox;
                    textBox.Text = actionCommand.To;
                    break;
                case "move":
                    combo.Text = Resources.MailFilterActionMove;
                    AdjustAction(row);
                    imageComboBox = tableLayoutPanelActions.GetControlFromPosition(1, row) as ImageComboBox;
                    // Selects the folder whose Id equals the command's target; when none matches,
                    // the folder combo stays unselected.
                    foreach (ImageComboBox.ImageComboBoxItem item in imageComboBox.Items)
                    {
                        if ((item.Item as ZenneNor.Public.Ajax.Folders.Folder).Id == actionCommand.Into)
                        {
                            imageComboBox.SelectedItem = item;
                            break;
                        }
                    }
                    break;
                case "reject":
                    combo.Text = Resources.MailFilterActionReject;
                    AdjustAction(row);
                    textBox = tableLayoutPanelActions.GetControlFromPosition(1, row) as TextBox;
                    textBox.Text = actionCommand.Text;
                    break;
                case "addflags":
                    // Only the first flag is read. Backslash flags are system flags, $cl_ flags
                    // are numbered flags and other $ flags are free tags; the $cl_ check comes
                    // before the plain $ check because both share the prefix. A flag with any
                    // other prefix leaves a row with no action chosen.
                    if (actionCommand.Flags != null && 0 < actionCommand.Flags.Length && !string.IsNullOrEmpty(actionCommand.Flags[0]))
                    {
                        string flag = actionCommand.Flags[0];
                        if (flag.StartsWith("\\"))
                        {
                            combo.Text = Resources.MailFilterActionMarkAs;
                            AdjustAction(row);
                            ComboBox systemFlagCombo = tableLayoutPanelActions.GetControlFromPosition(1, row) as ComboBox;
                            if ("\\seen" == flag)
                                systemFlagCombo.Text = Resources.MailFilterSystemFlagRead;
                            else if ("\\deleted" == flag)
                                systemFlagCombo.Text = Resources.MailFilterSystemFlagDeleted;
                        }
                        else if (flag.StartsWith("$cl_"))
                        {
                            combo.Text = Resources.MailFilterActionFlagMailWith;
                            AdjustAction(row);
                            imageComboBox = tableLayoutPanelActions.GetControlFromPosition(1, row) as ImageComboBox;
                            // The number after $cl_ is 1-based: $cl_3 parses to 3 and selects
                            // index 2, the third flag entry. A non-numeric suffix makes
                            // Int32.Parse throw.
                            int index = Int32.Parse(flag.Substring(4));
                            imageComboBox.SelectedIndex = index - 1;
                        }
                        else if (flag.StartsWith("$"))
                        {
                            combo.Text = Resources.MailFilterActionTagMailWith;
                            AdjustAction(row);
                            textBox = tableLayoutPanelActions.GetControlFromPosition(1, row) as TextBox;
                            // $work fills the text box with work; CollectActionCommand puts the $
                            // back.
                            textBox.Text = flag.Substring(1);
                        }
                    }
                    break;
                default:
                    throw new NotImplementedException(string.Format("Unable to handle action command with id '{0}'", actionCommand.Id));
            }
        }

        /// <summary>
        /// Dispatches a server test node to the matching loader. allof and anyof recurse into their
        /// child tests, so a nested tree is flattened into rows, and address, envelope, header and
        /// body all load as header-style rows. An unknown id throws NotImplementedException.
        /// </summary>
        private void InsertTest(MailFilterTest test)
        {
            switch (test.Id)
            {
                case "true":
                    InsertTrueTest();
                    break;
                case "allof":
                case "anyof":
                    InsertAllAnyTest(test);
                    break;
                case "size":
                    InsertSizeTest(test);
                    break;
                case "currentdate":
                    InsertCurrentDateTest(test);
                    break;
                case "address":
                case "envelope":
                case "header":
                case "body":
                    InsertHeaderTest(test);
                    break;
                default:
                    throw new NotImplementedException(string.Format("Unable to handle test with id '{0}'", test.Id));
            }
        }

        /// <summary>
        /// Recovers which combo entry produced a header-style test. Envelope and body are known by
        /// id; otherwise the header names decide, compared case-insensitively. One name maps to
        /// from, to, cc or subject, else to a custom header; two names map to any recipient (to and
        /// cc) or mailing list (x-beenthere and x-mailinglist), and any other pair leaves no test
        /// selected. Other counts are joined with ", " into one custom title, so A, B, C becomes
        /// "A, B, C".
        /// </summary>
        private void InsertHeaderTest(MailFilterTest test)
        {
            int row = AddCondition();
            ComboBox testCombo = tableLayoutPanelConditions.GetControlFromPosition(0, row) as ComboBox;
            if ("envelope" == test.Id) // to header
                testCombo.Text = Resources.MailFilterTestEnvelopeTo;
            else if ("body" == test.Id) // content
                testCombo.Text = Resources.MailFilterTestContent;
            else if (test.Headers != null && 1 == test.Headers.Length)
            {
                if (ContainsIgnoreCase(test.Headers, "from"))
                    testCombo.Text = Resources.MailFilterTestSenderFrom;
                else if (ContainsIgnoreCase(test.Headers, "to"))
                    testCombo.Text = Resources.MailFilterTestTo;
                else if (ContainsIgnoreCase(test.Headers, "cc"))
                    testCombo.Text = Resources.MailFilterTestCC;
                else if (ContainsIgnoreCase(test.Headers, "subject"))
                    testCombo.Text = Resources.MailFilterTestSubject;
                else
                    InsertCustomHeader(testCombo, test.Headers[0]);

            }
            else if (test.Headers != null && 2 == test.Headers.Length)
            {
                if (ContainsIgnoreCase(test.Headers, "to") && ContainsIgnoreCase(test.Headers, "cc"))
                    testCombo.Text = Resources.MailFilterTestAnyRecipient;
                else if (ContainsIgnoreCase(test.Headers, "x-beenthere") && ContainsIgnoreCase(test.Headers, "x-mailinglist"))
                    testCombo.Text = Resources.MailFilterTestMailingList;
            }
            else
            {
                string headers = test.Headers[0];
                for (int i = 1; i < test.Headers.Length; i++)
                    headers = string.Format("{0}, {1}", headers, test.Headers[i]);
                InsertCustomHeader(testCombo, headers);
            }
            // AdjustCondition fills the comparison list for the chosen test before a comparison is
            // picked from it.
            AdjustCondition(row);

            ComboBox comparisonCombo = tableLayoutPanelConditions.GetControlFromPosition(1, row) as ComboBox;
            // Only these four comparisons are restored here; any other keyword leaves the
            // comparison unselected. Only the first value is shown.
            switch (test.Comparison)
            {
                case "is":
                    comparisonCombo.SelectedItem = Resources.MailFilterComparisonIsExactly;
                    break;
                case "contains":
                    comparisonCombo.SelectedItem = Resources.MailFilterComparisonContains;
                    break;
                case "matches":
                    comparisonCombo.SelectedItem = Resources.MailFilterComparisonMatches;
                    break;
                case "regex":
                    comparisonCombo.SelectedItem = Resources.MailFilterComparisonMatchesRegex;
                    break;
            }
            TextBox textBox = tableLayoutPanelConditions.GetControlFromPosition(2, row) as TextBox;
            if (test.Values != null && 0 < test.Values.Length)
                textBox.Text = test.Values[0];
        }

        /// <summary>
        /// Selects the entry whose title equals the header, or adds a new entry with that title and
        /// the custom entry's comparisons and selects it. The new entry exists only in this row's
        /// combo. Throws when the combo has no custom entry, which is the case when the server did
        /// not offer the header test.
        /// </summary>
        private void InsertCustomHeader(ComboBox testCombo, string header)
        {
            if (testCombo == null)
                throw new ArgumentNullException("testCombo");

            TestComboItem custom = null;
            foreach (TestComboItem item in testCombo.Items)
            {
                if (item.Title == header)
                {
                    testCombo.SelectedItem = item;
                    return;
                }
                else if (item.Title == Resources.MailFilterTestCustomHeader)
                    custom = item;
            }
            if (custom == null)
                throw new ApplicationException("No custom header item found");
            // Items.Add returns the new index, which becomes the selection and raises the combo's
            // change event.
            testCombo.SelectedIndex = testCombo.Items.Add(new TestComboItem(header, custom.Comparisons));
        }

        /// <summary>
        /// Loads a size test. Only over and under are restored, and the size is shown as decimal
        /// text that CollectTest parses back with int.Parse.
        /// </summary>
        private void InsertSizeTest(MailFilterTest test)
        {
            int row = AddCondition();
            ComboBox testCombo = tableLayoutPanelConditions.GetControlFromPosition(0, row) as ComboBox;
            testCombo.Text = Resources.MailFilterTestSize;
            AdjustCondition(row);

            ComboBox comparisonCombo = tableLayoutPanelConditions.GetControlFromPosition(1, row) as ComboBox;
            switch (test.Comparison)
            {
                case "over":
                    comparisonCombo.SelectedItem = Resources.MailFilterComparisonIsBiggerThan;
                    break;
                case "under":
                    comparisonCombo.SelectedItem = Resources.MailFilterComparisonIsSmallerThan;
                    break;
            }
            TextBox textBox = tableLayoutPanelConditions.GetControlFromPosition(2, row) as TextBox;
            textBox.Text = test.Size.ToString();
        }

        /// <summary>
        /// Loads a current-date test. AdjustCondition has already placed a date picker in column 2,
        /// which receives the first date value converted from its JSON form; a conversion error is
        /// shown to the user and the row is kept, while a missing value is only logged.
        /// </summary>
        private void InsertCurrentDateTest(MailFilterTest test)
        {
            int row = AddCondition();
            ComboBox testCombo = tableLayoutPanelConditions.GetControlFromPosition(0, row) as ComboBox;
            testCombo.Text = Resources.MailFilterTestCurrentDate;
            AdjustCondition(row);

            ComboBox comparisonCombo = tableLayoutPanelConditions.GetControlFromPosition(1, row) as ComboBox;
            switch (test.Comparison)
            {
                case "le":
                    comparisonCombo.SelectedItem = Resources.MailFilterComparisonIsAtMost;
                    break;
                case "is":
                    comparisonCombo.SelectedItem = Resources.MailFilterComparisonIsExactly;
                    break;
                case "ge":
                    comparisonCombo.SelectedItem = Resources.MailFilterComparisonIsAtLeast;
                    break;
            }

            DateTimePicker datePicker = tableLayoutPanelConditions.GetControlFromPosition(2, row) as DateTimePicker;
            if (test.DateValue != null && 0 < test.DateValue.Length)
            {
                try
                {
                    datePicker.Value = ZenneNor.Public.Tools.JsonDateToDateTime(test.DateValue[0]);
                }
                catch (Exception ex)
                {
                    Utils.ShowException(ex);
                }
            }
            else
                Logger.Warning("Unable to get DateValue from test");

        }

        /// <summary>
        /// Sets the match mode from the node id and loads each child test as its own row; any id
        /// other than allof selects the any entry.
        /// </summary>
        private void InsertAllAnyTest(MailFilterTest test)
        {
            comboBoxAllAny.SelectedItem = (test.Id == "allof") ? Resources.MailFilterIncomingMatchesAll :
                                                                 Resources.MailFilterIncomingMatchesAny;
            if (test.Tests != null)
            {
                foreach (MailFilterTest test2 in test.Tests)
                {
                    InsertTest(test2);
                }
            }
        }

        /// <summary>
        /// The explicit handler call disables the condition grid even when the for-all entry was
        /// already selected, in which case no change event fires.
        /// </summary>
        private void InsertTrueTest()
        {
            comboBoxAllAny.SelectedItem = Resources.MailFilterIncomingForAll;
            OnComboBoxAllAnySelectedIndexChanged(comboBoxAllAny, null);
        }

        /// <summary>
        /// Culture-aware, case-insensitive membership test; null or empty input gives false.
        /// </summary>
        private bool ContainsIgnoreCase(string[] strings, string value)
        {
            if (strings != null && 0 < strings.Length)
            {
                foreach (string s in strings)
                {
                    if (s.Equals(value, StringComparison.CurrentCultureIgnoreCase))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reset runs first so rows of an earlier rule never mix with the new one. Actions are
        /// inserted in the rule's order, which becomes the row order.
        /// </summary>
        private void InsertRule(MailFilterRule rule)
        {
            if (rule == null)
                throw new ArgumentNullException("rule");

            Reset();

            textBoxRuleName.Text = rule.RuleName;

            if (rule.Test != null)
                InsertTest(rule.Test);

            if (rule.ActionCmds != null && 0 < rule.ActionCmds.Length)
            {
                foreach (MailFilterActionCommand actionCommand in rule.ActionCmds)
                {
                    InsertAction(actionCommand);
                }
            }
        }

        /// <summary>
        /// Turns one condition row back into a server test. Each fixed title sets the id and header
        /// names, for example any recipient becomes header with To and Cc, the comparison text goes
        /// through GetComparison, and a single value is sent. A title matching none of the fixed
        /// entries is taken as a custom header and used as the header name.
        /// </summary>
        private MailFilterTest CollectTest(int row)
        {
            MailFilterTest test = new MailFilterTest();
            ComboBox author = tableLayoutPanelConditions.GetControlFromPosition(0, row) as ComboBox;
            ComboBox comparison = tableLayoutPanelConditions.GetControlFromPosition(1, row) as ComboBox;
            TextBox textBox = tableLayoutPanelConditions.GetControlFromPosition(2, row) as TextBox;
            DateTimePicker dateTimePicker = tableLayoutPanelConditions.GetControlFromPosition(2, row) as DateTimePicker;

            if (Resources.MailFilterTestEnvelopeTo == author.Text) // to header
            {
                test.Id = "envelope";
                test.Headers = new string[1] { "To" };
                test.Comparison = GetComparison(comparison.Text);
                test.Values = new string[1] { textBox.Text };
            }
            else if (Resources.MailFilterTestSize == author.Text)
            {
                test.Id = "size";
                test.Comparison = GetComparison(comparison.Text);
                // int.Parse relies on ValidateTest having rejected sizes that are not integers.
                test.Size = int.Parse(textBox.Text);
            }
            else if (Resources.MailFilterTestSenderFrom == author.Text)
            {
                test.Id = "header";
                test.Headers = new string[1] { "From" };
                test.Comparison = GetComparison(comparison.Text);
                test.Values = new string[1] { textBox.Text };
            }
            else if (Resources.MailFilterTestAnyRecipient == author.Text)
            {
                test.Id = "header";
                test.Headers = new string[2] { "To", "Cc" };
                test.Comparison = GetComparison(comparison.Text);
                test.Values = new string[1] { textBox.Text };
            }
            else if (Resources.MailFilterTestSubject == author.Text)
            {
                test.Id = "header";
                test.Headers = new string[1] { "Subject" };
                test.Comparison = GetComparison(comparison.Text);
                test.Values = new string[1] { textBox.Text };
            }
            else if (Resources.MailFilterTestMailingList == author.Text)
            {
                test.Id = "header";
                test.Headers = new string[2] { "X-BeenThere", "X-Mailinglist" };
                test.Comparison = GetComparison(comparison.Text);
                test.Values = new string[1] { textBox.Text };
            }
            else if (Resources.MailFilterTestTo == author.Text)
            {
                test.Id = "header";
                test.Headers = new string[1] { "To" };
                test.Comparison = GetComparison(comparison.Text);
                test.Values = new string[1] { textBox.Text };
            }
            else if (Resources.MailFilterTestCC == author.Text)
            {
                test.Id = "header";
                test.Headers = new string[1] { "Cc" };
                test.Comparison = GetComparison(comparison.Text);
                test.Values = new string[1] { textBox.Text };
            }
            else if (Resources.MailFilterTestContent == author.Text)
            {
                test.Id = "body";
                // Body tests are sent with the text extension key.
                test.ExtensionsKey = "text";
                test.Comparison = GetComparison(comparison.Text);
                test.Values = new string[1] { textBox.Text };
            }
            else if (Resources.MailFilterTestCurrentDate == author.Text)
            {
                test.Id = "currentdate";
                test.DatePart = "date";
                test.Comparison = GetComparison(comparison.Text);
                // The picker value is sent, converted to the JSON date form, as the only date
                // value, with date as the part compared.
                test.DateValue = new long[1] { (long)ZenneNor.Public.Tools.DateTimeToJsonDate(dateTimePicker.Value) };
            }
            else
            {
                test.Id = "header";
                test.Headers = new string[1] { author.Text };
                test.Comparison = GetComparison(comparison.Text);
                test.Values = new string[1] { textBox.Text };
            }
            return test;
        }

        /// <summary>
        /// Inverse of ConstructComparisons: maps a localized comparison text back to the server
        /// keyword. Text that matches none of the entries throws ApplicationException.
        /// </summary>
        private string GetComparison(string comparisonText)
        {
            if (Resources.MailFilterComparisonContains == comparisonText)
                return "contains";
            else if (Resources.MailFilterComparisonIsExactly == comparisonText)
                return "is";
            else if (Resources.MailFilterComparisonMatchesRegex == comparisonText)
                return "regex";
            else if (Resources.MailFilterComparisonIsBiggerThan == comparisonText)
                return "over";
            else if (Resources.MailFilterComparisonIsSmallerThan == comparisonText)
                return "under";
            else if (Resources.MailFilterComparisonMatches == comparisonText)
                return "matches";
            else if (Resources.MailFilterComparisonIsAtLeast == comparisonText)
                return "ge";
            else if (Resources.MailFilterComparisonIsAtMost == comparisonText)
                return "le";
            else
                throw new ApplicationException("No comparison known for " + comparisonText);
        }

        /// <summary>
        /// Builds the rule's test tree. For-all mode, or fewer than three controls in the grid
        /// (only the placeholder), gives a true test. Fewer than six controls means exactly one
        /// five-control row, sent as a bare test from row 0 without a wrapper. Otherwise every row
        /// with a "-" button in column 4 becomes a child of an allof or anyof node.
        /// </summary>
        private MailFilterTest CollectTests()
        {
            if (Resources.MailFilterIncomingForAll == comboBoxAllAny.Text || 3 > tableLayoutPanelConditions.Controls.Count)
                return new MailFilterTest() { Id = "true" };
            if (6 > tableLayoutPanelConditions.Controls.Count)
                return CollectTest(0);

            MailFilterTest test = new MailFilterTest();

            // Any text other than the all entry gives anyof.
            if (Resources.MailFilterIncomingMatchesAll == comboBoxAllAny.Text)
                test.Id = "allof";
            else
                test.Id = "anyof";

            List<MailFilterTest> tests = new List<MailFilterTest>();
            for (int i = 0; i < tableLayoutPanelConditions.RowCount; i++)
            {
                if (tableLayoutPanelConditions.GetControlFromPosition(4, i) != null)
                    tests.Add(CollectTest(i));
            }
            if (0 < tests.Count)
                test.Tests = tests.ToArray();

            return test;
        }

        /// <summary>
        /// Collects one command per real action row, those with a "-" button in column 3, in row
        /// order; more than one control means the placeholder is gone. An unchecked
        /// process-subsequent box appends a stop command last, matching how InsertAction reads it
        /// back.
        /// </summary>
        private MailFilterActionCommand[] CollectActionCommands()
        {
            List<MailFilterActionCommand> listOfActionCommands = new List<MailFilterActionCommand>();
            if (1 < tableLayoutPanelActions.Controls.Count)
            {
                for (int i = 0; i < tableLayoutPanelActions.RowCount; i++)
                {
                    if (tableLayoutPanelActions.GetControlFromPosition(3, i) != null)
                        listOfActionCommands.Add(CollectActionCommand(i));
                }
            }

            if (!checkBoxProcessSubsequent.Checked)
            {
                MailFilterActionCommand actionCommand = new MailFilterActionCommand();
                actionCommand.Id = "stop";
                listOfActionCommands.Add(actionCommand);
            }
            return listOfActionCommands.ToArray();
        }

        /// <summary>
        /// Inverse of InsertAction for one row. Mark as writes \\deleted for the deleted entry and
        /// \\seen otherwise, tag prefixes the text with $, and flag writes $cl_ with the 1-based
        /// flag number, so selected index 2 becomes $cl_3. Move takes the Id of the selected
        /// folder. A row with no action chosen throws.
        /// </summary>
        private MailFilterActionCommand CollectActionCommand(int row)
        {
            MailFilterActionCommand actionCommand = new MailFilterActionCommand();

            ComboBox action = tableLayoutPanelActions.GetControlFromPosition(0, row) as ComboBox;

            if (Resources.MailFilterActionKeep == action.Text)
            {
                actionCommand.Id = "keep";
            }
            else if (Resources.MailFilterActionDiscard == action.Text)
            {
                actionCommand.Id = "discard";
            }
            else if (Resources.MailFilterActionRedirect == action.Text)
            {
                actionCommand.Id = "redirect";
                TextBox dest = tableLayoutPanelActions.GetControlFromPosition(1, row) as TextBox;
                actionCommand.To = dest.Text;
            }
            else if (Resources.MailFilterActionMove == action.Text)
            {
                actionCommand.Id = "move";
                ImageComboBox folder = tableLayoutPanelActions.GetControlFromPosition(1, row) as ImageComboBox;
                actionCommand.Into = ((folder.SelectedItem as ImageComboBox.ImageComboBoxItem).Item as ZenneNor.Public.Ajax.Folders.Folder).Id;
            }
            else if (Resources.MailFilterActionReject == action.Text)
            {
                actionCommand.Id = "reject";
                TextBox textBox = tableLayoutPanelActions.GetControlFromPosition(1, row) as TextBox;
                actionCommand.Text = textBox.Text;
            }
            else if (Resources.MailFilterActionMarkAs == action.Text)
            {
                actionCommand.Id = "addflags";
                ComboBox flagCombo = tableLayoutPanelActions.GetControlFromPosition(1, row) as ComboBox;
                actionCommand.Flags = new string[1] { (Resources.MailFilterSystemFlagDeleted == flagCombo.Text) ? "\\deleted" : "\\seen" };
            }
            else if (Resources.MailFilterActionTagMailWith == action.Text)
            {
                actionCommand.Id = "addflags";
                TextBox textBox = tableLayoutPanelActions.GetControlFromPosition(1, row) as TextBox;
                actionCommand.Flags = new string[1] { string.Format("${0}", textBox.Text) };
            }
            else if (Resources.MailFilterActionFlagMailWith == action.Text)
            {
                actionCommand.Id = "addflags";
                ImageComboBox combo = tableLayoutPanelActions.GetControlFromPosition(1, row) as ImageComboBox;
                actionCommand.Flags = new string[1] { string.Format("$cl_{0}", combo.SelectedIndex + 1) };
            }
            else
                throw new ApplicationException("No action command selected");

            return actionCommand;
        }

        /// <summary>
        /// Inserts an empty row, shifting later rows down.
        /// </summary>
        private void AddRow(TableLayoutPanel panel, int rowIndex)
        {
            AddRow(panel, rowIndex, null);
        }

        /// <summary>
        /// Opens a row at rowIndex, which may equal RowCount to append. RowCount grows, a ROWHEIGHT
        /// style is inserted at the same index so styles stay aligned with rows, every control at
        /// or below the index moves down one row, and the given controls fill columns 0 onward;
        /// controls beyond ColumnCount are not added. Example: inserting at 1 in a grid with rows 0
        /// and 1 moves row 1's controls to 2.
        /// </summary>
        private void AddRow(TableLayoutPanel panel, int rowIndex, List<Control> controls)
        {
            if (panel == null)
                throw new ArgumentNullException("panel");
            if (0 > rowIndex || rowIndex > panel.RowCount)
                throw new IndexOutOfRangeException("rowIndex must be between 0 and panel's rowcount");

            // first increase the row count and add a new row style
            panel.RowCount++;
            panel.RowStyles.Insert(rowIndex, new RowStyle(SizeType.Absolute, ROWHEIGHT));

            // move all controls at or below the desired rowIndex one row down
            foreach (Control ctrl in panel.Controls)
            {
                int row = panel.GetRow(ctrl);
                if (row >= rowIndex)
                    panel.SetRow(ctrl, row + 1);
            }

            // add the controls at the desired position
            if (controls != null && 0 < controls.Count)
            {
                for (int i = 0; i < panel.ColumnCount && i < controls.Count; i++)
                    panel.Controls.Add(controls[i], i, rowIndex);
            }
        }

        /// <summary>
        /// Deletes a row: its controls are removed, later rows shift up, RowCount drops and the
        /// row's style is removed when one exists at that index.
        /// </summary>
        private void RemoveRow(TableLayoutPanel panel, int rowIndex)
        {
            if (panel == null)
                throw new ArgumentNullException("panel");
            if (0 > rowIndex || rowIndex > panel.RowCount - 1)
                throw new IndexOutOfRangeException("rowIndex must be between 0 and panel's rowcount - 1");

            // first remove all controls at the desired row index
            for (int i = 0; i < panel.ColumnCount; i++)
            {
                Control ctrl = panel.GetControlFromPosition(i, rowIndex);
                if (ctrl != null)
                    panel.Controls.Remove(ctrl);
            }

            // then move all controls below the desired row index one row up
            for (int i = (rowIndex + 1); i < panel.RowCount; i++)
            {
                // Rows move in ascending order so each lands in the row just vacated, by the
                // removal or by the previous shift; descending order would move a row onto one
                // still occupied.
                for (int j = 0; j < panel.ColumnCount; j++)
                {
                    Control ctrl = panel.GetControlFromPosition(j, i);
                    if (ctrl != null)
                        panel.SetRow(ctrl, i - 1);
                }
            }

            // then decrease the row count and remove the row style of the removed row
            panel.RowCount--;
            // A panel can have fewer row styles than rows, as after Reset sets RowCount to 1 with
            // no styles, so the index is checked first.
            if (panel.RowStyles.Count > rowIndex)
                panel.RowStyles.RemoveAt(rowIndex);
        }

        /// <summary>
        /// Cancel leaves Rule untouched.
        /// </summary>
        private void OnButtonCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// A failed validation keeps the dialog open with the offending control focused. On success
        /// Rule is changed in place, so the caller sees the result through the object it assigned,
        /// which therefore must not be null here.
        /// </summary>
        private void OnButtonOKClick(object sender, EventArgs e)
        {
            if (!ValidateData())
                return;

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Rule.RuleName = textBoxRuleName.Text;
            Rule.Test = CollectTests();
            Rule.ActionCmds = CollectActionCommands();
            this.Close();
        }

        /// <summary>
        /// Checks condition rows and then action rows in row order and stops at the first invalid
        /// one, showing its 1-based position in an error box. Real rows are recognised by the "-"
        /// button in their last column, so placeholders and the trailing empty row are skipped.
        /// </summary>
        private bool ValidateData()
        {
            string errorMessage;
            for (int i = 0; i < tableLayoutPanelConditions.RowCount; i++)
            {
                if (tableLayoutPanelConditions.GetControlFromPosition(4, i) != null)
                {
                    if (!ValidateTest(i, out errorMessage))
                    {
                        // The resource text takes the 1-based row number; the validator's message
                        // follows after a colon.
                        string message = string.Format("{0}: {1}", string.Format(Resources.MailFilterErrorInvalidTest, i + 1), errorMessage);
                        System.Windows.Forms.MessageBox.Show(this, message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return false;
                    }
                }
            }

            for (int i = 0; i < tableLayoutPanelActions.RowCount; i++)
            {
                if (tableLayoutPanelActions.GetControlFromPosition(3, i) != null)
                {
                    if (!ValidateAction(i, out errorMessage))
                    {
                        string message = string.Format("{0}: {1}", string.Format(Resources.MailFilterErrorInvalidAction, i + 1), errorMessage);
                        System.Windows.Forms.MessageBox.Show(this, message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A condition needs a chosen test and comparison, and a size test needs text that
        /// int.TryParse accepts; other values are not checked. For current date column 2 holds a
        /// date picker, so textBox is null there, but it is only read for size tests.
        /// </summary>
        private bool ValidateTest(int row, out string errorMessage)
        {
            ComboBox test = tableLayoutPanelConditions.GetControlFromPosition(0, row) as ComboBox;
            ComboBox comparison = tableLayoutPanelConditions.GetControlFromPosition(1, row) as ComboBox;
            TextBox textBox = tableLayoutPanelConditions.GetControlFromPosition(2, row) as TextBox;

            if (-1 == test.SelectedIndex)
            {
                test.Focus();
                errorMessage = Resources.MailFilterErrorNoTest;
                return false;
            }

            if (-1 == comparison.SelectedIndex)
            {
                comparison.Focus();
                errorMessage = Resources.MailFilterErrorNoComparison;
                return false;
            }

            int size;
            if (Resources.MailFilterTestSize == test.Text && !int.TryParse(textBox.Text, out size))
            {
                textBox.Focus();
                errorMessage = Resources.MailFilterErrorInvalidSize;
                return false;
            }

            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Checks an action row's value control according to its action. Keep, discard and reject
        /// need only a chosen action; move needs a folder that is not read-only, flag and mark as
        /// need a selection, tag is limited to certain characters and redirect needs an address
        /// shape.
        /// </summary>
        private bool ValidateAction(int row, out string errorMessage)
        {
            ComboBox action = tableLayoutPanelActions.GetControlFromPosition(0, row) as ComboBox;

            if (-1 == action.SelectedIndex)
            {
                action.Focus();
                errorMessage = Resources.MailFilterErrorNoAction;
                return false;
            }
            else if (Resources.MailFilterActionMove == action.Text)
            {
                ImageComboBox folderCombo = tableLayoutPanelActions.GetControlFromPosition(1, row) as ImageComboBox;
                if (-1 == folderCombo.SelectedIndex)
                {
                    folderCombo.Focus();
                    errorMessage = Resources.MailFilterErrorNoFolder;
                    return false;
                }
                // The selected item wraps the server folder; read-only folders are listed with the
                // disabled icon but can still be picked, so they are refused here.
                ZenneNor.Public.Ajax.Folders.Folder folder = (folderCombo.SelectedItem as ImageComboBox.ImageComboBoxItem).Item as ZenneNor.Public.Ajax.Folders.Folder;
                if (folder.ReadOnly)
                {
                    folderCombo.Focus();
                    errorMessage = Resources.MailFilterErrorInvalidFolder;
                    return false;
                }
            }
            else if (Resources.MailFilterActionFlagMailWith == action.Text)
            {
                ImageComboBox flagComboBox = tableLayoutPanelActions.GetControlFromPosition(1, row) as ImageComboBox;
                if (-1 == flagComboBox.SelectedIndex)
                {
                    flagComboBox.Focus();
                    errorMessage = Resources.MailFilterErrorNoFlag;
                    return false;
                }
            }
            else if (Resources.MailFilterActionMarkAs == action.Text)
            {
                ComboBox flagComboBox = tableLayoutPanelActions.GetControlFromPosition(1, row) as ComboBox;
                if (-1 == flagComboBox.SelectedIndex)
                {
                    flagComboBox.Focus();
                    errorMessage = Resources.MailFilterErrorNoMessageFlag;
                    return false;
                }
            }
            else if (Resources.MailFilterActionTagMailWith == action.Text)
            {
                TextBox textBox = tableLayoutPanelActions.GetControlFromPosition(1, row) as TextBox;
                // http://tools.ietf.org/html/draft-showalter-sieve-imap4flags-10 defines that:
                // the flag   = "\\" / atom-specials / <any CHAR except CTLs, SPACE>
                // and atom-specials are the characters    '"', '(', ')' and ']'
                foreach (char ch in textBox.Text)
                {
                    // Each character must be printable non-space ASCII, code 33 to 126, and none
                    // of the excluded characters listed. Example: "my tag" fails at the space
                    // (32); an empty text has no characters and passes.
                    int intVal = ch;
                    if ((33 > intVal || 126 < intVal) || // do not allow control characters, 33 is '!' and 126 is '~'
                        ('"' == ch || '%' == ch || '(' == ch || ')' == ch || '*' == ch ||
                         '\\' == ch || ']' == ch || '{' == ch))
                    {
                        textBox.Focus();
                        errorMessage = string.Format(Resources.MailFilterErrorInvalidCharacter, ch);
                        return false;
                    }
                }
            }
            else if (Resources.MailFilterActionRedirect == action.Text)
            {
                TextBox txtBox = tableLayoutPanelActions.GetControlFromPosition(1, row) as TextBox;
                // Anchored, case-insensitive check that the whole text is one address of the form
                // local@domain, with dot-separated atoms on the left and at least two domain
                // labels made of letters, digits and hyphens, none starting or ending with a
                // hyphen.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (!regex.IsMatch(txtBox.Text))
                {
                    txtBox.Focus();
                    errorMessage = string.Format(Resources.MailFilterErrorInvalidEmail, txtBox.Text);
                    return false;
                }
            }
            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Drops the shared folder cache so the next dialog loads folders from the server again.
        /// </summary>
        private void MailFilterRuleDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            _folderImageComboBoxItems = null;
        }
    }
}
