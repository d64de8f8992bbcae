/*
 * Gathers paths of diagnostic files: the add-in's *.log files in its data directory, the MAPI
 * provider's log file and its siblings sharing its name prefix, and the sysinfo file. Each
 * collector logs its own failure and returns an empty list or null, so CollectLogfiles still
 * returns whatever the others found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZenneNor.Configuration;
using ZenneNor.Public;

namespace ZenneNor.Outlook
{
    public static class LogfilesHelper
    {
        public static List<String> CollectLogfilesAddIn()
        {
            List<String> list = new List<String>();
            try
            {
                // Settings are loaded on demand so DataDir holds the configured directory; only
                // that directory is searched, not its subfolders.
                if (false == Settings.Loaded)
                {
                    Settings.Load();
                }
                String[] files = Directory.GetFiles(Settings.DataDir, "*.log");
                list.AddRange(files);
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "Error getting addin logfiles information");
            }
            return list;
        }
        public static List<String> CollectLogfilesProvider()
        {
            List<String> list = new List<String>();
            try
            {
                MAPIProviderSettings settings = new MAPIProviderSettings();
                settings.Load();
                // An empty File setting means no provider log is configured, and the list stays
                // empty.
                if (false == String.IsNullOrEmpty(settings.File))
                {
                    // Matches every file in the log's directory whose name begins with the log's
                    // name; for File = C:\logs\provider.log that includes provider.log and
                    // provider.log.1.
                    String[] files = Directory.GetFiles(Path.GetDirectoryName(settings.File),
                        String.Format("{0}*", Path.GetFileName(settings.File)));
                    list.AddRange(files);
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "Error getting provider logfiles information");
            }
            return list;
        }

        public static String CollectSysInfo()
        {
            String file = null;
            try
            {
                // collect sysinfo
                String info = SysInfo.GetInfo();
                // A path is returned only when GetInfo yielded text and SysInfo.FileName names an
                // existing file; otherwise the result is null.
                if (false == String.IsNullOrEmpty(info))
                {
                    if (false == String.IsNullOrEmpty(SysInfo.FileName) && File.Exists(SysInfo.FileName))
                    {
                        file = SysInfo.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error accessing sysinfo.txt");
            }
            return file;
        }

        /// <summary>
        /// Order in the result: add-in logs, then provider logs, then the sysinfo file if one was
        /// found.
        /// </summary>
        public static List<String> CollectLogfiles()
        {
            List<String> list = new List<string>();
            List<String> addin = CollectLogfilesAddIn();
            List<String> provider = CollectLogfilesProvider();
            String sysinfo = CollectSysInfo();
            if (null != addin) { list.AddRange(addin); }
            if (null != provider) { list.AddRange(provider); }
            if (null != sysinfo) { list.Add(sysinfo); }
            return list;
        }
    }
}
