/*
 * Wraps a COM IOXSync interface taken from an Outlook MAPI folder property and exposes its calls
 * as .NET members. Create tries the namespace's root folders in turn and returns the first wrapper
 * the constructor builds. The constructor reads a raw pointer from the folder's PR_IOXSYNC
 * property, turns it into a runtime wrapper and then releases the raw pointer. Profile, User,
 * Password, ServerURL and UserID are queried lazily and cached, while SyncOn goes to COM on every
 * access. Dispose or the finalizer releases the wrapped object once.
 */
using System;
using System.Runtime.InteropServices;
using ZenneNor.Public;
using SYTENOR;

namespace ZenneNor.Interop {
	using Outlook = Microsoft.Office.Interop.Outlook;

	public class OXSync : IDisposable {
		IOXSync oxSync;

		/// <summary>
		/// Folder indexes are 1-based, as in the COM collection. A failure on any folder but the
		/// last is logged and the loop moves on; only the last folder's exception is rethrown.
		/// </summary>
		public static OXSync Create(Outlook.NameSpace nameSpaceMAPI) {
			OXSync oxSync = null;
			if (nameSpaceMAPI == null)
				throw new ArgumentNullException("nameSpaceMAPI");

			Outlook.Folders folders = nameSpaceMAPI.Folders;
			try {
				if (folders == null || folders.Count == 0)
					throw new ArgumentException("no folders found");
				for (int index = 1; index <= folders.Count && oxSync == null; index++) {
					Outlook.MAPIFolder folder = folders[index];
					try {
						try {
							oxSync = new OXSync(folder);
							// Returning here still runs both finally blocks, so the current folder
							// and the folders collection are released.
							if (oxSync != null)
								return oxSync;
						} catch (Exception ex) {
							Tools.LogException(ex, string.Format("Error accessing oxsync interface in root folder ({0}/{1})", index, folders.Count));
							if (folders.Count == index)
								throw;
						}
					} finally {
						Utils.ReleaseComObject(folder);
					}
				}
			} finally {
				Utils.ReleaseComObject(folders);
			}
			return oxSync;
		}

		string profile;
		public string Profile {
			get {
				// The cache only takes effect once COM gives back a non-null value; a null result
				// is queried again on the next read.
				if (profile == null)
					oxSync.GetProfile(out profile);
				return profile;
			}
		}

		string user;
		public string User {
			get {
				if (user == null)
					oxSync.GetUser(out user);
				return user;
			}
		}

		string password;
		public string Password {
			get {
				if (password == null)
					oxSync.GetPassword(out password);
				return password;
			}
		}

		string serverURL;
		public string ServerURL {
			get {
				if (serverURL == null)
					oxSync.GetServerURL(out serverURL);
				return serverURL;
			}
		}

		string userID;
		public string UserID {
			get {
				if (userID == null) {
					int userId;
					oxSync.GetUserID(out userId);
					// The numeric id is turned into a string and cached, so later reads never call
					// COM again.
					userID = userId.ToString();
				}
				return userID;
			}
		}

		/// <summary>
		/// Not cached, so each get reflects the current COM state.
		/// </summary>
		public int SyncOn {
			get {
				int result;
				oxSync.GetSyncOn(out result);
				return result;
			}
			set {
				oxSync.SetSyncOn(value);
			}
		}

		public void ExtractOXID(string addressEntryID, out OXABEIDTYPE type, out uint oxID) {
			oxSync.ABEID2OX(addressEntryID,	out type, out oxID);
		}

		public string ExtractAddressEntryID(OXABEIDTYPE type, uint oxID) {
			string result = null;
			oxSync.OX2ABEID(type, oxID, out result);
			return result;
		}
		public IOXSimpleFolder GetSimpleFolder(string entryID) {
			IOXSimpleFolder simpleFolder = null;
			// The folder is opened with MAPI_MODIFY, so callers get a writable folder.
			oxSync.OpenSimpleFolder(entryID, MAPI.MAPI_MODIFY, out simpleFolder);
			return simpleFolder;
		}

		public IOXSimpleMessage GetSimpleMessage(string entryID) {
			IOXSimpleMessage message = null;
			oxSync.OpenSimpleMessage(entryID, MAPI.MAPI_MODIFY, out message);
			return message;
		}

		public string GetFolderEntryID(string uuid) {
			string result;
			oxSync.GetFolderEIDFromUUID(uuid, out result);
			return result;
		}

		public string GetMessageEntryID(string uuid) {
			string result;
			oxSync.GetMessageEIDFromUUID(uuid, out result);
			return result;
		}

		public OXSync(Outlook.MAPIFolder folder) {
			if (folder == null || folder.MAPIOBJECT == null)
				throw new ApplicationException("Unable to access olFolderInbox MAPI folder");
			IntPtr ptrOXSync = IntPtr.Zero;
			try {
				Logger.Verbose("Getting IUnknown pointer from PR_IOXSYNC property...");
				// The property stores the interface pointer as a number, which is wrapped back
				// into an IntPtr.
				ptrOXSync = new IntPtr(MAPI.GetPropertyLong(folder, MAPI.PR_IOXSYNC));
				object test = Marshal.GetObjectForIUnknown(ptrOXSync) as IOXSync;
				if (test == null)
					throw new ApplicationException("Unable to retrieve IOXSync interface from MAPI object.");
				oxSync = test as IOXSync;
				if (oxSync == null)
					throw new ApplicationException("Unable to retrieve IOXSync interface from MAPI object.");
			} catch (Exception ex) {
				Tools.LogException(ex, "error accessing IOXSync interface");
				throw;
			} finally {
				// Runs on success and failure alike; the runtime wrapper holds its own reference,
				// so dropping the raw one here does not invalidate oxSync.
				if (IntPtr.Zero != ptrOXSync)
					Marshal.Release(ptrOXSync);
			}
		}

		public void SheduleSync(Outlook.MAPIFolder folder) {
			string entryID = folder == null ? null : folder.EntryID;
			SheduleSync(entryID);
		}

		public void SheduleSync(string entryID) {
			oxSync.SheduleSync(entryID);
		}

		public bool IsSyncable(string folderEntryID) {
			int isSycnableFolder;
			try {
				oxSync.IsSyncableFolder(folderEntryID, out isSycnableFolder);
			} catch (COMException e) {
				// Only these two error codes map to false; any other COMException propagates.
				if (e != null && -2147221233 == e.ErrorCode) {
					isSycnableFolder = 0;
					// falsche oder leere EntryID: Fehler COM 8004010F (Fehlercode -2147221233)
				} else if (e != null && e.ErrorCode == -2147221241) {
					isSycnableFolder = 0;
					// ungültige EntryID: (Fehlercode -2147221241)
				} else {
					throw;
				}
			}

			// Only an exact 1 counts as syncable, so a result of 2 yields false.
			return 1 == isSycnableFolder;
		}

		public bool IsSyncable(Outlook.MAPIFolder folder) {
			// A null folder yields false without calling COM.
			return folder != null && IsSyncable(folder.EntryID);
		}

		public void SetPassword(string password) {
			oxSync.SetPassword(password);
			// The cache is updated only after the COM call returns, so a thrown error leaves the
			// old cached value in place.
			this.password = password;
		}

		public void NotifyShutdown() {
			oxSync.NotifyShutdown();
		}

		public void ResyncResources() {
			oxSync.ResyncResources();
		}

		public void ResyncGroups() {
			oxSync.ResyncGroups();
		}

		public void ResyncFolder(string folderEntryID, bool subFolder) {
			try {
				// The bool becomes 1 or 0, and any failure is discarded silently.
				oxSync.ResyncFolder(folderEntryID, Convert.ToInt32(subFolder));
			} catch (Exception) {
			}
		}

		public bool IsIgnoredFolder(string folderEntryID) {
			try {
				int isIgnored = 0;
				oxSync.IsIgnoredFolder(folderEntryID, out isIgnored);
				return isIgnored == 1;
			} catch (Exception) {
				// An error is reported as not ignored, which callers cannot tell apart from a real
				// false.
				return false;
			}
		}

		public string GetUUIDFromEID(string folderEntryID) {
			try {
				string result = null;
				oxSync.GetUUIDFromEID(folderEntryID, out result);
				return result;
			} catch (Exception) {
				// An error yields null, the same value a missing mapping may produce.
				return null;
			}
		}

		#region IDisposable Implementation
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~OXSync() {
			Dispose(false);
		}

		/// <summary>
		/// The disposing flag is not consulted, so both paths release the COM object; setting the
		/// field to null makes repeat calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (oxSync != null) {
				Utils.ReleaseComObject(oxSync);
				oxSync = null;
			}
		}
		#endregion
	}
}
