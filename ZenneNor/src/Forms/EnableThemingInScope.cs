using System;
using System.IO;
using System.Runtime.InteropServices;
using ZenneNor.Interop;

namespace ZenneNor.Forms
{
	/// <summary>
	/// Windows created while this scope is open get visual styles (common controls 6): it activates
	/// an activation context made once from the framework's theming manifest. Dispose ends it.
	/// </summary>
	public class EnableThemingInScope : IDisposable
	{
		const uint ACTCTX_FLAG_ASSEMBLY_DIRECTORY_VALID = 0x004;
		static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
		static IntPtr hActCtx = IntPtr.Zero;
		IntPtr cookie;

		public EnableThemingInScope(bool enable)
		{
			if (enable && EnsureActCtx() && !Kernel.ActivateActCtx(hActCtx, out cookie))
			{
				cookie = IntPtr.Zero;
			}
		}

		public void Dispose()
		{
			if (IntPtr.Zero != cookie && Kernel.DeactivateActCtx(0, cookie))
			{
				cookie = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Creates the context on first use; false when that failed (it is not tried again).
		/// </summary>
		static bool EnsureActCtx()
		{
			lock (typeof(EnableThemingInScope))
			{
				if (IntPtr.Zero == hActCtx)
				{
					string dir = RuntimeEnvironment.GetRuntimeDirectory();
					ACTCTX actctx = new ACTCTX();
					actctx.cbSize = Marshal.SizeOf(typeof(ACTCTX));
					actctx.dwFlags = ACTCTX_FLAG_ASSEMBLY_DIRECTORY_VALID;
					actctx.lpSource = Path.Combine(dir, "XPThemes.manifest");
					actctx.lpAssemblyDirectory = dir;
					hActCtx = Kernel.CreateActCtx(ref actctx);
				}
				return INVALID_HANDLE_VALUE != hActCtx;
			}
		}
	}
}
