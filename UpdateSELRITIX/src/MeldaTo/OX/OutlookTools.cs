/*
 * Starts Outlook, finds and closes its running processes, and turns Windows error codes into text.
 * StartOutlook looks up the executable in the App Paths registry key and launches it with a
 * /profile argument. CloseOutlook asks each Outlook process to close and waits up to about 30
 * seconds for each one. It then shows a Retry/Cancel box for as long as any Outlook process
 * remains. The public static stopClosingOutlook flag can be set from elsewhere to abort that wait.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text;

namespace MeldaTo.OX
{
    public static class OutlookTools
    {
        /// <summary>
        /// Checked every 100 ms while CloseOutlook waits for a process to exit; once true,
        /// CloseOutlook returns false at once.
        /// </summary>
        public static bool stopClosingOutlook = false;

        [DllImport("kernel32.dll")]
        public static extern int FormatMessage(int dwFlags, IntPtr lpSource, int dwMessageId, int dwLanguageId, StringBuilder lpBuffer, int nSize, IntPtr Arguments);

        public static string GetSystemMessage(int errorCode)
        {
            // 4096 is FORMAT_MESSAGE_FROM_SYSTEM, so the text comes from the system message table
            // and no insert arguments are used.
            int FORMAT_MESSAGE_FROM_SYSTEM = 4096;

            int bufferLength = 512;
            int dwFlags = FORMAT_MESSAGE_FROM_SYSTEM;

            StringBuilder buffer = new StringBuilder(bufferLength);
            // The returned character count is ignored; the text is read from the buffer, which is
            // capped at its 512-character capacity.
            FormatMessage(dwFlags, IntPtr.Zero, errorCode, 0, buffer, buffer.Capacity, IntPtr.Zero);
            int length = buffer.Length;
            // System messages end in "\r\n", so trimming '\n' first and then '\r' strips that
            // pair; "Access is denied.\r\n" becomes "Access is denied.".
            if (length > 0 && buffer[length - 1] == '\n')
            {
                length--;
            }
            if (length > 0 && buffer[length - 1] == '\r')
            {
                length--;
            }
            buffer.Length = length;
            return buffer.ToString();
        }

        public static void StartOutlook(string ProfileName)
        {
            Process outlook = new Process();

            // The quotes keep a profile name that contains spaces together as one argument.
            outlook.StartInfo = new ProcessStartInfo(GetOutlookPath(), string.Format("/profile \"{0}\"", ProfileName));
            outlook.Start();
            outlook.WaitForInputIdle();
        }

        private static string GetOutlookPath()
        {
            RegistryKey key = Registry.LocalMachine;
            key = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE");
            string strOutlookExe = key.GetValue("Path").ToString();
            // The key's default value is the program's full path; Path + "\OUTLOOK.EXE" names no file
            // where paths use '/' and are case-sensitive (Mono).
            string strFullPath = key.GetValue("") as string;
            key.Close();

            if (File.Exists(strFullPath))
                return strFullPath;

            // Adds a backslash only when one is missing, so "C:\Office" and "C:\Office\" both give
            // "C:\Office\OUTLOOK.EXE".
            if (!strOutlookExe.EndsWith("\\"))
                return strOutlookExe = strOutlookExe + @"\" + "OUTLOOK.EXE";
            else
                return strOutlookExe = strOutlookExe + "OUTLOOK.EXE";
        }

        // Mono names a managed program's process after the runtime (mono-sgen): there the Outlook
        // stand-in ("mono OUTLOOK.exe") is found by its command line.
        private static Process[] GetOutlookProcesses()
        {
            List<Process> found = new List<Process>(Process.GetProcessesByName("OUTLOOK"));
            foreach (Process p in Process.GetProcessesByName("mono-sgen"))
            {
                // /proc/<pid>/cmdline holds the arguments separated by NUL bytes; File.Exists
                // skips systems without /proc.
                string cmdline = "/proc/" + p.Id + "/cmdline";
                if (File.Exists(cmdline) && Array.Exists(File.ReadAllText(cmdline).Split('\0'), a => Path.GetFileName(a).Equals("OUTLOOK.exe", StringComparison.OrdinalIgnoreCase)))
                    found.Add(p);
            }
            return found.ToArray();
        }

        public static bool CloseOutlook(string ErrorMessage, string ProductName)
        {
            Process[] olProcess = GetOutlookProcesses();

            foreach (Process p in olProcess)
            {
                // Sends a close request as if the user had closed the window, which lets Outlook
                // shut down on its own.
                p.CloseMainWindow();

                DateTime now = DateTime.Now;
                while (!p.HasExited)
                {
                    if (OutlookTools.stopClosingOutlook)
                        return false;

                    // After about 30 seconds the wait for this process is given up and the loop
                    // moves on to the next process.
                    TimeSpan diff = DateTime.Now - now;
                    if (diff.Seconds >= 30)
                        break;
                    Thread.Sleep(100);
                }
            }

            // Gives exiting processes a moment before the process list is read again.
            Thread.Sleep(1000);

            olProcess = null;
            olProcess = GetOutlookProcesses();

            // Retry rescans the processes and Cancel returns false; true is returned only when no
            // Outlook process remains.
            while (olProcess.Length > 0)
            {
                if (MessageBox.Show(ErrorMessage, ProductName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Retry)
                {
                    olProcess = null;
                    olProcess = GetOutlookProcesses();
                }
                else
                    return false;
            }

            return true;
        }
    }

}
