using System.Runtime.InteropServices;

namespace ZenneNor
{
	/// <summary>
	/// Helpers shared by the add-in's parts.
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// Releases a COM object; null and managed objects are left alone.
		/// </summary>
		public static void ReleaseComObject(object o)
		{
			if (null != o && Marshal.IsComObject(o))
				Marshal.ReleaseComObject(o);
		}
	}
}
