// Stand-in for Outlook itself (OUTLOOK.EXE): reads the MAPI profile, puts the sync provider's
// stand-in behind the store's folders (MAPI32's property calls reach it through stubs/native),
// writes the registry values an installation holds and loads the COM add-in by its ProgId as
// Outlook does. Explorer.cs shows its windows.
// Start: mono OUTLOOK.exe [/profile NAME] [/version 15.0]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using OfficeModel;
using ProfMan;
using SYTENOR;
using ZenneNor.Interop.Extensibility;

namespace OutlookHost
{
    public class Host
    {
        const string ProgId = "ZenreNor.Connect";
        const uint PR_IOXSYNC = 0x67000014;
        public readonly MApplication App;
        // Null when the profile has no sync service.
        public readonly Provider Provider;
        public object AddIn;
        // The explorer's window, which FindWindow finds by Outlook's window class and its caption.
        public System.Windows.Forms.Form Window;

        delegate int PropHandler(IntPtr unknown, uint tag, ref long value, int set);
        [DllImport("MAPI32.DLL")] static extern void SetPropHandler(PropHandler handler);
        static PropHandler handler;
        delegate IntPtr WindowHandler(string className, string windowName);
        [DllImport("user32")] static extern void SetWindowHandler(WindowHandler handler);
        static WindowHandler windowHandler;
        // Outlook's status bar (versions up to 14): found below the window, its text set by message.
        public System.Windows.Forms.Control StatusBar;
        delegate IntPtr ChildHandler(IntPtr parent, IntPtr className);
        delegate IntPtr MessageHandler(IntPtr window, uint msg, IntPtr text);
        [DllImport("user32.dll")] static extern void SetStatusBarHandlers(ChildHandler child, MessageHandler message);
        static ChildHandler childHandler;
        static MessageHandler messageHandler;

        public Host(string profileName, string version)
        {
            App = new MApplication(version);
            Profiles profiles = new Profiles();
            Profile profile = profileName != null ? profiles[profileName] : Enumerable.Range(1, profiles.Count).Select(i => profiles[i]).FirstOrDefault(p => p.Default);
            Service service = profile == null ? null : Enumerable.Range(1, profile.Services.Count).Select(i => profile.Services[i]).FirstOrDefault(s => s.ServiceName == "SYTENOR_SVC");
            if (service != null)
            {
                Provider = new Provider(App.Session) { Profile = profile.Name, ServiceID = service.UID, ServerURL = (string)service.GetProperty(0x6600001E),
                    User = (string)service.GetProperty(0x6601001F), Password = (string)service.GetProperty(0x67F0001F) };
                Provider.UserID = ServerUserID(Provider.ServerURL, Provider.User, Provider.Password);
            }
            AddFolders();
            SetPropHandler(handler = OnProperty);
            SetStatusBarHandlers(childHandler = (parent, className) => StatusBar != null && parent == Window.Handle && Marshal.PtrToStringUni(className) == "msctls_statusbar32" ? StatusBar.Handle : IntPtr.Zero,
                messageHandler = (window, msg, text) =>
                {
                    if (StatusBar == null || window != StatusBar.Handle || msg != 0x40B) return IntPtr.Zero; // SB_SETTEXTW
                    StatusBar.Text = Marshal.PtrToStringUni(text);
                    return (IntPtr)1;
                });
            SetWindowHandler(windowHandler = (className, windowName) => Window != null && className == "rctrl_renwnd32" && (windowName == null || windowName == App.Explorer.Caption) ? Window.Handle : IntPtr.Zero);
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"Outlook.Application\CurVer"))
                key.SetValue("", "Outlook.Application." + new Version(version).Major);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE"))
            {
                key.SetValue("", typeof(Host).Assembly.Location);
                key.SetValue("Path", Path.GetDirectoryName(typeof(Host).Assembly.Location));
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Nls\CodePage"))
                key.SetValue("ACP", "1252");
        }

        // The user's id on the server: the user whose address starts with the login name. The
        // server's users and groups also make the global address list, with the provider's entry ids.
        int ServerUserID(string url, string user, string password)
        {
            try
            {
                string server = url.Replace("usm-json", "").TrimEnd('/');
                WebClient web = new WebClient();
                string session = (string)JObject.Parse(web.UploadString(server + "/ajax/login?action=login", "name=" + Uri.EscapeDataString(user) + "&password=" + Uri.EscapeDataString(password)))["session"];
                JToken users = JObject.Parse(web.DownloadString(server + "/ajax/user?action=all&columns=1,610,500,555&session=" + session))["data"];
                MAddressEntry Entry(OXABEIDTYPE type, JToken id, JToken name, JToken address, OlDisplayType display = OlDisplayType.olUser)
                {
                    Provider.OX2ABEID(type, (uint)id, out string hex);
                    return new MAddressEntry { ID = hex, Name = (string)name, Address = (string)address, DisplayType = display };
                }
                var gal = new MAddressList { Name = "Global Address List", ID = "00000000A106C2C581964492A3CAC9DAF473A216" };
                gal.AddressEntries.List.AddRange(users.Select(u => Entry(OXABEIDTYPE.OXABEID_USER, u[0], u[2], u[3])));
                foreach (JToken g in JObject.Parse(web.UploadString(server + "/ajax/group?action=search&session=" + session, "PUT", "{}"))["data"])
                {
                    MAddressEntry group = Entry(OXABEIDTYPE.OXABEID_GROUP, g["id"], g["display_name"], null, OlDisplayType.olDistList);
                    group.Members = new MAddressEntries();
                    group.Members.List.AddRange(gal.AddressEntries.List.Where(e => e.DisplayType == OlDisplayType.olUser && g["members"].Any(m => Entry(OXABEIDTYPE.OXABEID_USER, m, null, null).ID == e.ID)));
                    gal.AddressEntries.List.Add(group);
                }
                App.Session.AddressLists.List.Add(gal);
                return (int)users.First(row => row[1].Any(a => ((string)a).StartsWith(user + "@")))[0];
            }
            catch { return 0; }
        }

        // The store's folders and a few items; the provider knows each folder's server id, type,
        // permissions, own rights, owner (creator) and (mail folders) capabilities.
        void AddFolders()
        {
            const int all = 403710016, read = 257;
            string own = "[{\"bits\":" + all + ",\"entity\":" + Provider?.UserID + ",\"group\":false}]";
            MFolder root = App.Session.Folders.Add(Provider == null ? "Personal Folders" : "ZenneNor - " + Provider.User);
            MFolder Add(MFolder parent, string name, object kind, string id, int type, int rights, string permissions, string item = null, int? owner = null)
            {
                MFolder folder = parent?.Folders.Add(name, kind) ?? root;
                if (kind is OlDefaultFolders d && !App.Session.Defaults.ContainsKey(d)) App.Session.Defaults[d] = folder;
                if (item != null)
                {
                    MItem i = (MItem)folder.Items.Add();
                    i.Subject = item;
                    if (i is MContactItem contact) contact.FileAs = item;
                    i.Save();
                }
                if (Provider == null) return folder;
                var props = Provider.Props(folder.EntryID);
                props[Provider.PR_OXFOLDER_ID] = id;
                props[Provider.PR_OXFOLDER_TYPE] = type;
                props[Provider.PR_OXFOLDER_OWN_RIGHTS] = rights;
                props[Provider.PR_OXFOLDER_PERMISSIONS] = permissions;
                if (type == 7) props[Provider.PR_OXFOLDER_CAPABILITES] = 17;
                if (type != 5 && type != 2)
                {
                    // The folder's owner: the user, or who shares it; the server names none for public folders.
                    Provider.OX2ABEID(OXABEIDTYPE.OXABEID_USER, (uint)(owner ?? Provider.UserID), out string creator);
                    props[Provider.PR_CREATOR_ENTRYID] = creator;
                }
                return folder;
            }
            Add(null, null, null, "1", 5, 1, "[]");
            Add(root, "Inbox", OlDefaultFolders.olFolderInbox, "default0/INBOX", 7, all, own, "Welcome to ZenneNor");
            Add(root, "Sent Items", null, "default0/Sent", 7, all, own);
            Add(root, "Drafts", OlDefaultFolders.olFolderDrafts, "default0/Drafts", 7, all, own);
            Add(root, "Deleted Items", OlDefaultFolders.olFolderDeletedItems, "default0/Trash", 7, all, own);
            Add(root, "Calendar", OlDefaultFolders.olFolderCalendar, "24", 1, all, own, "Team meeting");
            Add(root, "Contacts", OlDefaultFolders.olFolderContacts, "25", 1, all, own, "Berg, Anna");
            Add(root, "Tasks", OlDefaultFolders.olFolderTasks, "26", 1, all, own, "Write the report");
            MFolder publicFolders = Add(root, "Public folders", null, "2", 5, 1, "[]");
            Add(publicFolders, "Global address book", OlDefaultFolders.olFolderContacts, "6", 2, read, "[{\"bits\":257,\"entity\":0,\"group\":true}]", "Kuhn, Ben");
            MFolder shared = Add(root, "Shared folders", null, "3", 5, 1, "[]");
            Add(shared, "Calendar (ben)", OlDefaultFolders.olFolderCalendar, "27", 3, read,
                "[{\"bits\":" + all + ",\"entity\":4,\"group\":false},{\"bits\":257,\"entity\":" + Provider?.UserID + ",\"group\":false}]", "Sales call", 4);
        }

        // MAPI32's HrGetOneProp/HrSetOneProp on a folder of the provider's store: PR_IOXSYNC is the
        // provider's IUnknown, the other long properties are the folder's.
        int OnProperty(IntPtr unknown, uint tag, ref long value, int set)
        {
            try
            {
                MFolder folder = Marshal.GetObjectForIUnknown(unknown) as MFolder;
                if (Provider == null || folder == null || Provider.Props(folder.EntryID).Count == 0) return 1;
                if (set != 0) Provider.Props(folder.EntryID)[tag] = value;
                else value = PR_IOXSYNC == tag ? Marshal.GetIUnknownForObject(Provider).ToInt64() : Convert.ToInt64(Provider.Get(folder.EntryID, tag));
                return 0;
            }
            catch { return 1; }
        }

        // Creates the add-in by its ProgId from ZenreNor.dll beside the host and connects it.
        public void Start()
        {
            // Outlook finds a COM add-in through its registration under the Office Addins registry
            // key. This stub only looks for ZenreNor.dll in the host's own folder.
            Assembly assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), "ZenreNor.dll"));
            Type type = assembly.GetTypes().First(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == ProgId);
            AddIn = Activator.CreateInstance(type);
            Array custom = new object[0];
            ((IDTExtensibility2)AddIn).OnConnection(App, ext_ConnectMode.ext_cm_Startup, App.COMAddIns.Add(ProgId, type.GUID.ToString("B")), ref custom);
            ((IDTExtensibility2)AddIn).OnStartupComplete(ref custom);
        }

        public void Close()
        {
            Array custom = new object[0];
            // Outlook 2010 and later skip OnBeginShutdown and OnDisconnection at exit by default
            // (fast shutdown). This stub always calls both, after the explorer's Close.
            App.Explorer.FireClose();
            ((IDTExtensibility2)AddIn).OnBeginShutdown(ref custom);
            ((IDTExtensibility2)AddIn).OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        // A ribbon callback by name, as Office calls it: with as many of the arguments as it takes.
        public object Call(string method, params object[] args)
        {
            MethodInfo m = AddIn.GetType().GetMethod(method);
            return m.Invoke(AddIn, args.Take(m.GetParameters().Length).ToArray());
        }

        [STAThread]
        static void Main(string[] args)
        {
            string Arg(string name) { int i = Array.FindIndex(args, a => a.Equals(name, StringComparison.OrdinalIgnoreCase)); return i >= 0 && i + 1 < args.Length ? args[i + 1] : null; }
            Host host = new Host(Arg("/profile"), Arg("/version") ?? "15.0");
            Explorer explorer = new Explorer(host); // as in Outlook, the window is there when the add-in loads
            host.Start();
            System.Windows.Forms.Application.Run(explorer);
        }
    }
}
