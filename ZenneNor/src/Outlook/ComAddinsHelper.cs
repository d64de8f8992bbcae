/*
 * Walks Outlook's COM add-in list, logs each add-in's GUID, ProgId and connection state, and
 * reacts when a connected OutlookChangeNotifier.Connect add-in is found. In that case it reads the
 * add-in's LoadBehavior value under HKLM and asks the user through a Yes/No dialog whose Yes
 * button carries the elevation shield. On Yes, it runs reg.exe elevated to write 0 into
 * LoadBehavior, then re-reads the value to check the write. Every COM object fetched is released
 * in a finally block. Once the application check has passed, failures are logged rather than
 * rethrown.
 */
using System;

using Microsoft.Office.Core;
using Microsoft.Win32;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;
using ZenneNor.Public;
using ZenreNor;

namespace ZenneNor.Outlook
{
    public class COMAddInsHelper
    {
        public COMAddInsHelper()
        {
        }

        /// <summary>
        /// The collection is released in the outer finally and each add-in in the inner one, so a
        /// failure reading one add-in is logged and the loop goes on to the next.
        /// </summary>
        public void ProcessAddIns()
        {
            if (Globals.Application == null) { throw new InvalidOperationException("Unable to access application instance"); }
            Logger.Verbose("Processing COM AddIns...");
            COMAddIns com_addins = null;
            try
            {
                com_addins = Globals.Application.COMAddIns;
                // Office COM collections are 1-based, so the index runs from 1 to Count inclusive;
                // with three add-ins it reads items 1, 2 and 3.
                for (Int32 i = 1; i <= com_addins.Count; i++)
                {
                    COMAddIn com_addin = null;
                    try
                    {
                        // Item takes its index by ref as an Object, so the Int32 is boxed into a
                        // local first.
                        Object index = i;
                        com_addin = com_addins.Item(ref index);
                        String id = com_addin.Guid;
                        String progId = com_addin.ProgId;
                        Boolean isLoaded = com_addin.Connect;
                        Logger.Verbose("COMAddIn: {0} {1} ({2}connected)", id, progId, isLoaded ? "" : "not ");
                        // The entry for this add-in itself is only logged; matching is by exact,
                        // case-sensitive ProgId.
                        if ("ZenreNor.Connect" == progId)
                        {
                            Logger.Verbose("^ that's me.");
                        }
                        else if (isLoaded && "OutlookChangeNotifier.Connect" == progId)
                        {
                            // Only a connected OutlookChangeNotifier leads to the registry prompt;
                            // an installed but disconnected one is just logged like any other
                            // add-in.
                            Logger.Warning("Detected 'OutlookChangeNotifier.Connect' addin, which is known to cause compatibility problems.");
                            DisableOutlookChangeNotifier();
                        }
                    }
                    catch (Exception e)
                    {
                        Tools.LogException(e, "error getting COMAddIn info");
                    }
                    finally
                    {
                        Utils.ReleaseComObject(com_addin);
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error processing COMAddIns");
            }
            finally
            {
                Utils.ReleaseComObject(com_addins);
            }
        }

        /// <summary>
        /// Returns true only when LoadBehavior reads back as 0 after reg.exe ran; a missing key, a
        /// declined prompt, a value still non-zero or any exception gives false.
        /// </summary>
        private Boolean DisableOutlookChangeNotifier()
        {
            RegistryKey key = null;
            try
            {
                // The key is opened read-only; the write itself goes through reg.exe run with
                // elevation (see RunRegExe).
                key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\Outlook\Addins\OutlookChangeNotifier.Connect", RegistryKeyPermissionCheck.ReadSubTree);
                if (key != null)
                {
                    Logger.Verbose("Found existing key '{0}', checking 'LoadBehavior'...", key.Name);
                    Object value = key.GetValue("LoadBehavior");
                    // A REG_DWORD comes back as Int32; a missing value, another type or 0 all take
                    // the "already empty or 0" branch, so the user is asked only when a non-zero
                    // DWORD is present.
                    if (value != null && value is Int32 && (Int32)value != 0)
                    {
                        Int32 current_value = (Int32)value;
                        Logger.Info(@"Current value of SOFTWARE\Microsoft\Office\Outlook\Addins\OutlookChangeNotifier.Connect\LoadBehavior is {0}", current_value);
                        if (DialogResult.Yes == AskToDisableOutlookChangeNotifier())
                        {                            
                            Logger.Verbose(@"About to set value of SOFTWARE\Microsoft\Office\Outlook\Addins\OutlookChangeNotifier.Connect\LoadBehavior to '0'...");
                            // /t REG_DWORD /d 0 writes the value as a DWORD 0, and /f overwrites
                            // it without reg.exe asking for confirmation.
                            RunRegExe(@"ADD HKLM\SOFTWARE\Microsoft\Office\Outlook\Addins\OutlookChangeNotifier.Connect /v LoadBehavior /t REG_DWORD /d 0 /f");
                            // Re-reads through the key opened above to confirm the change; if
                            // reg.exe did not run (declined elevation, no admin rights), the old
                            // value is still read and the warning below is logged.
                            value = key.GetValue("LoadBehavior");
                            if (value != null && value is Int32 && (Int32)value == 0)
                            {
                                Logger.Info(@"Successfully set value of SOFTWARE\Microsoft\Office\Outlook\Addins\OutlookChangeNotifier.Connect\LoadBehavior to '0'.");
                                return true;
                            }
                            else
                            {
                                Logger.Warning(@"Value of SOFTWARE\Microsoft\Office\Outlook\Addins\OutlookChangeNotifier.Connect\LoadBehavior is still '{0}'.", value);
                            }
                        }
                        else
                        {
                            Logger.Info("Cancelling.");
                        }
                    }
                    else
                    {
                        Logger.Info(@"Value of SOFTWARE\Microsoft\Office\Outlook\Addins\OutlookChangeNotifier.Connect\LoadBehavior already empty or 0.");
                    }
                }
                else
                {
                    Logger.Info(@"Value of SOFTWARE\Microsoft\Office\Outlook\Addins\OutlookChangeNotifier.Connect\LoadBehavior not found.");
                }
            }
            catch (Exception ex)
            {
                Tools.LogException(ex, "error disabling OutlookChangeNotifier");
            }
            finally
            {
                // Closing is wrapped in its own try so a failure there cannot replace the result
                // or follow an exception already logged.
                if (key != null)
                {
                    try { key.Close(); key = null; }
                    catch { }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the prompt as the "detected" text, a blank line, then the question, titled with
        /// the product name; the result is whatever DialogResult the ElevationMessageBox returns.
        /// </summary>
        private DialogResult AskToDisableOutlookChangeNotifier()
        {
            DialogResult result = new COMAddInsHelper.ElevationMessageBox()
            {
                FadeIn = false,
                Caption = ZenneNor.Configuration.Settings.ProductName,
                Message = String.Format("{0}{1}{1}{2}",
                    ZenneNor.Properties.Resources.ChangeNotifierDetected,
                    Environment.NewLine,
                    ZenneNor.Properties.Resources.DisableAddinNow)
            }.ShowDialog();
            return result;
        }

        /// <summary>
        /// Runs reg.exe and blocks until it exits. On Windows major version 6 or higher, the
        /// "runas" verb makes Windows show the UAC elevation prompt. Older versions have no such
        /// prompt, so reg.exe starts only when the current user is already in the Administrators
        /// role; otherwise an error dialog is shown and nothing runs.
        /// </summary>
        private void RunRegExe(String arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo("reg.exe", arguments);
            psi.WindowStyle = ProcessWindowStyle.Minimized;

            // request elevation
            if (6 <= Environment.OSVersion.Version.Major)
            {
                psi.Verb = "runas"; // Windows Vista or later
            }
            else
            {
                WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    Logger.Error("No admin rights found, no elevation available, won't run reg.exe.");
                    ZenneNor.Forms.OXMessageBox.ShowDialog(Properties.Resources.ErrorNoAdminPrivileges, 
                        Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            Logger.Info("Executing '{0} {1}'", psi.FileName, psi.Arguments);
            try
            {
                Process process = Process.Start(psi);
                // Waiting keeps the caller from re-reading LoadBehavior before reg.exe has written
                // it.
                process.WaitForExit(); // wait until process has exited
                Logger.Info("Finished, exit code is {0}", process.ExitCode);
            }
            catch (Win32Exception ex)
            {
                // Declining the UAC prompt makes Process.Start throw Win32Exception, which is
                // logged here so the caller goes on to its read-back check.
                Tools.LogException(ex, "error running reg.exe");
            }
        }

        /// <summary>
        /// Yes/No variant of the product's message box: the third button is hidden and, on Windows
        /// major version 6 or later, the Yes button shows the UAC shield to signal that the action
        /// needs elevation.
        /// </summary>
        private class ElevationMessageBox : ZenneNor.Forms.OXMessageBox
        {
            const int BCM_FIRST = 0x1600;
            /// <summary>
            /// Button message that makes a button draw the UAC shield icon.
            /// </summary>
            const int BCM_SETSHIELD = (BCM_FIRST + 0x000C);

            [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SendMessage")]
            public static extern uint SendMessage(IntPtr hWnd, UInt32 msg, UInt32 wParam, UInt32 lParam);

            public ElevationMessageBox()
                : base()
            {
                this.button1.Text = ZenneNor.Properties.Resources.ButtonTextNo;
                this.button2.Text = ZenneNor.Properties.Resources.ButtonTextYes;
                if (6 <= Environment.OSVersion.Version.Major)
                {
                    // Only a system-drawn button renders the shield, so FlatStyle.System is set
                    // before the message is sent; the non-zero lParam turns the shield on.
                    button2.FlatStyle = FlatStyle.System;
                    ElevationMessageBox.SendMessage(this.button2.Handle, BCM_SETSHIELD, 0, 0xFFFFFFFF);
                }
                button3.Visible = false;
                this.Icon = System.Windows.Forms.MessageBoxIcon.Question;
            }
        }
    }
}
