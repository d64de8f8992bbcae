/*
 * Holds process-wide state as public static fields: the Outlook application objects, the OXSync
 * connection that OXSimpleFolder.Create uses to open folders, and server, add-in and update
 * version strings. Only OutlookVersion has logic here. The other fields stay null or false until
 * other code assigns them, and as plain statics they are shared with no locking.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using ZenneNor;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using ZenneNor.Interop;
using Microsoft.Win32.SafeHandles;
using ZenneNor.Public;

namespace ZenreNor {
    public static class Globals {
        public static Connect AddInInstance;
        
        public static Microsoft.Office.Interop.Outlook.Application Application;
        public static Microsoft.Office.Interop.Outlook.NameSpace NameSpaceMAPI;
        public static Microsoft.Office.Interop.Outlook.Explorer Explorer;

        /// <summary>
        /// OXSimpleFolder.Create reads this field directly, so it must be assigned before any
        /// folder is wrapped that way; while it is null, Create throws a NullReferenceException.
        /// </summary>
        public static ZenneNor.Interop.OXSync OXSync;
        public static string ContactCollectFolderID;

        /// <summary>
        /// Null until OutlookVersion first runs with Application set. After that it is never reset,
        /// so a later change of Application keeps the first version.
        /// </summary>
        private static Version outlookVersion = null;

        public static Version OutlookVersion {
            // Computed once and cached; stays null while Application is null, so the version is
            // looked up again once Application is set.
            get {
                if ((null == outlookVersion) && (null != Application)) {
                    if (!string.IsNullOrEmpty(Application.Version)) {
                        try {
                            outlookVersion = new Version(Application.Version);
                        } catch (System.Exception e) {
                            Tools.LogException(e, "error detecting outlook version");
                        }
                    }
                    // Covers both an empty version string and one that Version cannot parse, so
                    // callers always get a non-null version after Application is set.
                    if (null == outlookVersion) {
                        Logger.Error("Unable to determine Outlook version");
                        Logger.Warning("Falling back to version 11.0.0.0");
                        outlookVersion = new Version(11, 0, 0, 0);
                    }
                }
                return outlookVersion;
            }
        }

        public static bool IsSYTEVAN2Disabled = false;

        public static bool ContactCollectFolderDeleteDenied = false;

        public static bool ServerVersionBiggerOrEqual7Dot4 = false;

        public static string updateDownloadURL = null;

        public static string updateAvailableVersion = null;

        public static string updateMD5 = null;

        public static System.Windows.Threading.Dispatcher dispatcherUI = null;

        public static BackgroundWorker offlineStateWatcher = null;

        public static bool isTrayiconOffline = false;

        public static string ServerVersion = null;

        public static string USMVersion = null;

        public static string USMAbout = null;

        public static string USMProtocolVersion = null;

        public static string MinOXVersionHard = null;

        public static string MinOXVersionSoft = null;

        public static string MinUSMVersionHard = null;

        public static string MinUSMVersionSoft = null;

        public static string USMVersionClean = null;
    }
}
