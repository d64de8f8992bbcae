/*
 * Finds the product's install folder, hooks the global exception handlers and an assembly
 * resolver, then starts the support window. The install folder is read once from the registry,
 * with a Program Files fallback. The resolver looks up referenced assemblies in that folder and
 * its Profile subfolder. Start then loads the settings and sets up the logger before the form
 * runs, with an optional profile name taken from the first command-line argument.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using ZenneNor.Configuration;
using ZenneNor.Public;
using System.Text;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Runtime;

namespace ZenneNor.SupportTool
{
    static class Program
    {
        //current ZenreNor Folder
        private static string _zenreNorDir = null;
        /// <summary>
        /// The result is cached in _zenreNorDir. After the first call, whether from the registry or
        /// the fallback, the registry is never read again.
        /// </summary>
        public static string ZenreNorDir {
            get {
                if (_zenreNorDir == null) {
                    RegistryKey rkey = null;
                    try {
                        rkey = Registry.LocalMachine.OpenSubKey("Software\\ZenneNor\\OXtender2", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                        if (rkey!=null) {
                            // The `as string` cast gives null for a value that is not a string,
                            // which sends control to the fallback path below, just as a missing
                            // key or a thrown exception does.
                            _zenreNorDir = rkey.GetValue("InstallDir") as string;
                        }
                    } catch (Exception e) {
                        Console.WriteLine("error getting zenrenor directory: {0}", e);
                    }

                }
                if (_zenreNorDir == null) {
                    _zenreNorDir = string.Format("{0}\\ZenneNor\\OXtender 2 for Microsoft Outlook", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                    Console.WriteLine("unable to determine zenrenor directory, falling back to {0}", _zenreNorDir);
                }
                return _zenreNorDir;
            }
        }
        /// <summary>
        /// Built again on each call from the cached install folder, so it always matches
        /// ZenreNorDir.
        /// </summary>
        public static string ProfileHelperDir { get { return string.Format("{0}\\Profile", ZenreNorDir); } }

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            // Hooked before Start runs. Start is a separate method, so the ZenneNor types it uses
            // are loaded only when it is first called, after the resolver can find them in the
            // install folder.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Start();
        }

        //global Exception handlers

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {
            Exception error = e.Exception;
            ShowUnhandledException(error);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            // ExceptionObject can be any object; anything that is not an Exception reaches
            // ShowUnhandledException as null.
            Exception error = e.ExceptionObject as Exception;
            ShowUnhandledException(error);
        }
        /// <summary>
        /// Logging and the dialog each have their own swallowing try, so a failure in either cannot
        /// raise a new exception out of a global handler. Logging runs first, so the record is kept
        /// even if the dialog fails.
        /// </summary>
        private static void ShowUnhandledException(Exception e) {
            try {
                Tools.LogException(e);
            }
            catch { }
            try {
                var s = new StringBuilder();
                s.AppendLine("The application has encountered an unhandled exception:");
                s.AppendLine();
                s.AppendLine(e.Message);
                s.AppendLine();
                s.AppendLine("If the error persists, please contact your administrator.");
                MessageBox.Show(s.ToString(), Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch { }
        }

        private static void Start()
        {
            // initialize settings
            Settings.Load();

            // initialize logger
            string logFile = string.Format(@"{0}\{1}.log", Settings.DataDir, Assembly.GetExecutingAssembly().GetName().Name);
            // The first try logs at Verbose to a file named after this assembly inside
            // Settings.DataDir. On ArgumentException the logger is set up again with the
            // configured text file, and Settings.LogLevel is forced to Verbose. Any other failure
            // is wrapped in an ApplicationException for the global handlers.
            try {
                Logger.Init(TraceLevel.Verbose, Settings.LogAutoFlush, logFile, Settings.LogConsole);
            }
            catch (ArgumentException) {
                Settings.LogLevel = TraceLevel.Verbose;
                Logger.Init(Settings.LogLevel, Settings.LogAutoFlush, Settings.LogTextFile, Settings.LogConsole);
                Logger.Error("Error initializing Logger: {0} \r\n Now initialized with LogLevel verbose");
             }
            catch (Exception ex) {
                throw new System.ApplicationException(string.Format("Unable to initialize Logger: {0}", ex.Message));
            }

            //set UI culture to invariant culture
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;

            //check if a profile name was passed as argument
            var args = Environment.GetCommandLineArgs();
            // Stays null when no argument is given, and SupportForm receives null.
            string profileName = null;

            // args[0] is the executable path, so args[1] is the first user argument. Any further
            // arguments are ignored.
            if (args.Length > 1) {
                Logger.Info( "Found commandline argument for recreating profile \"{0}\"", args[1] );
                profileName = args[1];
            }

            //start up the support form
            Application.Run(new SupportForm(profileName));
        }

        //Helper function to resolve assembly locations
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly assembly = null;
            try {
                var commaIndex = args.Name.IndexOf(',');
                var unresolvedName = commaIndex < 0 ? args.Name : args.Name.Substring(0, commaIndex);
                var referencedAssemblies = Assembly.GetExecutingAssembly().GetReferencedAssemblies();

                // Only assemblies that this executable references directly are probed. For any
                // other name the handler returns null, and the runtime's normal load failure
                // follows.
                foreach (var referencedAssembly in referencedAssemblies) {
                    if (referencedAssembly.Name == unresolvedName)
                    {
                        // Probe order is the install folder .dll, then .exe, then the Profile
                        // folder .dll, then .exe. The first file that exists is loaded, and break
                        // ends this probe list.
                        foreach (var filename in new string[] { string.Format("{0}\\{1}.dll", ZenreNorDir, unresolvedName)
                                         ,string.Format("{0}\\{1}.exe", ZenreNorDir, unresolvedName)
                                         ,string.Format("{0}\\{1}.dll", ProfileHelperDir, unresolvedName)
                                         ,string.Format("{0}\\{1}.exe", ProfileHelperDir, unresolvedName)}) {
                            if (System.IO.File.Exists(filename)) {
                                assembly = Assembly.LoadFrom(filename);
                                break;
                            }
                         }
                    }
                }
            }catch(Exception e){
                Console.WriteLine("error resolving assembly: {0}", e);
            }
            // Null tells the runtime that this handler could not supply the assembly.
            return assembly;
        }
    }
}
