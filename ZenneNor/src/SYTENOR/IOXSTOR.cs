using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SYTENOR {
	/// <summary>
	/// COM interface over one property set of the native sync store; every accessor takes a
	/// MAPI-style property tag.
	/// </summary>
	[ComImport]
	[Guid("E93C09DF-8EAF-49F4-BACB-53F588B5619D")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOXSimpleProp {
		void GetIOXSync([MarshalAs(UnmanagedType.Interface)] out IOXSync IOXSync);

		void GetLongProp([In] uint ulTag, out int val);

		void SetLongProp([In] uint ulTag, [In] int val);

		void GetStringProp([In] uint ulTag, [MarshalAs(UnmanagedType.LPWStr)] out string ppwszVal);

		void SetStringProp([In] uint ulTag, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszVal);

		/// <summary>
		/// Binary values cross as ANSI hex text, not byte arrays, so callers must encode and decode
		/// the hex themselves.
		/// </summary>
		void GetBinProp([In] uint ulTag, [MarshalAs(UnmanagedType.LPStr)] out string ppszHexBin);

		void SetBinProp([In] uint ulTag, [In][MarshalAs(UnmanagedType.LPStr)] string pszHexBin);

		void DeleteProp([In] uint ulTag);
	}

	/// <summary>
	/// Root interface of the native sync store, reached through IOXSimpleProp.GetIOXSync.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("FAE316B7-F737-4A42-A1C0-7E4103ECC578")]
	public interface IOXSync {
		void GetProfile([MarshalAs(UnmanagedType.LPWStr)] out string ppwszProfile);

		/// <summary>
		/// The URL comes back as an ANSI string while profile, user and password are wide strings;
		/// the marshalling must match the native side.
		/// </summary>
		void GetServerURL([MarshalAs(UnmanagedType.LPStr)] out string ppszServerURL);

		void GetUser([MarshalAs(UnmanagedType.LPWStr)] out string ppwszUser);

		void GetPassword([MarshalAs(UnmanagedType.LPWStr)] out string ppwszPassword);

		void SheduleSync([In][MarshalAs(UnmanagedType.LPStr)] string pszEntryID);

		/// <summary>
		/// Takes a COM BOOL as int: zero turns sync off, any other value turns it on.
		/// </summary>
		void SetSyncOn([In] int bSyncOn);

		void GetSyncOn(out int pbSyncOn);

		/// <summary>
		/// Maps a server id of the given kind to a hex entry id; ABEID2OX does the reverse.
		/// </summary>
		void OX2ABEID([In][ComAliasName("test.OXABEIDTYPE")] OXABEIDTYPE type, [In] uint oxid, [MarshalAs(UnmanagedType.LPStr)] out string ppszHexEID);

		void ABEID2OX([In][MarshalAs(UnmanagedType.LPStr)] string pszHexEID, [ComAliasName("test.OXABEIDTYPE")] out OXABEIDTYPE type, out uint oxid);

		void OpenSimpleFolder([In][MarshalAs(UnmanagedType.LPStr)] string pszHexEID, [In] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IOXSimpleFolder ioxfolder);

		void OpenSimpleMessage([In][MarshalAs(UnmanagedType.LPStr)] string pszHexEID, [In] uint ulFlags, [MarshalAs(UnmanagedType.Interface)] out IOXSimpleMessage ioxmessage);

		void GetUserID(out int id);

		void IsSyncableFolder([In][MarshalAs(UnmanagedType.LPStr)] string pszHexEID, out int pbIsSyncable);

		void SetPassword([In][MarshalAs(UnmanagedType.LPWStr)] string pwszPassword);

		void NotifyShutdown();

		void GetFolderEIDFromUUID([In][MarshalAs(UnmanagedType.LPStr)] string pszUUID, [MarshalAs(UnmanagedType.LPStr)] out string ppszHexEID);

		void GetMessageEIDFromUUID([In][MarshalAs(UnmanagedType.LPStr)] string pszUUID, [MarshalAs(UnmanagedType.LPStr)] out string ppszHexEID);

		void ResyncResources();

		void ResyncGroups();

		/// <summary>
		/// A nonzero bSubfolders also resyncs the folders beneath the given one.
		/// </summary>
		void ResyncFolder([In][MarshalAs(UnmanagedType.LPStr)] string pszHexEID, [In] int bSubfolders);

		void IsIgnoredFolder([In][MarshalAs(UnmanagedType.LPStr)] string pszHexEID, out int pIsIgnored);

		void GetUUIDFromEID([In][MarshalAs(UnmanagedType.LPStr)] string pszHexEID, [MarshalAs(UnmanagedType.LPStr)] out string ppszUUID);
	}

	/// <summary>
	/// A folder of the sync store: its properties as in IOXSimpleProp, and its messages.
	/// </summary>
	[ComImport]
	[Guid("5D1B3E2A-7C4F-4E8B-9A61-2F0C8D4B7E15")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOXSimpleFolder {
		void GetIOXSync([MarshalAs(UnmanagedType.Interface)] out IOXSync IOXSync);

		void GetLongProp([In] uint ulTag, out int val);

		void SetLongProp([In] uint ulTag, [In] int val);

		void GetStringProp([In] uint ulTag, [MarshalAs(UnmanagedType.LPWStr)] out string ppwszVal);

		void SetStringProp([In] uint ulTag, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszVal);

		void GetBinProp([In] uint ulTag, [MarshalAs(UnmanagedType.LPStr)] out string ppszHexBin);

		void SetBinProp([In] uint ulTag, [In][MarshalAs(UnmanagedType.LPStr)] string pszHexBin);

		void DeleteProp([In] uint ulTag);

		void DeleteMessage([In][MarshalAs(UnmanagedType.LPStr)] string pszHexEID);

		void MoveMessage([In][MarshalAs(UnmanagedType.LPStr)] string pszHexEID, [In][MarshalAs(UnmanagedType.LPStr)] string pszTargetFolderHexEID);
	}

	/// <summary>
	/// A message of the sync store: its properties as in IOXSimpleProp.
	/// </summary>
	[ComImport]
	[Guid("8A4C6F19-3B2D-4D7E-B5A0-6E9F1C2D3B48")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOXSimpleMessage {
		void GetIOXSync([MarshalAs(UnmanagedType.Interface)] out IOXSync IOXSync);

		void GetLongProp([In] uint ulTag, out int val);

		void SetLongProp([In] uint ulTag, [In] int val);

		void GetStringProp([In] uint ulTag, [MarshalAs(UnmanagedType.LPWStr)] out string ppwszVal);

		void SetStringProp([In] uint ulTag, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszVal);

		void GetBinProp([In] uint ulTag, [MarshalAs(UnmanagedType.LPStr)] out string ppszHexBin);

		void SetBinProp([In] uint ulTag, [In][MarshalAs(UnmanagedType.LPStr)] string pszHexBin);

		void DeleteProp([In] uint ulTag);
	}

	/// <summary>
	/// Values must stay equal to the native ones, starting at 1, because they cross the COM
	/// boundary as plain integers.
	/// </summary>
	public enum OXABEIDTYPE {
		OXABEID_GAL = 1,
		OXABEID_USER = 2,
		OXABEID_GROUP = 3,
		OXABEID_RESOURCE = 4
	}

	/// <summary>
	/// The add-in as the provider calls it; each method returns its HRESULT.
	/// </summary>
	[ComImport]
	[Guid("3B8F4D2C-6A1E-4F7B-9C5D-0E2A7B6C4D19")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IZenreNor {
		[PreserveSig]
		int StatusMessage([In][MarshalAs(UnmanagedType.LPWStr)] string pwszMessage);

		[PreserveSig]
		int AddinCall([In][MarshalAs(UnmanagedType.LPStr)] string pszFunction, [In][MarshalAs(UnmanagedType.LPStr)] string pszJSONArg, [MarshalAs(UnmanagedType.LPStr)] out string ppszJSONRes);

		[PreserveSig]
		int AdjustFolderRights([In][MarshalAs(UnmanagedType.Interface)] IOXSimpleFolder ioxfolder);
	}

#if ZENRENOR_COCLASS // a ComImport coclass cannot derive from a class; left out (README)
	/// <summary>
	/// Coclass for the add-in object; the externs are supplied by the runtime's COM interop, and
	/// PreserveSig means each returns the HRESULT instead of throwing.
	/// </summary>
	[ComImport]
	[Guid("D576A244-6649-453B-B434-892C10BA605E")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	public class ZenreNorClass : ZenreNor, IZenreNor {
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int StatusMessage([In][MarshalAs(UnmanagedType.LPWStr)] string pwszMessage);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int AddinCall([In][MarshalAs(UnmanagedType.LPStr)] string pszFunction, [In][MarshalAs(UnmanagedType.LPStr)] string pszJSONArg, [MarshalAs(UnmanagedType.LPStr)] out string ppszJSONRes);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int AdjustFolderRights([In][MarshalAs(UnmanagedType.Interface)] IOXSimpleFolder ioxfolder);
	}
#endif

	/// <summary>
	/// Member order fixes the numeric values 0 through 18, which must line up with the native enum.
	/// </summary>
	public enum SYNCSTATE {
		SST_NOTHING,
		SST_CONNECTING,
		SST_LOGIN,
		SST_INITIAL_IMPORT,
		SST_BEGINCYCLE,
		SST_OUTGOING,
		SST_POLL,
		SST_RESOURCES_IMPORT,
		SST_GROUPS_IMPORT,
		SST_FOLDERCREATES_EXPORT,
		SST_MESSAGEMOVES_EXPORT,
		SST_FOLDERHIERARCHY_EXPORT,
		SST_FOLDERHIERARCHY_IMPORT,
		SST_FOLDER_EXPORT,
		SST_FOLDER_IMPORT,
		SST_FOLDERCONTENTS_EXPORT,
		SST_FOLDERCONTENTS_IMPORT,
		SST_MESSAGE_EXPORT,
		SST_MESSAGE_IMPORT
	}

	/// <summary>
	/// Mirrors SYNCSTATE member for member; both must stay in the same order.
	/// </summary>
	public enum __MIDL___MIDL_itf_ioxstor_0000_0000_0001 {
		SST_NOTHING,
		SST_CONNECTING,
		SST_LOGIN,
		SST_INITIAL_IMPORT,
		SST_BEGINCYCLE,
		SST_OUTGOING,
		SST_POLL,
		SST_RESOURCES_IMPORT,
		SST_GROUPS_IMPORT,
		SST_FOLDERCREATES_EXPORT,
		SST_MESSAGEMOVES_EXPORT,
		SST_FOLDERHIERARCHY_EXPORT,
		SST_FOLDERHIERARCHY_IMPORT,
		SST_FOLDER_EXPORT,
		SST_FOLDER_IMPORT,
		SST_FOLDERCONTENTS_EXPORT,
		SST_FOLDERCONTENTS_IMPORT,
		SST_MESSAGE_EXPORT,
		SST_MESSAGE_IMPORT
	}

	/// <summary>
	/// The error dialog's choices as bits, so that the provider can offer several at once.
	/// </summary>
	[Flags]
	public enum ERRORACTION {
		EA_STOP = 1,
		EA_RESTORE = 2,
		EA_DELAY = 4,
		EA_IGNORE = 8
	}

	public enum __MIDL___MIDL_itf_ioxstor_0000_0000_0002 {
		EA_STOP,
		EA_RESTORE,
		EA_DELAY,
		EA_IGNORE
	}

	/// <summary>
	/// Implicit members follow the previous value, so USER is 2 and RESOURCE is 4, matching
	/// OXABEIDTYPE.
	/// </summary>
	public enum __MIDL___MIDL_itf_ioxstor_0000_0000_0003 {
		OXABEID_GAL = 1,
		OXABEID_USER,
		OXABEID_GROUP = 3,
		OXABEID_RESOURCE
	}

	/// <summary>
	/// GUID-shaped layout of 16 bytes; Data4 must hold exactly 8 bytes when marshalled.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct __MIDL___MIDL_itf_ioxstor_0005_0001_0001 {
		public uint Data1;

		public ushort Data2;

		public ushort Data3;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public byte[] Data4;
	}
}
