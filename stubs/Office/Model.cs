// Stand-in for the mail client behind the object model: the interfaces of Outlook.cs and Core.cs
// kept in memory (folders with entry ids, items, the events they raise, command bars, the COM
// add-ins list) for the host stand-in and the tests. Items and folders offer their events
// through connection points, as the add-in's own event providers expect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OfficeModel
{
    // A collection as the object model has them: 1-based, or looked up by name.
    public class MList<T> : IEnumerable where T : class
    {
        public readonly List<T> List = new List<T>();
        readonly Func<T, string> key;
        public MList(Func<T, string> key = null) { this.key = key; }
        public int Count => List.Count;
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException in this stub, where Outlook
        /// raises a COMException.
        /// </summary>
        public T this[object Index] => Index is string s ? List.FirstOrDefault(x => key?.Invoke(x) == s) ?? throw MNameSpace.NotFound() : List[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => List.GetEnumerator();
        protected static bool Given(object o) => o != null && !(o is Missing);
    }

    // Connection points of an item or folder. Fire calls the method of that name on every advised
    // sink, late-bound as a dispinterface call is, and returns the last argument when it is the
    // Cancel flag.
    public class MConnectable : IConnectionPointContainer
    {
        readonly Dictionary<Guid, ConnectionPoint> points = new Dictionary<Guid, ConnectionPoint>();
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (!points.TryGetValue(riid, out var cp)) points[riid] = cp = new ConnectionPoint(this, riid);
            ppCP = cp;
        }
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();
        public bool Fire(string name, params object[] args)
        {
            // Sinks are called by the .NET name of their method, not by DISPID as a COM event
            // source calls them, so a sink whose method is named otherwise is never reached.
            foreach (var sink in points.Values.SelectMany(p => p.Sinks.Values).ToList())
                sink.GetType().GetMethod(name)?.Invoke(sink, args);
            return args.Length > 0 && args[args.Length - 1] is bool cancel && cancel;
        }

        class ConnectionPoint : IConnectionPoint
        {
            readonly IConnectionPointContainer owner; readonly Guid iid; int cookie;
            public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            public ConnectionPoint(IConnectionPointContainer owner, Guid iid) { this.owner = owner; this.iid = iid; }
            public void Advise(object pUnkSink, out int pdwCookie) => Sinks[pdwCookie = ++cookie] = pUnkSink;
            public void Unadvise(int dwCookie) => Sinks.Remove(dwCookie);
            public void GetConnectionInterface(out Guid pIID) => pIID = iid;
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => ppCPC = owner;
            public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
        }
    }

    public class MApplication : Microsoft.Office.Interop.Outlook.Application
    {
        // Files written by SaveAs/SaveAsFile, by full path, for CreateItemFromTemplate.
        public static readonly Dictionary<string, object> Files = new Dictionary<string, object>();
        public MApplication(string version = "16.0.0.0") { Version = version; Session = new MNameSpace(this); Explorer = new MExplorer(this); }
        public string Name => "Outlook";
        public string Version { get; }
        public string ProductCode { get; set; } = "{00000000-0000-0000-0000-000000000000}";
        public MNameSpace Session { get; }
        NameSpace _Application.Session => Session;
        public MExplorer Explorer { get; }
        public MInspectors Inspectors { get; } = new MInspectors();
        Inspectors _Application.Inspectors => Inspectors;
        public MCOMAddIns COMAddIns { get; } = new MCOMAddIns();
        COMAddIns _Application.COMAddIns => COMAddIns;
        public MLanguageSettings LanguageSettings { get; } = new MLanguageSettings();
        LanguageSettings _Application.LanguageSettings => LanguageSettings;
        /// <summary>
        /// Type is ignored in this stub; Outlook accepts only "MAPI".
        /// </summary>
        public NameSpace GetNamespace(string Type) => Session;
        public Explorer ActiveExplorer() => Explorer;
        public object ActiveWindow() => (object)Inspectors.List.LastOrDefault() ?? Explorer;
        public object CreateItem(OlItemType ItemType) => MItem.Create(ItemType, Session.DefaultFor(ItemType));
        /// <summary>
        /// No file is read here. Only a path written by this stub's SaveAs or SaveAsFile gives an
        /// item, and it is the same object each time, where Outlook opens the file and makes a new
        /// item.
        /// </summary>
        public object CreateItemFromTemplate(string TemplatePath, object InFolder = null) =>
            Files.TryGetValue(Path.GetFullPath(TemplatePath), out var item) ? item : throw MNameSpace.NotFound();
        public event Action QuitRequested;
        public void Quit() => QuitRequested?.Invoke();
    }

    public class MNameSpace : NameSpace
    {
        public readonly MApplication App;
        // What GetDefaultFolder answers; the host fills it.
        public readonly Dictionary<OlDefaultFolders, MFolder> Defaults = new Dictionary<OlDefaultFolders, MFolder>();
        public MNameSpace(MApplication app) { App = app; Folders = new MFolders(this); }
        public MFolders Folders { get; }
        Folders _NameSpace.Folders => Folders;
        public bool Offline { get; set; }
        public MRecipient CurrentUser { get; set; } = new MRecipient("User");
        Recipient _NameSpace.CurrentUser => CurrentUser;
        public MAddressLists AddressLists { get; } = new MAddressLists();
        AddressLists _NameSpace.AddressLists => AddressLists;
        public IEnumerable<MFolder> AllFolders => Folders.List.SelectMany(f => f.Tree);
        public MFolder Bin => Defaults.TryGetValue(OlDefaultFolders.olFolderDeletedItems, out var f) ? f : null;
        internal MFolder DefaultFor(OlItemType t) => Defaults.TryGetValue(new[] { OlDefaultFolders.olFolderDrafts, OlDefaultFolders.olFolderCalendar,
            OlDefaultFolders.olFolderContacts, OlDefaultFolders.olFolderTasks }[(int)t], out var f) ? f : null;
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => Defaults.TryGetValue(FolderType, out var f) ? f : throw NotFound();
        public MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null) =>
            AllFolders.FirstOrDefault(f => f.EntryID == EntryIDFolder) ?? throw NotFound();
        public object GetItemFromID(string EntryIDItem, object EntryIDStore = null) =>
            AllFolders.SelectMany(f => f.Items.List).FirstOrDefault(i => i.EntryID == EntryIDItem) ?? throw NotFound();
        public event NameSpaceEvents_OptionsPagesAddEventHandler OptionsPagesAdd;
        // A folder's Properties: collects the pages the add-in adds.
        public MPropertyPages FireOptionsPagesAdd(MFolder folder) { var pages = new MPropertyPages(); OptionsPagesAdd?.Invoke(pages, folder); return pages; }
        public static string NewID() => "00000000" + Guid.NewGuid().ToString("N").ToUpperInvariant();
        internal static COMException NotFound() => new COMException("The operation failed. An object could not be found.", unchecked((int)0x8004010F));
    }

    public class MFolder : MConnectable, MAPIFolder
    {
        public readonly MNameSpace NS;
        public OlItemType ItemType;
        public MFolder(object parent, string name, OlItemType type)
        {
            Parent = parent; NS = parent as MNameSpace ?? ((MFolder)parent).NS; Name = name; ItemType = type;
            StoreID = (parent as MFolder)?.StoreID ?? MNameSpace.NewID(); Folders = new MFolders(this); Items = new MItems(this); MAPIOBJECT = this;
        }
        public object Parent { get; private set; }
        public string EntryID { get; set; } = MNameSpace.NewID();
        public string StoreID { get; }
        public string Name { get; set; }
        public string FullFolderPath => (Parent is MFolder p ? p.FullFolderPath : "\\") + "\\" + Name;
        public string DefaultMessageClass => new[] { "IPM.Note", "IPM.Appointment", "IPM.Contact", "IPM.Task" }[(int)ItemType];
        public MFolders Folders { get; }
        Folders MAPIFolder.Folders => Folders;
        public MItems Items { get; }
        Items MAPIFolder.Items => Items;
        // What MAPI calls on the folder receive; the folder itself unless the host sets it.
        public object MAPIOBJECT { get; set; }
        public IEnumerable<MFolder> Tree => Folders.List.SelectMany(f => f.Tree).Prepend(this);
        MFolders Siblings => (Parent as MFolder)?.Folders ?? NS.Folders;
        // BeforeFolderMove first (Cancel stops it), then FolderRemove and FolderAdd.
        public void MoveTo(MAPIFolder DestinationFolder)
        {
            var to = (MFolder)DestinationFolder;
            if (Fire("BeforeFolderMove", to, false)) return;
            Siblings.Remove(this); Parent = to; to.Folders.Insert(this);
        }
        // Moves the folder to Deleted Items; deletes it for good when it is there already.
        public void Delete()
        {
            var bin = NS.Bin;
            if (bin != null && !bin.Tree.Contains(this)) MoveTo(bin);
            else if (!Fire("BeforeFolderMove", null, false)) Siblings.Remove(this);
        }
    }

    public class MFolders : MList<MFolder>, Folders
    {
        readonly object owner;
        public MFolders(object owner) : base(f => f.Name) { this.owner = owner; }
        MAPIFolder _Folders.this[object Index] => this[Index];
        // A new folder; Type (an OlDefaultFolders) chooses its items, else the parent's.
        public MFolder Add(string Name, object Type = null)
        {
            var t = !(Type is OlDefaultFolders d) ? (owner as MFolder)?.ItemType ?? OlItemType.olMailItem
                : d == OlDefaultFolders.olFolderCalendar ? OlItemType.olAppointmentItem : d == OlDefaultFolders.olFolderContacts ? OlItemType.olContactItem
                : d == OlDefaultFolders.olFolderTasks ? OlItemType.olTaskItem : OlItemType.olMailItem;
            var f = new MFolder(owner, Name, t); Insert(f); return f;
        }
        internal void Insert(MFolder f) { List.Add(f); FolderAdd?.Invoke(f); }
        internal void Remove(MFolder f) { List.Remove(f); FolderRemove?.Invoke(); }
        public event FoldersEvents_FolderAddEventHandler FolderAdd;
        public event FoldersEvents_FolderRemoveEventHandler FolderRemove;
    }

    public class MItems : MList<MItem>, Items
    {
        readonly MFolder folder;
        public MItems(MFolder folder) { this.folder = folder; }
        // A new unsaved item of this folder; Save puts it in.
        public object Add(object Type = null) => MItem.Create(Type is OlItemType t ? t : folder.ItemType, folder);
    }

    // What the item types share. Property changes raise PropertyChange, Save raises Write.
    public abstract class MItem : MConnectable
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        protected T Get<T>([CallerMemberName] string name = null) => props.TryGetValue(name, out var v) ? (T)v : default(T);
        protected void Set(object value, [CallerMemberName] string name = null) { props[name] = value; Fire("PropertyChange", name); }
        public static MItem Create(OlItemType type, MFolder folder)
        {
            MItem item = type == OlItemType.olAppointmentItem ? new MAppointmentItem() : type == OlItemType.olContactItem ? new MContactItem()
                : type == OlItemType.olTaskItem ? (MItem)new MTaskItem() : new MMailItem();
            item.Parent = folder; return item;
        }
        public object Parent { get; internal set; }
        public MFolder Folder => Parent as MFolder;
        public string EntryID { get; set; } = "";
        public string Subject { get => Get<string>(); set => Set(value); }
        public OlSensitivity Sensitivity { get => Get<OlSensitivity>(); set => Set(value); }
        public MRecipients Recipients { get; } = new MRecipients();
        public MRecurrencePattern Pattern;
        public bool IsRecurring => Pattern != null;
        public RecurrencePattern GetRecurrencePattern() => Pattern ?? (Pattern = new MRecurrencePattern());
        public void Save()
        {
            if (Fire("Write", false)) return;
            if (EntryID == "") EntryID = MNameSpace.NewID();
            if (Folder != null && !Folder.Items.List.Contains(this)) Folder.Items.List.Add(this);
        }
        // Opens an inspector: NewInspector.
        public void Display(object Modal = null) => Folder.NS.App.Inspectors.Open(this);
        public void Close(OlInspectorClose SaveMode)
        {
            var window = Folder?.NS.App.Inspectors.List.FirstOrDefault(i => i.CurrentItem == this);
            if (window != null) window.CloseWindow(SaveMode);
            else if (!Fire("Close", false) && SaveMode == OlInspectorClose.olSave) Save();
        }
        // BeforeItemMove on the folder it leaves (Cancel stops it).
        public void Move(MFolder to)
        {
            if (Folder.Fire("BeforeItemMove", this, to, false)) return;
            Folder.Items.List.Remove(this); Parent = to; to.Items.List.Add(this);
        }
        // BeforeDelete, then a move to Deleted Items, or out for good from there.
        public void Delete()
        {
            var bin = Folder.NS.Bin;
            if (Fire("BeforeDelete", this, false)) return;
            if (bin != null && bin != Folder) Move(bin);
            else if (!Folder.Fire("BeforeItemMove", this, null, false)) Folder.Items.List.Remove(this);
        }
    }

    public class MMailItem : MItem, MailItem
    {
        public string Body { get => Get<string>(); set => Set(value); }
        public string To { get => Get<string>(); set => Set(value); }
        public OlBodyFormat BodyFormat { get => Get<OlBodyFormat>(); set => Set(value); }
        public bool DeleteAfterSubmit { get => Get<bool>(); set => Set(value); }
        public string SentOnBehalfOfName { get => Get<string>() ?? ""; set => Set(value); }
        public MAttachments Attachments { get; } = new MAttachments();
        Attachments _MailItem.Attachments => Attachments;
        public MUserProperties UserProperties { get; } = new MUserProperties();
        UserProperties _MailItem.UserProperties => UserProperties;
        /// <summary>
        /// Type is ignored. The file holds only the subject and body as text, where Outlook writes
        /// the format Type asks for, a .msg file by default.
        /// </summary>
        public void SaveAs(string Path, object Type = null)
        {
            File.WriteAllText(Path, Subject + "\r\n\r\n" + Body);
            MApplication.Files[System.IO.Path.GetFullPath(Path)] = this;
        }
    }

    public class MAppointmentItem : MItem, AppointmentItem
    {
        public OlRecurrenceState RecurrenceState => IsRecurring ? OlRecurrenceState.olApptMaster : OlRecurrenceState.olApptNotRecurring;
        public OlMeetingStatus MeetingStatus { get => Get<OlMeetingStatus>(); set => Set(value); }
        Recipients _AppointmentItem.Recipients => Recipients;
    }

    public class MTaskItem : MItem, TaskItem
    {
        Recipients _TaskItem.Recipients => Recipients;
    }

    public class MContactItem : MItem, ContactItem
    {
        public string FileAs { get => Get<string>(); set => Set(value); }
        // A new mail with the contact as a vCard attachment.
        public MailItem ForwardAsVcard()
        {
            var mail = new MMailItem { Parent = Parent, Subject = FileAs };
            mail.Attachments.List.Add(new MAttachment { DisplayName = FileAs + ".vcf",
                Data = Encoding.UTF8.GetBytes("BEGIN:VCARD\r\nVERSION:2.1\r\nN:" + FileAs + "\r\nFN:" + FileAs + "\r\nEND:VCARD\r\n") });
            return mail;
        }
    }

    public class MRecurrencePattern : RecurrencePattern
    {
        public OlRecurrenceType RecurrenceType { get; set; } = OlRecurrenceType.olRecursWeekly;
        public int Interval { get; set; } = 1;
        public OlDaysOfWeek DayOfWeekMask { get; set; }
        public bool Regenerate { get; set; }
    }

    public class MAttachments : MList<MAttachment>, Attachments
    {
        public MAttachments() : base(a => a.DisplayName) { }
        Attachment Attachments.this[object Index] => this[Index];
        // Source is a file path (its content is copied) or an item to embed.
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            var a = Source is string path
                ? new MAttachment { Data = File.ReadAllBytes(path), DisplayName = Path.GetFileName(path) }
                : new MAttachment { Item = Source, Type = OlAttachmentType.olEmbeddeditem, DisplayName = (Source as MItem)?.Subject };
            if (Given(DisplayName)) a.DisplayName = (string)DisplayName;
            List.Add(a); return a;
        }
    }

    public class MAttachment : Attachment
    {
        public string DisplayName; public byte[] Data; public object Item;
        public OlAttachmentType Type { get; set; } = OlAttachmentType.olByValue;
        public void SaveAsFile(string Path)
        {
            File.WriteAllBytes(Path, Data ?? new byte[0]);
            if (Item != null) MApplication.Files[System.IO.Path.GetFullPath(Path)] = Item;
        }
    }

    public class MRecipients : MList<MRecipient>, Recipients
    {
        public MRecipients() : base(r => r.Name) { }
        Recipient Recipients.this[object Index] => this[Index];
        public MRecipient Add(string name) { var r = new MRecipient(name); List.Add(r); return r; }
    }

    public class MRecipient : Recipient
    {
        public MRecipient(string name) { Name = name; }
        public string Name { get; set; }
        public string EntryID { get; set; }
        public MAddressEntry AddressEntry { get; set; }
        AddressEntry Recipient.AddressEntry => AddressEntry;
    }

    public class MUserProperties : MList<MUserProperty>, UserProperties
    {
        public MUserProperties() : base(p => p.Name) { }
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        { var p = new MUserProperty { Name = Name }; List.Add(p); return p; }
        public UserProperty Find(string Name, object Custom = null) => List.FirstOrDefault(p => p.Name == Name);
    }

    public class MUserProperty : UserProperty { public string Name { get; set; } }

    public class MAddressLists : MList<MAddressList>, AddressLists { public MAddressLists() : base(l => l.Name) { } }

    public class MAddressList : AddressList
    {
        public string Name { get; set; }
        public string ID { get; set; } = MNameSpace.NewID();
        public MAddressEntries AddressEntries { get; } = new MAddressEntries();
        AddressEntries AddressList.AddressEntries => AddressEntries;
    }

    public class MAddressEntries : MList<MAddressEntry>, AddressEntries
    {
        public MAddressEntries() : base(e => e.Name) { }
        AddressEntry AddressEntries.this[object Index] => this[Index];
    }

    public class MAddressEntry : AddressEntry
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string ID { get; set; } = MNameSpace.NewID();
        public OlDisplayType DisplayType { get; set; }
        // A distribution list's members; null for a user.
        public MAddressEntries Members { get; set; }
        AddressEntries AddressEntry.Members => Members;
    }

    public class MSelection : MList<object>, Selection { }

    public class MExplorer : Explorer
    {
        MAPIFolder current;
        public MExplorer(MApplication app) { CommandBars = new MCommandBars(app); }
        // The window title the add-in looks its window up by.
        public string Caption { get; set; } = "Outlook";
        public MCommandBars CommandBars { get; }
        CommandBars _Explorer.CommandBars => CommandBars;
        // Setting it raises FolderSwitch.
        public MAPIFolder CurrentFolder { get => current; set { current = value; FolderSwitch?.Invoke(); } }
        public MSelection Selection { get; } = new MSelection();
        Selection _Explorer.Selection => Selection;
        public event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
        public event ExplorerEvents_10_CloseEventHandler Close;
        public void FireClose() => Close?.Invoke();
    }

    public class MInspectors : MList<MInspector>, Inspectors
    {
        public event InspectorsEvents_NewInspectorEventHandler NewInspector;
        public MInspector Open(object item) { var i = new MInspector(this, item); List.Add(i); NewInspector?.Invoke(i); return i; }
    }

    public class MInspector : Inspector
    {
        readonly MInspectors owner;
        public MInspector(MInspectors owner, object item) { this.owner = owner; CurrentItem = item; }
        public object CurrentItem { get; }
        public string Caption => (CurrentItem as MItem)?.Subject ?? "";
        public event InspectorEvents_10_CloseEventHandler Close;
        // The item's Close (Cancel keeps the window), saving for olSave, then Close.
        public void CloseWindow(OlInspectorClose mode)
        {
            var item = CurrentItem as MItem;
            if (item != null && item.Fire("Close", false)) return;
            if (mode == OlInspectorClose.olSave) item?.Save();
            owner.List.Remove(this); Close?.Invoke();
        }
    }

    public class MCOMAddIns : MList<MCOMAddIn>, COMAddIns
    {
        public MCOMAddIns() : base(a => a.ProgId) { }
        public COMAddIn Item(ref object Index) => this[Index];
        public MCOMAddIn Add(string progId, string guid, bool connect = true)
        { var a = new MCOMAddIn { ProgId = progId, Guid = guid, Connect = connect }; List.Add(a); return a; }
    }

    public class MCOMAddIn : COMAddIn
    {
        public string Guid { get; set; }
        public string ProgId { get; set; }
        public bool Connect { get; set; }
        public object Object { get; set; }
    }

    public class MLanguageSettings : LanguageSettings
    {
        public int LCID = 1033;
        /// <summary>
        /// Every Id gives the same LCID in this stub, while Office can answer differently for the
        /// install language and the user interface language.
        /// </summary>
        public int get_LanguageID(MsoAppLanguageID Id) => LCID;
    }

    public class MCommandBars : MList<MCommandBar>, CommandBars
    {
        readonly object app;
        public MCommandBars(object app) : base(b => b.Name)
        {
            this.app = app;
            List.Add(ActiveMenuBar = new MCommandBar(app, "Menu Bar", 0) { Position = MsoBarPosition.msoBarMenuBar, Visible = true });
        }
        public MCommandBar ActiveMenuBar { get; }
        CommandBar CommandBars.ActiveMenuBar => ActiveMenuBar;
        // A custom bar (Id 1), hidden until made visible.
        public CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null)
        {
            var bar = new MCommandBar(app, Given(Name) ? (string)Name : "Custom " + Count, 1)
                { Position = Position is MsoBarPosition p ? p : MsoBarPosition.msoBarTop };
            List.Add(bar); return bar;
        }
    }

    public class MCommandBar : CommandBar
    {
        public MCommandBar(object app, string name, int id) { Name = name; Id = id; Controls = new MCommandBarControls(app); }
        public int Id { get; }
        public string Name { get; }
        public bool Visible { get; set; }
        public MsoBarPosition Position { get; set; }
        public int RowIndex { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public MCommandBarControls Controls { get; }
        CommandBarControls CommandBar.Controls => Controls;
        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null, object Recursive = null) =>
            Controls.Find(Type, Id, Tag, Visible is true, Recursive is true);
    }

    public class MCommandBarControls : MList<MCommandBarControl>, CommandBarControls
    {
        readonly object app;
        public MCommandBarControls(object app) : base(c => c.Caption) { this.app = app; }
        // A popup for msoControlPopup, else a button; Before is the 1-based place.
        public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            var c = Type is MsoControlType.msoControlPopup ? new MCommandBarPopup(app) : (MCommandBarControl)new MCommandBarButton(app);
            c.Owner = this; c.Id = Given(Id) ? Convert.ToInt32(Id) : 1;
            List.Insert(Given(Before) ? Math.Min(Math.Max(Convert.ToInt32(Before) - 1, 0), Count) : Count, c);
            return c;
        }
        internal MCommandBarControl Find(object type, object id, object tag, bool visible, bool recursive)
        {
            foreach (var c in List)
            {
                if ((!Given(type) || c.Type.Equals(type)) && (!Given(id) || c.Id == Convert.ToInt32(id)) && (!Given(tag) || c.Tag == (string)tag) && (!visible || c.Visible))
                    return c;
                if (recursive && c is MCommandBarPopup p && p.Controls.Find(type, id, tag, visible, true) is MCommandBarControl found)
                    return found;
            }
            return null;
        }
    }

    public class MCommandBarControl : CommandBarControl
    {
        internal MCommandBarControls Owner;
        public MCommandBarControl(object app, MsoControlType type) { Application = app; Type = type; }
        public object Application { get; }
        public MsoControlType Type { get; }
        public int Id { get; internal set; }
        public string Caption { get; set; }
        public string Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public void Delete(object Temporary = null) => Owner.List.Remove(this);
    }

    public class MCommandBarPopup : MCommandBarControl, CommandBarPopup
    {
        public MCommandBarPopup(object app) : base(app, MsoControlType.msoControlPopup) { Controls = new MCommandBarControls(app); }
        public MCommandBarControls Controls { get; }
        CommandBarControls CommandBarPopup.Controls => Controls;
    }

    public class MCommandBarButton : MCommandBarControl, CommandBarButton
    {
        public MCommandBarButton(object app) : base(app, MsoControlType.msoControlButton) { }
        public MsoButtonStyle Style { get; set; }
        public int FaceId { get; set; }
        public stdole.IPictureDisp Picture { get; set; }
        public stdole.IPictureDisp Mask { get; set; }
        public event _CommandBarButtonEvents_ClickEventHandler Click;
        // A user's click: raises Click.
        public void Execute() { bool cancel = false; Click?.Invoke(this, ref cancel); }
    }

    public class MRibbonControl : IRibbonControl { public MRibbonControl(string id) { Id = id; } public string Id { get; } }

    public class MRibbonUI : IRibbonUI { public event Action Invalidated; public void Invalidate() => Invalidated?.Invoke(); }

    public class MPropertyPages : MList<object>, PropertyPages
    {
        public readonly List<string> Titles = new List<string>();
        public void Add(object Page, string Title) { List.Add(Page); Titles.Add(Title); }
    }

    public class MPropertyPageSite : PropertyPageSite { public event Action StatusChange; public void OnStatusChange() => StatusChange?.Invoke(); }
}
