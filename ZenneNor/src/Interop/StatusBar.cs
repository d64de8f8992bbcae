using System;
using System.Runtime.InteropServices;
using ZenneNor.Public;

namespace ZenneNor.Interop
{
	/// <summary>
	/// The status bar of Outlook's main window (a common controls status bar, up to Outlook 2010).
	/// </summary>
	public static class StatusBar
	{
		// SB_SETTEXTW (WM_USER + 11)
		const int SB_SETTEXTW = 0x040B;

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, string lParam);

		/// <summary>
		/// Shows the text in the status bar's first part; without an Outlook window nothing happens.
		/// </summary>
		public static void SetText(string text)
		{
			try
			{
				IntPtr outlook = User.FindWindow("rctrl_renwnd32", null);
				IntPtr bar = IntPtr.Zero == outlook ? IntPtr.Zero : FindWindowEx(outlook, IntPtr.Zero, "msctls_statusbar32", null);
				if (IntPtr.Zero != bar)
				{
					SendMessage(bar, SB_SETTEXTW, IntPtr.Zero, text);
				}
			}
			catch (Exception ex)
			{
				Tools.LogException(ex, "Error setting status bar text");
			}
		}
	}
}
