// Stand-in for the native sync provider (the SYTENOR message store): its IOXSync, IOXSimpleFolder
// and IOXSimpleMessage, kept in memory. It holds the profile's settings, SyncOn, the properties
// the add-in reads on the host's folders (server id, type, permissions, own rights,
// capabilities), maps entry ids to UUIDs and records the Resync*/SheduleSync calls in its log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using OfficeModel;
using SYTENOR;

namespace OutlookHost
{
    public class Provider : IOXSync
    {
        public const uint PR_ENTRY_ID = 0x0FFF0102, PR_PARENT_ENTRYID = 0x0E090102, PR_DISPLAY_NAME = 0x3001001F, PR_CONTAINER_CLASS = 0x3613001F, PR_CREATOR_ENTRYID = 0x3FF90102;
        public const uint PR_OXFOLDER_ID = 0x6701001F, PR_OXFOLDER_PERMISSIONS = 0x6702001F, PR_OXFOLDER_OWN_RIGHTS = 0x67030003,
            PR_OXFOLDER_TYPE = 0x67040003, PR_OXFOLDER_CAPABILITES = 0x67050003;

        public string Profile, ServiceID, ServerURL, User, Password;
        public int UserID, SyncOn = 1;
        public readonly List<string> Log = new List<string>();
        public event Action<string> Logged;
        public readonly MNameSpace NameSpace;
        // Properties set on folders and messages, by entry id.
        readonly Dictionary<string, Dictionary<uint, object>> props = new Dictionary<string, Dictionary<uint, object>>();
        readonly Dictionary<string, string> uuids = new Dictionary<string, string>();

        public Provider(MNameSpace ns) { NameSpace = ns; }

        internal static COMException NotFound() => new COMException("MAPI_E_NOT_FOUND", unchecked((int)0x8004010F));

        void Record(string call) { lock (Log) Log.Add(call); Console.WriteLine("provider: " + call); Logged?.Invoke(call); }

        public Dictionary<uint, object> Props(string entryID) =>
            props.TryGetValue(entryID, out var p) ? p : props[entryID] = new Dictionary<uint, object>();

        /// <summary>A property of a folder or message: set ones first, then those the object itself has.</summary>
        public object Get(string entryID, uint tag)
        {
            if (Props(entryID).TryGetValue(tag, out var value)) return value;
            var folder = NameSpace.AllFolders.FirstOrDefault(f => f.EntryID == entryID);
            if (folder == null) throw NotFound();
            switch (tag)
            {
                case PR_ENTRY_ID: return entryID;
                case PR_PARENT_ENTRYID: return (folder.Parent as MFolder)?.EntryID ?? entryID;
                case PR_DISPLAY_NAME: return folder.Name;
                case PR_CONTAINER_CLASS: return folder.DefaultMessageClass.Replace("IPM", "IPF");
                default: throw NotFound();
            }
        }

        public void GetProfile(out string s) => s = Profile;
        public void GetServerURL(out string s) => s = ServerURL;
        public void GetUser(out string s) => s = User;
        public void GetPassword(out string s) => s = Password;
        public void SetPassword(string s) => Password = s;
        public void GetUserID(out int id) => id = UserID;
        public void SetSyncOn(int on) { SyncOn = on; Record("SetSyncOn(" + on + ")"); }
        public void GetSyncOn(out int on) => on = SyncOn;
        public void SheduleSync(string entryID) => Record("SheduleSync(" + entryID + ")");
        public void NotifyShutdown() => Record("NotifyShutdown()");
        public void ResyncResources() => Record("ResyncResources()");
        public void ResyncGroups() => Record("ResyncGroups()");
        public void ResyncFolder(string entryID, int subfolders) => Record("ResyncFolder(" + entryID + ", " + subfolders + ")");
        public void IsIgnoredFolder(string entryID, out int ignored) => ignored = 0;

        // Address book entry ids: the type and the server id as hex.
        public void OX2ABEID(OXABEIDTYPE type, uint oxid, out string hex) => hex = ((int)type).ToString("X8") + oxid.ToString("X8");
        public void ABEID2OX(string hex, out OXABEIDTYPE type, out uint oxid)
        {
            type = (OXABEIDTYPE)Convert.ToInt32(hex.Substring(0, 8), 16);
            oxid = Convert.ToUInt32(hex.Substring(8, 8), 16);
        }

        // Only the folders of this store sync.
        public void IsSyncableFolder(string entryID, out int syncable) => syncable = NameSpace.GetFolderFromID(entryID) is MFolder f && Props(f.EntryID).Count > 0 ? 1 : 0;

        public void OpenSimpleFolder(string entryID, uint flags, out IOXSimpleFolder folder) { NameSpace.GetFolderFromID(entryID); folder = new SimpleObject(this, entryID); }
        public void OpenSimpleMessage(string entryID, uint flags, out IOXSimpleMessage message) { NameSpace.GetItemFromID(entryID); message = new SimpleObject(this, entryID); }

        public void GetUUIDFromEID(string entryID, out string uuid)
        {
            if (!uuids.TryGetValue(entryID, out uuid)) uuids[entryID] = uuid = Guid.NewGuid().ToString();
        }
        public void GetFolderEIDFromUUID(string uuid, out string entryID) => entryID = uuids.FirstOrDefault(u => u.Value == uuid).Key ?? throw NotFound();
        public void GetMessageEIDFromUUID(string uuid, out string entryID) => GetFolderEIDFromUUID(uuid, out entryID);
    }

    /// <summary>A folder or message of the store, by entry id.</summary>
    public class SimpleObject : IOXSimpleFolder, IOXSimpleMessage
    {
        readonly Provider provider;
        public readonly string EntryID;
        public SimpleObject(Provider provider, string entryID) { this.provider = provider; EntryID = entryID; }
        public void GetIOXSync(out IOXSync sync) => sync = provider;
        public void GetLongProp(uint tag, out int val) => val = Convert.ToInt32(provider.Get(EntryID, tag));
        public void SetLongProp(uint tag, int val) => provider.Props(EntryID)[tag] = val;
        public void GetStringProp(uint tag, out string val) => val = (string)provider.Get(EntryID, tag);
        public void SetStringProp(uint tag, string val) => provider.Props(EntryID)[tag] = val;
        public void GetBinProp(uint tag, out string val) => val = (string)provider.Get(EntryID, tag);
        public void SetBinProp(uint tag, string val) => provider.Props(EntryID)[tag] = val;
        public void DeleteProp(uint tag) => provider.Props(EntryID).Remove(tag);
        // Deleted in the store, as the provider does: no move, so no BeforeItemMove.
        public void DeleteMessage(string entryID) { var item = (MItem)provider.NameSpace.GetItemFromID(entryID); item.Folder.Items.List.Remove(item); }
        public void MoveMessage(string entryID, string target) => ((MItem)provider.NameSpace.GetItemFromID(entryID)).Move((MFolder)provider.NameSpace.GetFolderFromID(target));
    }
}
