// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook): the interfaces,
// event delegates and enums with the members the add-in calls, shaped as the interop assembly
// shapes them (a coclass interface such as Explorer joins _Explorer and ExplorerEvents_10_Event).
// Enum values are the real ones. Model.cs implements the interfaces in memory.
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Unlike the interop assembly, these interfaces carry no ComImport or Guid attributes, so the
    /// objects behind them are plain .NET objects, and Marshal.ReleaseComObject throws
    /// ArgumentException on them rather than releasing anything.
    /// </summary>
    public interface _Application
    {
        string Name { get; }
        string Version { get; }
        string ProductCode { get; }
        NameSpace Session { get; }
        COMAddIns COMAddIns { get; }
        LanguageSettings LanguageSettings { get; }
        Inspectors Inspectors { get; }
        NameSpace GetNamespace(string Type);
        Explorer ActiveExplorer();
        object ActiveWindow();
        object CreateItem(OlItemType ItemType);
        object CreateItemFromTemplate(string TemplatePath, [Optional] object InFolder);
        void Quit();
    }
    public interface Application : _Application { }

    public delegate void NameSpaceEvents_OptionsPagesAddEventHandler(PropertyPages Pages, MAPIFolder Folder);
    public interface NameSpaceEvents_Event { event NameSpaceEvents_OptionsPagesAddEventHandler OptionsPagesAdd; }
    public interface _NameSpace
    {
        Folders Folders { get; }
        bool Offline { get; }
        Recipient CurrentUser { get; }
        AddressLists AddressLists { get; }
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
        MAPIFolder GetFolderFromID(string EntryIDFolder, [Optional] object EntryIDStore);
        object GetItemFromID(string EntryIDItem, [Optional] object EntryIDStore);
    }
    public interface NameSpace : _NameSpace, NameSpaceEvents_Event { }

    public delegate void ExplorerEvents_10_FolderSwitchEventHandler();
    public delegate void ExplorerEvents_10_CloseEventHandler();
    public interface ExplorerEvents_10_Event
    {
        event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
        event ExplorerEvents_10_CloseEventHandler Close;
    }
    public interface _Explorer
    {
        string Caption { get; }
        CommandBars CommandBars { get; }
        MAPIFolder CurrentFolder { get; set; }
        Selection Selection { get; }
    }
    public interface Explorer : _Explorer, ExplorerEvents_10_Event { }

    public delegate void InspectorEvents_10_CloseEventHandler();
    public interface InspectorEvents_10_Event { event InspectorEvents_10_CloseEventHandler Close; }
    public interface _Inspector { string Caption { get; } object CurrentItem { get; } }
    public interface Inspector : _Inspector, InspectorEvents_10_Event { }
    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);
    public interface InspectorsEvents_Event { event InspectorsEvents_NewInspectorEventHandler NewInspector; }
    public interface _Inspectors : IEnumerable { int Count { get; } }
    public interface Inspectors : _Inspectors, InspectorsEvents_Event { }

    public interface MAPIFolder
    {
        object Parent { get; }
        string EntryID { get; }
        string StoreID { get; }
        string Name { get; set; }
        string FullFolderPath { get; }
        string DefaultMessageClass { get; }
        Folders Folders { get; }
        Items Items { get; }
        object MAPIOBJECT { get; }
        void Delete();
        void MoveTo(MAPIFolder DestinationFolder);
    }
    public delegate void MAPIFolderEvents_12_BeforeFolderMoveEventHandler(MAPIFolder MoveTo, ref bool Cancel);
    public delegate void MAPIFolderEvents_12_BeforeItemMoveEventHandler(object Item, MAPIFolder MoveTo, ref bool Cancel);
    public interface MAPIFolderEvents_12_Event
    {
        event MAPIFolderEvents_12_BeforeFolderMoveEventHandler BeforeFolderMove;
        event MAPIFolderEvents_12_BeforeItemMoveEventHandler BeforeItemMove;
    }

    public delegate void FoldersEvents_FolderAddEventHandler(MAPIFolder Folder);
    public delegate void FoldersEvents_FolderRemoveEventHandler();
    public interface FoldersEvents_Event
    {
        event FoldersEvents_FolderAddEventHandler FolderAdd;
        event FoldersEvents_FolderRemoveEventHandler FolderRemove;
    }
    public interface _Folders : IEnumerable { int Count { get; } MAPIFolder this[object Index] { get; } }
    public interface Folders : _Folders, FoldersEvents_Event { }
    public interface _Items : IEnumerable { int Count { get; } object Add([Optional] object Type); }
    public interface Items : _Items { }
    public interface Selection : IEnumerable { int Count { get; } object this[object Index] { get; } }

    public interface _MailItem
    {
        object Parent { get; }
        string EntryID { get; }
        string Subject { get; set; }
        string Body { get; set; }
        string To { get; set; }
        OlBodyFormat BodyFormat { get; set; }
        bool DeleteAfterSubmit { get; set; }
        string SentOnBehalfOfName { get; }
        Attachments Attachments { get; }
        UserProperties UserProperties { get; }
        void Save();
        void SaveAs(string Path, [Optional] object Type);
        void Display([Optional] object Modal);
    }
    public interface MailItem : _MailItem { }
    public interface _AppointmentItem
    {
        object Parent { get; }
        string EntryID { get; }
        string Subject { get; }
        OlSensitivity Sensitivity { get; }
        bool IsRecurring { get; }
        OlRecurrenceState RecurrenceState { get; }
        OlMeetingStatus MeetingStatus { get; }
        Recipients Recipients { get; }
        RecurrencePattern GetRecurrencePattern();
        void Display([Optional] object Modal);
        void Close(OlInspectorClose SaveMode);
    }
    public interface AppointmentItem : _AppointmentItem { }
    public interface _TaskItem
    {
        object Parent { get; }
        string EntryID { get; }
        string Subject { get; }
        OlSensitivity Sensitivity { get; }
        bool IsRecurring { get; }
        Recipients Recipients { get; }
        RecurrencePattern GetRecurrencePattern();
        void Display([Optional] object Modal);
    }
    public interface TaskItem : _TaskItem { }
    public interface _ContactItem
    {
        object Parent { get; }
        string EntryID { get; }
        string FileAs { get; }
        MailItem ForwardAsVcard();
        void Display([Optional] object Modal);
    }
    public interface ContactItem : _ContactItem { }

    public interface RecurrencePattern
    {
        OlRecurrenceType RecurrenceType { get; }
        int Interval { get; }
        OlDaysOfWeek DayOfWeekMask { get; }
        bool Regenerate { get; }
    }
    public interface Attachments : IEnumerable
    {
        Attachment this[object Index] { get; }
        Attachment Add(object Source, [Optional] object Type, [Optional] object Position, [Optional] object DisplayName);
    }
    public interface Attachment { OlAttachmentType Type { get; } void SaveAsFile(string Path); }
    public interface Recipients : IEnumerable { int Count { get; } Recipient this[object Index] { get; } }
    public interface Recipient { string Name { get; } string EntryID { get; } AddressEntry AddressEntry { get; } }
    public interface UserProperties : IEnumerable
    {
        UserProperty Add(string Name, OlUserPropertyType Type, [Optional] object AddToFolderFields, [Optional] object DisplayFormat);
        UserProperty Find(string Name, [Optional] object Custom);
    }
    public interface UserProperty { string Name { get; } }
    public interface AddressLists : IEnumerable { int Count { get; } }
    public interface AddressList { string Name { get; } string ID { get; } AddressEntries AddressEntries { get; } }
    public interface AddressEntries : IEnumerable { int Count { get; } AddressEntry this[object Index] { get; } }
    public interface AddressEntry
    {
        string Name { get; }
        string Address { get; }
        string ID { get; }
        OlDisplayType DisplayType { get; }
        AddressEntries Members { get; }
    }

    public interface PropertyPage { void GetPageInfo(ref string HelpFile, ref int HelpContext); bool Dirty { get; } void Apply(); }
    public interface PropertyPageSite { void OnStatusChange(); }
    public interface PropertyPages : IEnumerable { void Add(object Page, string Title); }

    // The item events that the add-in's own ItemEvents_10_EventProviderEx offers over the item's
    // connection point.
    public delegate void ItemEvents_10_OpenEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_CustomActionEventHandler(object Action, object Response, ref bool Cancel);
    public delegate void ItemEvents_10_CustomPropertyChangeEventHandler(string Name);
    public delegate void ItemEvents_10_ForwardEventHandler(object Forward, ref bool Cancel);
    public delegate void ItemEvents_10_CloseEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_PropertyChangeEventHandler(string Name);
    public delegate void ItemEvents_10_ReadEventHandler();
    public delegate void ItemEvents_10_ReplyEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_10_ReplyAllEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_10_SendEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_WriteEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_BeforeCheckNamesEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_AttachmentAddEventHandler(Attachment Attachment);
    public delegate void ItemEvents_10_AttachmentReadEventHandler(Attachment Attachment);
    public delegate void ItemEvents_10_BeforeAttachmentSaveEventHandler(Attachment Attachment, ref bool Cancel);
    public delegate void ItemEvents_10_BeforeDeleteEventHandler(object Item, ref bool Cancel);
    public interface ItemEvents_10_Event
    {
        event ItemEvents_10_OpenEventHandler Open;
        event ItemEvents_10_CustomActionEventHandler CustomAction;
        event ItemEvents_10_CustomPropertyChangeEventHandler CustomPropertyChange;
        event ItemEvents_10_ForwardEventHandler Forward;
        event ItemEvents_10_CloseEventHandler Close;
        event ItemEvents_10_PropertyChangeEventHandler PropertyChange;
        event ItemEvents_10_ReadEventHandler Read;
        event ItemEvents_10_ReplyEventHandler Reply;
        event ItemEvents_10_ReplyAllEventHandler ReplyAll;
        event ItemEvents_10_SendEventHandler Send;
        event ItemEvents_10_WriteEventHandler Write;
        event ItemEvents_10_BeforeCheckNamesEventHandler BeforeCheckNames;
        event ItemEvents_10_AttachmentAddEventHandler AttachmentAdd;
        event ItemEvents_10_AttachmentReadEventHandler AttachmentRead;
        event ItemEvents_10_BeforeAttachmentSaveEventHandler BeforeAttachmentSave;
        event ItemEvents_10_BeforeDeleteEventHandler BeforeDelete;
    }

    /// <summary>
    /// Each enum here names only some of the real members. A real value that is not listed still
    /// casts to the enum but has no name, so ToString gives the bare number and Enum.IsDefined
    /// returns false.
    /// </summary>
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3 }
    public enum OlDefaultFolders { olFolderDeletedItems = 3, olFolderInbox = 6, olFolderCalendar = 9, olFolderContacts = 10, olFolderTasks = 13, olFolderDrafts = 16 }
    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }
    public enum OlAttachmentType { olByValue = 1, olEmbeddeditem = 5 }
    public enum OlSensitivity { olNormal = 0, olPersonal = 1, olPrivate = 2, olConfidential = 3 }
    public enum OlRecurrenceType { olRecursDaily = 0, olRecursWeekly = 1, olRecursMonthly = 2 }
    public enum OlDaysOfWeek { olSunday = 1, olMonday = 2, olTuesday = 4, olWednesday = 8, olThursday = 16, olFriday = 32, olSaturday = 64 }
    public enum OlRecurrenceState { olApptNotRecurring = 0, olApptMaster = 1 }
    public enum OlMeetingStatus { olNonMeeting = 0, olMeeting = 1, olMeetingCanceled = 5 }
    public enum OlDisplayType { olUser = 0, olDistList = 1 }
    public enum OlInspectorClose { olSave = 0, olDiscard = 1, olPromptForSave = 2 }
    public enum OlSaveAsType { olMSG = 3 }
    public enum OlUserPropertyType { olText = 1 }
}
