using System;
using System.Runtime.InteropServices;

namespace ZenneNor.Interop
{
	using Outlook = Microsoft.Office.Interop.Outlook;

	/// <summary>
	/// MAPI property tags and flags the add-in reads, and the one property read it makes itself.
	/// </summary>
	public static class MAPI
	{
		/// <summary>
		/// PT_I8 property of the provider's folders holding its IOXSync pointer.
		/// </summary>
		public const uint PR_IOXSYNC = 0x67000014;

		public const uint PR_ENTRY_ID = 0x0FFF0102;
		public const uint PR_PARENT_ENTRYID = 0x0E090102;
		public const uint PR_CREATOR_ENTRYID = 0x3FF90102;
		public const uint PR_DISPLAY_NAME = 0x3001001F;
		public const uint PR_CONTAINER_CLASS = 0x3613001F;

		/// <summary>
		/// The provider's folder properties: server id, permissions (JSON), own rights, folder
		/// type and capabilities.
		/// </summary>
		public const uint PR_OXFOLDER_ID = 0x6701001F;
		public const uint PR_OXFOLDER_PERMISSIONS = 0x6702001F;
		public const uint PR_OXFOLDER_OWN_RIGHTS = 0x67030003;
		public const uint PR_OXFOLDER_TYPE = 0x67040003;
		public const uint PR_OXFOLDER_CAPABILITES = 0x67050003;

		public const uint MAPI_MODIFY = 0x00000001;

		/// <summary>
		/// The provider's conversion errors (facility 0xF) and its "service cannot be added from
		/// Outlook" code.
		/// </summary>
		public const uint CVT_E_CRASH = 0x800F0001;
		public const uint CVT_E_CAL_NOT_SUPPORTED = 0x800F0002;
		public const uint CVT_E_NO_PRIVATE_PARTICIPANTS = 0x800F0003;
		public const uint CVT_E_NO_SLIDING_TASK = 0x800F0004;
		public const uint CVT_E_NO_WEEKDAYS = 0x800F0005;
		public const uint CVT_E_PROFILE_CONFIG_FAIL = 0x800F0006;
		public const uint CVT_E_RTF_ENCODING = 0x800F0007;
		public const uint SVC_NO_ADD_FROM_OUTLOOK = 0x800E0001;

		/// <summary>
		/// Reads an 8 byte property of the folder's MAPI object through HrGetOneProp.
		/// </summary>
		public static long GetPropertyLong(Outlook.MAPIFolder folder, uint propTag)
		{
			IntPtr unknown = Marshal.GetIUnknownForObject(folder.MAPIOBJECT);
			IntPtr prop = IntPtr.Zero;
			try {
				if (0 > Mapi.HrGetOneProp(unknown, propTag, out prop))
					prop = IntPtr.Zero;
				if (IntPtr.Zero == prop)
					throw new COMException(string.Format("Property 0x{0:x8} not found", propTag));
				return ((SPropValue)Marshal.PtrToStructure(prop, typeof(SPropValue))).Value;
			} finally {
				if (IntPtr.Zero != prop)
					Mapi.MAPIFreeBuffer(prop);
				Marshal.Release(unknown);
			}
		}
	}
}
