/*
 * Gives the add-in one shared view of Outlook's global address list. The list is found once among
 * the MAPI namespace's address lists and cached. On first use, a dictionary index of its entries
 * is built, keyed by lowercased entry ID. User and group lookups turn a numeric OX ID into an
 * address entry ID through ZenreNor.Globals.OXSync, try the index, and where allowed fall back to
 * a linear scan of the live entries. Both the list and the index are created lazily behind a
 * double-checked lock and are kept once set; most lookups log errors and report false or null
 * rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYTENOR;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace ZenneNor
{
    /// <summary>
    /// Singleton: the private constructor means the only instance is the one made in the static
    /// constructor and reached through Instance.
    /// </summary>
    public sealed class GlobalAddressBook
    {
        /// <summary>
        /// Snapshot of one entry taken while building the index, so index lookups need no further
        /// COM calls on the entry.
        /// </summary>
        private struct CacheEntry
        {
            public string EmailAddress;
            public string DisplayName;
            /// <summary>
            /// The 1-based position of the entry in AddressEntries when the index was built, the
            /// same numbering GetEntry(int) uses.
            /// </summary>
            public int AddressListIndex;
            public OlDisplayType DisplayType;
        }

        /// <summary>
        /// Compared against each address list's ID from the ninth character on; the list whose ID
        /// continues with this text is taken as the global address list.
        /// </summary>
        private const string ABENTRYUID = "A106C2C581964492A3CAC9DAF473A216";
        private static readonly GlobalAddressBook instance;

        private AddressList _addressList;
        private Dictionary<string, CacheEntry> _galIndex;

        static GlobalAddressBook()
        {
            instance = new GlobalAddressBook();
        }

        public static GlobalAddressBook Instance
        {
            get { return instance; }
        }

        private object locker = new object();

        private GlobalAddressBook() { }

        #region internal

        /// <summary>
        /// A null result from GetAddressList leaves _addressList unset, so every later access
        /// searches again until a list is found. The unlocked first check lets the common case skip
        /// the lock, and the second check inside the lock keeps two threads from both searching.
        /// </summary>
        private AddressList addressList
        {
            get
            {
                if (null != _addressList)
                {
                    return _addressList;
                }

                lock (this)
                {
                    if (null == _addressList)
                    {
                        _addressList = GetAddressList();
                    }
                }

                return _addressList;
            }
        }

        /// <summary>
        /// Built on first use with the same double-checked pattern; if BuildGALIndex returns null
        /// after an error, the field stays null and the next access tries the build again.
        /// </summary>
        private Dictionary<string, CacheEntry> galIndex
        {
            get
            {
                if (null != _galIndex)
                {
                    return _galIndex;
                }

                lock (this)
                {
                    if (null == _galIndex)
                    {
                        _galIndex = this.BuildGALIndex();
                    }
                }

                return _galIndex;
            }
        }

        /// <summary>
        /// Walks every entry of the global list once, in Outlook's 1-based order, copying name,
        /// address, display type and position into a dictionary keyed by lowercased entry ID.
        /// Returns an empty dictionary when no entries collection is available and null when any
        /// step throws.
        /// </summary>
        private Dictionary<string, CacheEntry> BuildGALIndex()
        {
            AddressEntries entries = null;
            AddressEntry entry = null;

            Dictionary<string, CacheEntry> index = null;
            try
            {
                Logger.Verbose("Building up GAL index...");

                entries = this.AddressEntries;

                if (null != entries)
                {
                    int count = entries.Count;
                    // Sized to the entry count so filling the dictionary does not make it grow.
                    index = new Dictionary<string, CacheEntry>(count);

                    for (int i = 1; i <= count; i++)
                    {
                        entry = entries[i];

                        CacheEntry indexEntry;

                        indexEntry.DisplayName = entry.Name;
                        indexEntry.EmailAddress = entry.Address;
                        indexEntry.AddressListIndex = i;
                        indexEntry.DisplayType = entry.DisplayType;
                        // Lowercased keys let lookups ignore case; when two entries share an ID
                        // the later one replaces the earlier, so the index can hold fewer items
                        // than Count.
                        index[entry.ID.ToLower()] = indexEntry;
                    }
                }
                else
                {
                    index = new Dictionary<string, CacheEntry>(0);
                }

                Logger.Info("Building GAL index finished, containing {0} indices.", index.Count);
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "Error building GAL index");
                index = null;
            }
            finally
            {
                // make sure we don't leak COM references here
                entry = null;
                // Dropping the locals, then forcing a collection and waiting for finalizers, lets
                // the runtime wrappers of the entries touched in the loop be finalized now instead
                // of at some later collection.
                entries = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            return index;
        }

        /// <summary>
        /// Case-insensitive index lookup by entry ID; both ref values stay untouched when the ID is
        /// missing. Reading galIndex here may trigger the one-time index build.
        /// </summary>
        private bool TryLookupEntry(string entryID, ref string emailAddress, ref string displayName)
        {
            CacheEntry cacheEntry;
            if (galIndex.TryGetValue(entryID.ToLower(), out cacheEntry))
            {
                emailAddress = cacheEntry.EmailAddress;
                displayName = cacheEntry.DisplayName;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Linear search of the index for the entry recorded at a given 1-based list position;
        /// returns the first match and leaves the ref values untouched otherwise.
        /// </summary>
        private bool TryLookupEntry(int addressListIndex, ref string emailAddress, ref string displayName)
        {
            foreach (CacheEntry entry in galIndex.Values)
            {
                if (entry.AddressListIndex == addressListIndex)
                {
                    emailAddress = entry.EmailAddress;
                    displayName = entry.DisplayName;
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Each read goes through addressList, so it throws ApplicationException whenever no global
        /// list could be found.
        /// </summary>
        public AddressEntries AddressEntries
        {
            get
            {
                if (null == addressList)
                {
                    throw new ApplicationException("Unable to access global address list.");
                }

                return addressList.AddressEntries;
            }
        }

        public int Count
        {
            get { return this.AddressEntries.Count; }
        }

        public string Name
        {
            get
            {
                if (null == addressList)
                {
                    throw new ApplicationException("Unable to access global address list.");
                }

                return addressList.Name;
            }
        }

        /// <summary>
        /// Returns null when the user is not in the list or the lookup fails; see GetEntry.
        /// </summary>
        public AddressEntry GetUserEntry(uint internalUserID)
        {
            return this.GetEntry(internalUserID, OXABEIDTYPE.OXABEID_USER);
        }

        /// <summary>
        /// Converts the OX ID and type into an address entry ID, then scans the live entries,
        /// comparing IDs without regard to case, and returns the first match. It does not use the
        /// index. Errors inside the try are logged and give null, but a missing OXSync interface
        /// throws before the try.
        /// </summary>
        private AddressEntry GetEntry(uint oxID, OXABEIDTYPE type)
        {
            if (null == ZenreNor.Globals.OXSync)
            {
                throw new ApplicationException("Unable to access OXSync interface.");
            }

            AddressEntry rc = null;
            AddressEntries entries;

            try
            {
                string entryID = ZenreNor.Globals.OXSync.ExtractAddressEntryID(type, oxID);
                entries = this.AddressEntries;
                foreach (AddressEntry entry in entries)
                {
                    string name = entry.Name;
                    if (entry.ID.ToLower() == entryID.ToLower())
                    {
                        rc = entry;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "Error determining entry id");
            }

            return rc;
        }

        public AddressEntry GetGroupEntry(uint groupID)
        {
            return this.GetEntry(groupID, OXABEIDTYPE.OXABEID_GROUP);
        }

        public AddressEntry GetResourceEntry(uint resourceID)
        {
            return this.GetEntry(resourceID, OXABEIDTYPE.OXABEID_RESOURCE);
        }

        /// <summary>
        /// idx is 1-based, the numbering returned by FindEntryWithPrefix.
        /// </summary>
        public AddressEntry GetEntry(int idx)
        {
            return this.AddressEntries[idx];
        }

        /// <summary>
        /// Returns the 1-based position of the first entry whose name starts with text, ignoring
        /// case, or -1. For example, if the third entry is 'Meeting room A' and the first two start
        /// otherwise, text 'MEET' gives 3. An empty text matches the first entry with a non-null
        /// name.
        /// </summary>
        public int FindEntryWithPrefix(string text)
        {
            text = text.ToLowerInvariant();

            int pos = 0;
            foreach (AddressEntry entry in this.AddressEntries)
            {
                pos++;

                if (null != entry.Name && entry.Name.ToLowerInvariant().StartsWith(text))
                {
                    return pos;
                }
            }

            return -1;
        }

        /// <summary>
        /// Turns a failed OXSync.ExtractOXID into false, with type OXABEID_USER and oxID 0, instead
        /// of an exception; a missing OXSync interface still throws.
        /// </summary>
        public bool ExtractOXID(AddressEntry entry, out OXABEIDTYPE type, out uint oxID)
        {
            if (null == ZenreNor.Globals.OXSync)
            {
                throw new ApplicationException("Unable to access OXSync interface.");
            }

            try
            {
                ZenreNor.Globals.OXSync.ExtractOXID(entry.ID, out type, out oxID);
                return true;
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "Error extracting OX ID");
            }

            type = OXABEIDTYPE.OXABEID_USER;
            oxID = 0;
            return false;
        }
        
        /// <summary>
        /// Allows the slower live scan when the user is not in the index.
        /// </summary>
        public bool LookupUser(string userID, out string emailAddress, out string displayName)
        {
            return LookupUser(userID, out emailAddress, out displayName, false);
        }
        /// <summary>
        /// userID must be the decimal text of an unsigned integer; any parse, conversion or COM
        /// error is logged and gives false with both outputs null. With onlyUseCache set, only the
        /// index is consulted and the address list is never scanned.
        /// </summary>
        public bool LookupUser(string userID, out string emailAddress, out string displayName, bool onlyUseCache)
        {
            emailAddress = null;
            displayName = null;

            
                try
                {
                    uint internalUserID = UInt32.Parse(userID);
                    string entryID = ZenreNor.Globals.OXSync.ExtractAddressEntryID(OXABEIDTYPE.OXABEID_USER, internalUserID);

                    if (TryLookupEntry(entryID, ref emailAddress, ref displayName))
                    {
                        return true;
                    }

                    if (!onlyUseCache)
                    {
                        //fallback
                        Logger.Warning("Unable to lookup user in index, falling back to GAL search.");
                        AddressEntries entries = this.AddressEntries;
                        foreach (AddressEntry entry in entries)
                        {
                            if (entry.ID == entryID)
                            {
                                emailAddress = entry.Address;
                                displayName = entry.Name;
                                return true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ZenneNor.Public.Tools.LogException(ex, "error looking up user from GAL");
                }
          

            return false;
        }
        
        /// <summary>
        /// Finds the group by live scan through GetGroupEntry, then maps each member to its OX ID.
        /// groupID is parsed before the try, so a non-numeric value throws to the caller. Members
        /// whose ID cannot be extracted leave 0 in their slot, and a group without a Members
        /// collection gives memberIDs null yet still returns true.
        /// </summary>
        public bool LookupGroup(string groupID, out string displayName, out uint[] memberIDs)
        {
            memberIDs = null;
            displayName = null;

            AddressEntry entry = this.GetGroupEntry(UInt32.Parse(groupID));
            if (null == entry)
            {
                return false;
            }

            try
            {
                displayName = entry.Name;

                if (null == entry.Members)
                {
                    memberIDs = null;
                }
                else
                {
                    memberIDs = new uint[entry.Members.Count];
                    for (int i = 0; i < entry.Members.Count; i++)
                    {
                        OXABEIDTYPE type;
                        uint oxID;

                        // Members is a 1-based COM collection, so slot i holds member i + 1; with
                        // three members, slots 0 to 2 come from Members[1] to Members[3].
                        if (this.ExtractOXID(entry.Members[i + 1], out type, out oxID))
                        {
                            memberIDs[i] = oxID;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "Error getting group members");
            }
            return false;
        }


        /// <summary>
        /// Tries the index first; any failure there, including a non-numeric groupID, is only
        /// logged and followed by the live scan. That scan runs outside the try, so a bad groupID
        /// or a missing OXSync interface throws at that point.
        /// </summary>
        public bool LookupGroup(string groupID, out string displayName)
        {
            displayName = null;


                try
                {
                    string entryID = ZenreNor.Globals.OXSync.ExtractAddressEntryID(OXABEIDTYPE.OXABEID_GROUP, UInt32.Parse(groupID));
                    string emailAddress = null;

                    if (TryLookupEntry(entryID, ref emailAddress, ref displayName))
                    {
                        return true;
                    }

                    Logger.Warning("Unable to lookup group in index, falling back to GAL search.");
                }
                catch (Exception ex)
                {
                    ZenneNor.Public.Tools.LogException(ex, "error looking up group from cache");
                }


            AddressEntry entry = this.GetGroupEntry(UInt32.Parse(groupID));
            if (null == entry)
            {
                return false;
            }

            displayName = entry.Name;
            return true;
        }

        /// <summary>
        /// Searches the namespace's address lists in order and returns the first whose ID is longer
        /// than eight characters and continues with ABENTRYUID after them. Returns null when the
        /// namespace is missing, no list matches, or an error occurs; errors are logged, not
        /// thrown.
        /// </summary>
        private AddressList GetAddressList()
        {
            Logger.Info("Getting global address list from Outlook.");
            try
            {
                if (null == ZenreNor.Globals.NameSpaceMAPI)
                {
                    throw new ApplicationException("Unable to access MAPI namespace.");
                }

                if (null != ZenreNor.Globals.NameSpaceMAPI.AddressLists &&
                    0 < ZenreNor.Globals.NameSpaceMAPI.AddressLists.Count)
                {
                    foreach (AddressList list in ZenreNor.Globals.NameSpaceMAPI.AddressLists)
                    {
                        Logger.Verbose("Checking '{0}' [{1}]...", list.Name, list.ID);
                        if (null != list.ID && 8 < list.ID.Length && list.ID.Substring(8).StartsWith(ABENTRYUID))
                        {
                            Logger.Info("Global address list '{0}' found.", list.Name);
                            return list;
                        }
                    }
                }

                if (null == _addressList)
                {
                    Logger.Warning("Global address list not found.");
                }
            }
            catch (Exception ex)
            {
                ZenneNor.Public.Tools.LogException(ex, "Error getting global address list");
            }

            return null;
        }
    }
}
