// Stand-in for Outlook's windows: the explorer with the folder tree, what the add-in adds (ribbon
// buttons from GetCustomUI for version 14 and later, else its command bars as menu and toolbar),
// folder Properties with the pages the add-in adds, Work offline, Cut/Paste to move folders and
// items, Delete, the Private toggle, and a panel that makes the sync provider's calls into the
// add-in; items open in a simple inspector.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using OfficeModel;
using SYTENOR;

namespace OutlookHost
{
    public class Explorer : Form
    {
        readonly Host host;
        readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 250, HideSelection = false };
        readonly ListBox items = new ListBox { Dock = DockStyle.Fill, FormattingEnabled = true };
        readonly FlowLayoutPanel ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        readonly MenuStrip menu = new MenuStrip();
        readonly TextBox function = new TextBox { Text = "GetVersion", Width = 140 }, json = new TextBox { Text = "{}", Width = 300 };
        readonly TextBox output = new TextBox { Dock = DockStyle.Bottom, Height = 110, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        // The command bar controls shown and the items that show them.
        readonly List<Tuple<ToolStripItem, MCommandBarControl>> shown = new List<Tuple<ToolStripItem, MCommandBarControl>>();
        // The folder or item Cut marked; Paste moves it into the folder right-clicked.
        object cut;
        // The node last clicked: a left click switches to its folder, a right click only opens
        // its menu, as in Outlook.
        TreeNode clicked;

        public Explorer(Host host)
        {
            this.host = host;
            host.Window = this;
            Text = host.App.Explorer.Caption;
            Size = new Size(950, 600);
            var offline = new ToolStripMenuItem("Work offline") { CheckOnClick = true };
            offline.CheckedChanged += (s, e) => host.App.Session.Offline = offline.Checked;
            menu.Items.Add(new ToolStripMenuItem("File", null, offline, new ToolStripMenuItem("Exit", null, (s, e) => Close())));
            tree.ContextMenuStrip = new ContextMenuStrip();
            tree.ContextMenuStrip.Items.Add("Properties", null, (s, e) => ShowProperties((MFolder)clicked.Tag));
            tree.ContextMenuStrip.Items.Add("Cut", null, (s, e) => cut = clicked.Tag);
            tree.ContextMenuStrip.Items.Add("Paste", null, (s, e) =>
            {
                if (cut is MFolder folder) folder.MoveTo((MFolder)clicked.Tag);
                else (cut as MItem)?.Move((MFolder)clicked.Tag);
                cut = null;
                FillTree();
            });
            items.ContextMenuStrip = new ContextMenuStrip();
            items.ContextMenuStrip.Items.Add("Cut", null, (s, e) => cut = items.SelectedItem);
            items.ContextMenuStrip.Items.Add("Delete", null, (s, e) => { (items.SelectedItem as MItem)?.Delete(); ShowFolder((MFolder)host.App.Explorer.CurrentFolder); });
            // The item Cut marked joins the selected mail as an attached item.
            items.ContextMenuStrip.Items.Add("Attach", null, (s, e) =>
            {
                if (!(items.SelectedItem is MMailItem mail) || cut == null) return;
                mail.Attachments.Add(cut);
                ShowItem(mail);
            });
            items.SelectedIndexChanged += (s, e) =>
            {
                host.App.Explorer.Selection.List.Clear();
                if (items.SelectedItem != null) host.App.Explorer.Selection.List.Add(items.SelectedItem);
                if (items.SelectedItem is MItem item) ShowItem(item);
            };
            tree.NodeMouseClick += (s, e) => { clicked = e.Node; if (e.Button == MouseButtons.Left) tree.SelectedNode = e.Node; };
            tree.AfterSelect += (s, e) => ShowFolder((MFolder)e.Node.Tag);
            items.Format += (s, e) => e.Value = ((MItem)e.ListItem).Subject;
            items.DoubleClick += (s, e) => (items.SelectedItem as MItem)?.Display();
            host.App.Inspectors.NewInspector += i => new Inspector(host.App, (MInspector)i).Show(this);
            if (host.Provider != null)
            {
                Say("service_id: " + host.Provider.ServiceID);
                host.Provider.Logged += line => { if (IsHandleCreated) BeginInvoke((Action)(() => output.AppendText("provider: " + line + "\r\n"))); };
            }

            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            panel.Controls.Add(new Label { Text = "Provider:", AutoSize = true, Anchor = AnchorStyles.Left });
            panel.Controls.AddRange(new Control[] { function, json,
                Button("AddinCall", () => { int rc = ((IZenreNor)host.AddIn).AddinCall(function.Text, json.Text, out string result); return Hex(rc) + " " + result; }),
                Button("StatusMessage", () => Hex(((IZenreNor)host.AddIn).StatusMessage(json.Text))),
                Button("AdjustFolderRights", () => Hex(((IZenreNor)host.AddIn).AdjustFolderRights(host.Provider == null || tree.SelectedNode == null ? null
                    : new SimpleObject(host.Provider, ((MFolder)tree.SelectedNode.Tag).EntryID)))) });
            Controls.Add(items);
            Controls.Add(tree);
            Controls.Add(panel);
            Controls.Add(output);
            int major = new Version(host.App.Version).Major;
            if (major <= 14) Controls.Add(host.StatusBar = new StatusBar());
            // What the add-in adds, once it has loaded.
            if (major >= 14) Controls.Add(ribbon);
            Load += (s, e) => { if (major >= 14) AddRibbon(); else AddCommandBars(); };
            Controls.Add(menu);
            MainMenuStrip = menu;
            FillTree();
            FormClosed += (s, e) => host.Close();
            // Outlook's message loop also runs what the add-in queues on the UI thread's dispatcher.
            var pump = new Timer { Interval = 200, Enabled = true };
            pump.Tick += (s, e) => RunDispatcher();
        }

        /// <summary>
        /// Runs what is queued on this thread's dispatcher. The frame's end is queued at the add-in's
        /// priority (Utils.InvokeUI): Mono's dispatcher can lose one of two priorities queued at once
        /// from two threads, and the add-in's call would never run.
        /// </summary>
        public static void RunDispatcher()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
        }

        static string Hex(int rc) => "0x" + rc.ToString("X8");

        // A line in the panel's output and on the console, as the provider's lines are.
        void Say(string line)
        {
            Console.WriteLine(line);
            output.AppendText(line + "\r\n");
        }

        // What the provider's calls take of an item: its entry id; of a mail its format and attachments.
        void ShowItem(MItem item) => Say("item: " + item.EntryID + (item is MMailItem mail ? ", " + mail.BodyFormat + ", " + mail.Attachments.Count + " attachments" : ""));

        Button Button(string name, Func<string> call)
        {
            var button = new Button { Text = name, AutoSize = true };
            button.Click += (s, e) => output.AppendText(name + ": " + call() + "\r\n");
            return button;
        }

        void FillTree()
        {
            tree.Nodes.Clear();
            foreach (MFolder folder in host.App.Session.Folders) tree.Nodes.Add(Node(folder));
            tree.ExpandAll();
        }

        static TreeNode Node(MFolder folder) => new TreeNode(folder.Name, folder.Folders.List.Select(Node).ToArray()) { Tag = folder };

        void ShowFolder(MFolder folder)
        {
            host.App.Explorer.CurrentFolder = folder;
            items.DataSource = folder.Items.List.ToList();
        }

        // The ribbon: a button for each button and toggle button of the add-in's XML, the tab's
        // label in front; labels, enabled and visible come from the get* callbacks.
        void AddRibbon()
        {
            string xml = ((IRibbonExtensibility)host.AddIn).GetCustomUI("Microsoft.Outlook.Explorer");
            if (xml == null) return;
            XElement root = XElement.Parse(xml);
            foreach (XElement e in root.Descendants().Where(x => x.Name.LocalName == "tab" || x.Name.LocalName == "button" || x.Name.LocalName == "toggleButton"))
            {
                Control c = e.Name.LocalName == "tab" ? new Label { Font = new Font(Font, FontStyle.Bold), Anchor = AnchorStyles.Left }
                    : e.Name.LocalName == "button" ? new Button() : (Control)new CheckBox { Appearance = Appearance.Button };
                c.AutoSize = true;
                c.Tag = e;
                c.Click += (s, a) => { if (c is ButtonBase && (string)e.Attribute("onAction") is string action) host.Call(action, Ctl(e), (c as CheckBox)?.Checked ?? false, false); };
                ribbon.Controls.Add(c);
            }
            // Outlook's own Private toggle, which the add-in's <command> may take over: its onAction
            // runs first and may cancel; else the selected item's sensitivity follows the toggle.
            foreach (XElement e in root.Descendants().Where(x => x.Name.LocalName == "command" && (string)x.Attribute("idMso") == "Private"))
            {
                var toggle = new CheckBox { Appearance = Appearance.Button, AutoSize = true, Text = "Private" };
                toggle.Click += (s, a) =>
                {
                    object[] args = { new MRibbonControl("Private"), toggle.Checked, false };
                    host.AddIn.GetType().GetMethod((string)e.Attribute("onAction")).Invoke(host.AddIn, args);
                    if ((bool)args[2]) toggle.Checked = !toggle.Checked;
                    else if (items.SelectedItem is MItem item) item.Sensitivity = toggle.Checked ? OlSensitivity.olPrivate : OlSensitivity.olNormal;
                };
                ribbon.Controls.Add(toggle);
            }
            if ((string)root.Attribute("onLoad") is string onLoad)
            {
                var ui = new MRibbonUI();
                ui.Invalidated += () => { if (IsHandleCreated) BeginInvoke((Action)RefreshRibbon); else RefreshRibbon(); };
                host.Call(onLoad, ui);
            }
            RefreshRibbon();
        }

        static MRibbonControl Ctl(XElement e) => new MRibbonControl((string)e.Attribute("id"));

        object Callback(XElement e, string name) => (string)e.Attribute(name) is string method ? host.Call(method, Ctl(e)) : null;

        void RefreshRibbon()
        {
            foreach (Control c in ribbon.Controls)
            {
                if (!(c.Tag is XElement e)) continue;
                c.Text = (Callback(e, "getLabel") as string ?? (string)e.Attribute("label") ?? (string)e.Attribute("id")).Replace("&", "&&");
                c.Enabled = Callback(e, "getEnabled") as bool? ?? true;
                c.Visible = e.AncestorsAndSelf().All(x => Callback(x, "getVisible") as bool? ?? (string)x.Attribute("visible") != "false");
            }
        }

        // Command bars: the menu bar's popups join the menu, the add-in's bars become toolbars;
        // a timer keeps caption, enabled and visible as the add-in sets them.
        void AddCommandBars()
        {
            foreach (MCommandBarControl c in host.App.Explorer.CommandBars.ActiveMenuBar.Controls) menu.Items.Add(Item(c, true));
            foreach (MCommandBar bar in host.App.Explorer.CommandBars.List.Where(b => b.Id == 1))
            {
                var strip = new ToolStrip { Tag = bar };
                foreach (MCommandBarControl c in bar.Controls) strip.Items.Add(Item(c, false));
                Controls.Add(strip);
            }
            menu.SendToBack(); // the menu stays above the toolbars
            var timer = new Timer { Interval = 500, Enabled = true };
            timer.Tick += (s, e) =>
            {
                foreach (var t in shown)
                {
                    t.Item1.Text = t.Item2.Caption;
                    t.Item1.Enabled = t.Item2.Enabled;
                    t.Item1.Available = t.Item2.Visible;
                }
                foreach (ToolStrip strip in Controls.OfType<ToolStrip>().Where(x => x.Tag is MCommandBar)) strip.Visible = ((MCommandBar)strip.Tag).Visible;
            };
        }

        ToolStripItem Item(MCommandBarControl c, bool inMenu)
        {
            ToolStripItem item = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            if (c is MCommandBarPopup popup)
                foreach (MCommandBarControl child in popup.Controls) ((ToolStripMenuItem)item).DropDownItems.Add(Item(child, true));
            else
                item.Click += (s, e) => ((MCommandBarButton)c).Execute();
            shown.Add(Tuple.Create(item, c));
            return item;
        }

        // Properties: the pages the add-in adds for the folder, each on a tab that is its site.
        void ShowProperties(MFolder folder)
        {
            MPropertyPages pages = host.App.Session.FireOptionsPagesAdd(folder);
            using (var sheet = new Form { Text = folder.Name + " Properties", Size = new Size(560, 560), StartPosition = FormStartPosition.CenterParent })
            {
                var tabs = new TabControl { Dock = DockStyle.Fill };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
                var apply = new Button { Text = "Apply", Enabled = false };
                // Each page tells its site when it is changed or applied (the site's StatusChange
                // below), so a page whose Apply was refused keeps Apply enabled.
                Action applyAll = () => { foreach (PropertyPage page in pages.List) if (page.Dirty) page.Apply(); };
                apply.Click += (s, e) => applyAll();
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.AddRange(new Control[] { apply, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }, ok });
                tabs.TabPages.Add(new TabPage("General") { Controls = { new Label { Text = folder.FullFolderPath, AutoSize = true, Location = new Point(10, 10) } } });
                for (int i = 0; i < pages.Count; i++)
                {
                    var site = new PageSite { Text = pages.Titles[i] };
                    site.StatusChange += () => apply.Enabled = pages.List.OfType<PropertyPage>().Any(p => p.Dirty);
                    ((Control)pages.List[i]).Dock = DockStyle.Fill;
                    site.Controls.Add((Control)pages.List[i]);
                    tabs.TabPages.Add(site);
                }
                sheet.Controls.Add(tabs);
                sheet.Controls.Add(buttons);
                sheet.AcceptButton = ok;
                if (sheet.ShowDialog(this) == DialogResult.OK) applyAll();
            }
        }

        class PageSite : TabPage, PropertyPageSite
        {
            public event Action StatusChange;
            public void OnStatusChange() => StatusChange?.Invoke();
        }
    }

    // An item's window: Save raises the item's Write, Close its Close. Appointments and tasks have
    // Outlook's recurrence choices, mails its "Delete after sending".
    class Inspector : Form
    {
        public Inspector(MApplication app, MInspector inspector)
        {
            var item = (MItem)inspector.CurrentItem;
            Text = inspector.Caption + " - Inspector";
            Size = new Size(420, 160);
            var subject = new TextBox { Text = item.Subject, Dock = DockStyle.Top };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            var recurrence = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top, Items = { "No recurrence", "Weekly", "Every weekday", "Regenerating" } };
            if (item is MAppointmentItem || item is MTaskItem)
            {
                recurrence.SelectedIndex = item.Pattern == null ? 0 : item.Pattern.Regenerate ? 3 : item.Pattern.Interval == 0 ? 2 : 1;
                Controls.Add(recurrence);
            }
            if (item is MMailItem mail)
            {
                var deleteAfter = new CheckBox { Text = "Delete after sending", Checked = mail.DeleteAfterSubmit, Dock = DockStyle.Top };
                deleteAfter.CheckedChanged += (s, e) => { mail.DeleteAfterSubmit = deleteAfter.Checked; deleteAfter.Checked = mail.DeleteAfterSubmit; };
                Controls.Add(deleteAfter);
            }
            var save = new Button { Text = "Save" };
            save.Click += (s, e) =>
            {
                item.Subject = subject.Text;
                if (recurrence.Parent != null) Recur(item, recurrence.SelectedIndex);
                item.Save();
            };
            var close = new Button { Text = "Close" };
            close.Click += (s, e) => Close();
            buttons.Controls.AddRange(new Control[] { save, close });
            Controls.Add(subject);
            Controls.Add(buttons);
            FormClosing += (s, e) =>
            {
                if (!app.Inspectors.List.Contains(inspector)) return;
                inspector.CloseWindow(OlInspectorClose.olDiscard);
                e.Cancel = app.Inspectors.List.Contains(inspector);
            };
        }

        // The choice through the item's pattern: weekly on Mondays, every weekday (weekly with
        // interval 0, Monday to Friday), or regenerating.
        static void Recur(MItem item, int choice)
        {
            if (choice == 0) { item.Pattern = null; return; }
            var pattern = (MRecurrencePattern)item.GetRecurrencePattern();
            pattern.Interval = choice == 2 ? 0 : 1;
            pattern.DayOfWeekMask = choice == 2 ? OlDaysOfWeek.olMonday | OlDaysOfWeek.olTuesday | OlDaysOfWeek.olWednesday | OlDaysOfWeek.olThursday | OlDaysOfWeek.olFriday : OlDaysOfWeek.olMonday;
            pattern.Regenerate = choice == 3;
        }
    }
}
