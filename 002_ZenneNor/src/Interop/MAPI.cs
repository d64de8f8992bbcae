using System;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ZenneNor.Interop
{
	/// <summary>
	/// MAPI property tags and flags the add-in reads, and the one property read it makes itself.
	/// </summary>
	public static class MAPI
	{
		/// <summary>
		/// PT_I8 property of the provider's folders holding its IOXSync pointer.
		/// </summary>
		public const uint PR_IOXSYNC = 0x67000014;

		public const uint MAPI_MODIFY = 0x00000001;

		/// <summary>
		/// Reads an 8 byte property of the folder's MAPI object through HrGetOneProp.
		/// </summary>
		public static long GetPropertyLong(Outlook.MAPIFolder folder, uint propTag)
		{
			IntPtr unknown = Marshal.GetIUnknownForObject(folder.MAPIOBJECT);
			IntPtr prop = IntPtr.Zero;
			try {
				Mapi.HrGetOneProp(unknown, propTag, out prop);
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
