/*
 * Declares P/Invoke entry points into MAPI32 and Kernel32, with the structures they pass: reading
 * and writing one MAPI property, freeing MAPI buffers, and creating and activating activation
 * contexts.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenneNor.Interop
{
	public static class Mapi
	{
		/// <summary>
		/// Returns the HRESULT; on failure the property pointer is not to be used.
		/// </summary>
		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		public static extern int HrGetOneProp(IntPtr pmp, uint ulPropTag, out IntPtr ppprop);

		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		public static extern int HrSetOneProp(IntPtr pmp, IntPtr pprop);

		/// <summary>
		/// Buffers that MAPI allocated, such as the property HrGetOneProp returns, must be released
		/// here.
		/// </summary>
		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		public static extern void MAPIFreeBuffer(IntPtr lpBuffer);
	}

	/// <summary>
	/// Sequential layout: a 32-bit tag, four padding bytes, then eight bytes for the value union.
	/// </summary>
	public struct SPropValue
	{
		public uint ulPropTag;
		public uint dwAlignPad;
		public long Value;
	}

	public struct RECT
	{
		public int left, top, right, bottom;
	}

	// http://msdn.microsoft.com/en-us/library/Aa479310
	public struct ACTCTX
	{
		/// <summary>
		/// Must hold the marshalled size of the struct before CreateActCtx is called.
		/// </summary>
		public int cbSize;
		public UInt32 dwFlags;
		public string lpSource;
		public UInt16 wProcessorArchitecture;
		public UInt16 wLangId;
		public string lpAssemblyDirectory;
		public string lpResourceName;
		public string lpApplicationName;
	}

	public static class Kernel
	{
		/// <summary>
		/// On failure this returns INVALID_HANDLE_VALUE, not zero.
		/// </summary>
		[DllImport("Kernel32.dll"), ]
		public static extern IntPtr CreateActCtx(ref ACTCTX actctx);

		/// <summary>
		/// The cookie must be handed to DeactivateActCtx to undo this activation.
		/// </summary>
		[DllImport("Kernel32.dll")]
		public static extern bool ActivateActCtx(IntPtr hActCtx, out IntPtr lpCookie);

		[DllImport("Kernel32.dll")]
		public static extern bool DeactivateActCtx(uint dwFlags, IntPtr lpCookie);
	}
}
