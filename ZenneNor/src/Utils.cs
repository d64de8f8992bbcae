using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Office.Interop.Outlook;
using ZenneNor.Configuration;
using ZenneNor.Forms;
using ZenneNor.Interop;
using ZenneNor.Public;
using Exception = System.Exception;
using Globals = ZenreNor.Globals;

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

		/// <summary>
		/// An image of the resources, by its file name ("mailfilter16.png").
		/// </summary>
		public static Image GetImage(string name)
		{
			return Properties.Resources.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(name), Properties.Resources.Culture) as Image;
		}

		public static Icon GetIcon(string name)
		{
			return Properties.Resources.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(name), Properties.Resources.Culture) as Icon;
		}

		public static void ShowException(Exception e)
		{
			ShowException(null, e, null);
		}

		public static void ShowException(Exception e, string message)
		{
			ShowException(null, e, message);
		}

		public static void ShowException(IWin32Window owner, Exception e)
		{
			ShowException(owner, e, null);
		}

		/// <summary>
		/// Logs the exception and shows the message with the exception's text.
		/// </summary>
		public static void ShowException(IWin32Window owner, Exception e, string message)
		{
			Tools.LogException(e, message);
			string text = string.IsNullOrEmpty(message) ? e.Message : string.Format("{0}{1}{1}{2}", message, Environment.NewLine, e.Message);
			OXMessageBox.ShowDialog(owner, text, Public.AssemblyInfo.AssemblyTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Mono's Windows Forms has no UnsafeNativeMethods.IOleObject, through which a property page
		/// finds its site.
		/// </summary>
		public static readonly bool FormsWithoutOleObject = null == typeof(Control).Assembly.GetType("System.Windows.Forms.UnsafeNativeMethods+IOleObject");

		/// <summary>
		/// Runs the call on the UI thread's dispatcher at idle priority and waits for it. Mono's
		/// Dispatcher.Invoke from another thread never returns, so the call is queued with
		/// BeginInvoke and waited for; on the UI thread itself it runs at once.
		/// </summary>
		public static void InvokeUI(MethodInvoker call)
		{
			if (Globals.dispatcherUI.CheckAccess()) {
				call();
				return;
			}
			Exception error = null;
			using (System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false)) {
				Globals.dispatcherUI.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (MethodInvoker)delegate {
					try { call(); } catch (Exception ex) { error = ex; } finally { done.Set(); }
				});
				done.WaitOne();
			}
			if (error != null)
				throw error;
		}

		/// <summary>
		/// The sync engine reports objects by UUID, Outlook by entry id: a UUID is resolved to the
		/// entry id first.
		/// </summary>
		private static string ToEntryID(string id, bool folder)
		{
			Guid uuid;
			if (!Guid.TryParse(id, out uuid))
				return id;
			return folder ? Globals.OXSync.GetFolderEntryID(id) : Globals.OXSync.GetMessageEntryID(id);
		}

		public static MAPIFolder GetFolder(string id)
		{
			return Globals.NameSpaceMAPI.GetFolderFromID(ToEntryID(id, true), null);
		}

		public static object GetItem(string id)
		{
			return Globals.NameSpaceMAPI.GetItemFromID(ToEntryID(id, false), null);
		}

		public static OXSimpleFolder GetSimpleFolder(string id)
		{
			return new OXSimpleFolder(Globals.OXSync.GetSimpleFolder(ToEntryID(id, true)));
		}

		public static bool IsSyncable(string entryID)
		{
			return null != Globals.OXSync && Globals.OXSync.IsSyncable(entryID);
		}

		public static string GetTrashFolderEntryID()
		{
			MAPIFolder trash = Globals.NameSpaceMAPI.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
			try {
				return trash.EntryID;
			} finally {
				ReleaseComObject(trash);
			}
		}

		public static bool IsTrashFolder(MAPIFolder folder)
		{
			return null != folder && folder.EntryID == GetTrashFolderEntryID();
		}

		/// <summary>
		/// Packs the existing files of the list into a new zip file.
		/// </summary>
		public static void WriteZipFile(List<string> files, string zipFile)
		{
			using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipFile))) {
				foreach (string file in files) {
					if (!File.Exists(file))
						continue;
					zip.PutNextEntry(new ZipEntry(Path.GetFileName(file)) { DateTime = File.GetLastWriteTime(file) });
					using (FileStream input = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						input.CopyTo(zip);
				}
			}
		}

		/// <summary>
		/// Starts the updater that lies beside the add-in.
		/// </summary>
		public static void RunUpdater(string arguments)
		{
			string updater = Path.Combine(Settings.AddinPath, "UpdateSELRITIX.exe");
			Logger.Info("Starting updater {0}", updater);
			Process.Start(updater, arguments);
		}
	}
}
