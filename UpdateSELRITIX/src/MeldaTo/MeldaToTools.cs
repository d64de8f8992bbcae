using System;
using System.Collections.Generic;
using System.Diagnostics;

using ZenneNor;

namespace MeldaTo
{
    public static class MeldaToTools
    {
        // The key the add-in (TrayIcon, OptionsDialog) encrypts the password with.
        private const string PasswordKey = "UPDATER_KEY_PLACEHOLDER";

        /// <summary>
        /// Reads "-name value" pairs; false when one of the seven arguments is missing or empty.
        /// </summary>
        public static bool ProcessArgs(string[] args, out MeldaToInformation info)
        {
            info = new MeldaToInformation();
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i].StartsWith("-"))
                    values[args[i]] = args[++i];

            foreach (string name in new string[] { "-username", "-password", "-downloadurl", "-availableaddinversion", "-profilename", "-productname", "-md5" })
            {
                if (!values.ContainsKey(name) || values[name].Length == 0)
                {
                    Logger.Error("Argument {0} is missing", name);
                    return false;
                }
            }

            info.Username = values["-username"];
            info.Password = OXCrypt.DecryptString(values["-password"], PasswordKey);
            info.DownloadUrl = values["-downloadurl"];
            info.AvailableVersion = values["-availableaddinversion"];
            info.ProfileName = values["-profilename"];
            info.ProductName = values["-productname"];
            info.MD5 = values["-md5"];
            return true;
        }

        /// <summary>
        /// Installs the package with msiexec, a verbose log and the given properties; returns its exit code.
        /// </summary>
        public static int ExecuteMSI(string msiPath, string logPath, string properties)
        {
            ProcessStartInfo psi = new ProcessStartInfo("msiexec", string.Format("/i \"{0}\" /qb /l*v \"{1}\" {2}", msiPath, logPath, properties));
            psi.UseShellExecute = false;
            Logger.Info("Running msiexec for {0}", msiPath);
            using (Process msiexec = Process.Start(psi))
            {
                msiexec.WaitForExit();
                Logger.Info("msiexec exited with {0}", msiexec.ExitCode);
                return msiexec.ExitCode;
            }
        }
    }
}
