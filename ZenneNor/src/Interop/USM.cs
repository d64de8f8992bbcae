namespace ZenneNor.Interop
{
	/// <summary>
	/// The sync service's codes: USM_E_* as the provider reports them (facility 0xD), STATUS_* as
	/// the service's replies (status) and its per-object errors (errorStatus) carry them.
	/// </summary>
	public static class USM
	{
		public const uint USM_E_OXSERVER = 0x800D0002;
		public const uint USM_E_DATABASE = 0x800D0003;
		public const uint USM_E_INTERNAL = 0x800D0004;
		public const uint USM_E_ACCESS = 0x800D0005;
		public const uint USM_E_BADSESSIONID = 0x800D0006;
		public const uint USM_E_BADUUID = 0x800D0007;
		public const uint USM_E_BADARGS = 0x800D0008;
		public const uint USM_E_SYNCFAILED = 0x800D0009;
		public const uint USM_E_BADREQUEST = 0x800D000A;
		public const uint USM_E_BADSYNCID = 0x800D000B;
		public const uint USM_E_BADVERSION = 0x800D000C;
		public const uint USM_E_FOLDERDELETED = 0x800D000D;
		public const uint USM_E_BADUID = 0x800D000E;
		public const uint USM_E_BADTIME = 0x800D000F;
		public const uint USM_E_BADREPLY = 0x800D0101;
		public const uint USM_E_HADERRORS = 0x800D0102;
		public const uint USM_E_EMPTYREPLY = 0x800D0103;

		// status of a reply
		public const int STATUS_OK = 1;
		public const int STATUS_OXSERVER = 2;
		public const int STATUS_DATABASE = 3;
		public const int STATUS_INTERNAL = 4;
		public const int STATUS_ACCESS = 5;
		public const int STATUS_BADSESSION = 6;
		public const int STATUS_BADUUID = 7;
		public const int STATUS_BADARGS = 8;
		public const int STATUS_SYNCFAILED = 9;
		public const int STATUS_BADREQUEST = 10;
		public const int STATUS_NOSYNCID = 11;
		public const int STATUS_NOSYNC = 12;
		public const int STATUS_FOLDER = 13;
		public const int STATUS_BADUID = 14;
		public const int STATUS_BADTIME = 15;
		public const int STATUS_TRUNC = 17;

		// errorStatus of an object
		public const int STATUS_DEST_FOLDER_NOT_EXISTS = 1;
		public const int STATUS_SOURCE_FOLDER_NOT_EXISTS = 2;
		public const int STATUS_NO_WRITE_ACCESS_RIGHTS = 3;
		public const int STATUS_NO_DELETE_RIGHTS = 4;
		public const int STATUS_NO_OWN_DELETE_RIGHTS = 5;
		public const int STATUS_UNKNOWN_UUID = 7;
		public const int STATUS_NO_CREATE_PERMISSION = 8;
		public const int STATUS_NO_CHANGE_PERMISSION = 9;
		public const int STATUS_NO_DELETE_PERMISSION = 10;
		public const int STATUS_PIM_ATTACHMENT_CREATION_FAILED = 11;
	}
}
