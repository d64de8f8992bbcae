// Stand-in for the MAPI profile library (ProfMan), which NuGet does not serve: only the members the
// profile helper and the support tool call. Profiles, their services, providers and configured
// properties live in the registry where MAPI keeps them (HKCU ...\Windows Messaging Subsystem\
// Profiles, the default profile in its DefaultProfile value); a service is added as MAPISVC.INF
// beside this assembly describes it, and Configure plays the sync service's settings dialog.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ProfMan
{
    public enum ServiceConfigureUIEnum { fNeverShowUI, fShowUIAllowed, fAlwaysShowUI, ModelessConfig }

    public static class ProfManLoader
    {
        public static Profiles new_Profiles() { return new Profiles(); }

        public static PropertyBag new_PropertyBag() { return new PropertyBag(); }
    }

    /// <summary>
    /// Property values by MAPI property tag.
    /// </summary>
    public class PropertyBag : Dictionary<int, object> { }

    public interface IProfile
    {
        string Name { get; }
        Services Services { get; }
    }

    public interface IService
    {
        void Configure(ServiceConfigureUIEnum ui, int parentHandle, PropertyBag properties);
    }

    /// <summary>
    /// A registry key under HKCU; collections list its subkeys by name, indexed from 1.
    /// </summary>
    public abstract class Section
    {
        protected readonly string KeyPath;

        protected Section(string keyPath) { KeyPath = keyPath; }

        protected internal object Get(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
                return key.GetValue(name);
        }

        protected string Sub(int index)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
                return KeyPath + "\\" + key.GetSubKeyNames().OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ElementAt(index - 1);
        }

        protected int SubCount()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
                return key.SubKeyCount;
        }
    }

    public class Profiles : Section
    {
        /// <summary>
        /// Outlook 2013 and later keep profiles under
        /// Software\Microsoft\Office\&lt;version&gt;\Outlook\Profiles. This stub uses the older
        /// Windows Messaging Subsystem path for every version, including the host's default 15.0.
        /// </summary>
        internal const string Root = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";

        public Profiles() : base(Root) { }

        public int Count { get { return SubCount(); } }

        public Profile this[int index] { get { return new Profile(Sub(index)); } }

        public Profile this[string name]
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Root + "\\" + name))
                    return null == key ? null : new Profile(Root + "\\" + name);
            }
        }

        public Profile Add(string name, bool showUI, bool makeDefault, int parentHandle)
        {
            if (null != this[name])
                throw new COMException(string.Format("Profile '{0}' exists.", name), unchecked((int)0x80070005));
            // The emulated registry lowercases key names, so the name is kept as a value too.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Root + "\\" + name))
                key.SetValue("PR_PROFILE_NAME", name);
            Profile profile = this[name];
            profile.Default = makeDefault;
            return profile;
        }

        public void Delete(string name)
        {
            this[name].Default = false;
            Registry.CurrentUser.DeleteSubKeyTree(Root + "\\" + name);
        }
    }

    public class Profile : Section, IProfile
    {
        internal Profile(string keyPath) : base(keyPath) { }

        public string Name { get { return Get("PR_PROFILE_NAME") as string; } }

        public bool Default
        {
            get { return string.Equals(new Profiles().Get("DefaultProfile") as string, Name, StringComparison.OrdinalIgnoreCase); }
            set
            {
                // Read first: under Mono, opening and closing the same key inside loses the change.
                string name = Name;
                if (value || Default)
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Profiles.Root))
                        if (value)
                            key.SetValue("DefaultProfile", name);
                        else
                            key.DeleteValue("DefaultProfile");
            }
        }

        public Services Services { get { return new Services(KeyPath); } }
    }

    public class Services : Section
    {
        internal Services(string keyPath) : base(keyPath) { }

        public int Count { get { return SubCount(); } }

        public Service this[int index] { get { return new Service(Sub(index)); } }

        public void Delete(int index) { Registry.CurrentUser.DeleteSubKeyTree(Sub(index)); }

        /// <summary>
        /// Writes the service's MAPISVC.INF section under a new service id and one key per provider
        /// it lists; a service missing there fails as MAPI_E_NOT_FOUND.
        /// </summary>
        public Service Add(string serviceName, string displayName, bool showUI, int parentHandle)
        {
            Dictionary<string, string> service = Inf(serviceName);
            service["PR_SERVICE_NAME"] = serviceName;
            service["PR_DISPLAY_NAME"] = displayName;
            string path = Write(KeyPath, service);
            foreach (string provider in service["Providers"].Split(','))
            {
                Dictionary<string, string> values = Inf(provider.Trim());
                values["PR_SERVICE_NAME"] = serviceName;
                Write(path, values);
            }
            return new Service(path);
        }

        static string Write(string parent, Dictionary<string, string> values)
        {
            string path = parent + "\\" + Guid.NewGuid().ToString("N");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
                foreach (KeyValuePair<string, string> value in values)
                    key.SetValue(value.Key, value.Value);
            return path;
        }

        static Dictionary<string, string> Inf(string section)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string current = null;
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MAPISVC.INF")))
            {
                string text = line.Trim();
                if (text.StartsWith("["))
                    current = text.Trim('[', ']');
                else if (current == section && text.Contains("="))
                    result[text.Substring(0, text.IndexOf('='))] = text.Substring(text.IndexOf('=') + 1);
            }
            if (0 == result.Count)
                throw new COMException(string.Format("'{0}' is not in MAPISVC.INF.", section), unchecked((int)0x8004010F));
            return result;
        }
    }

    public class Service : Section, IService
    {
        // The sync service's settings, as its dialog shows them.
        static readonly int[] Tags = { 0x6600001E, 0x6601001F, 0x67F0001F, 0x6605000B };
        static readonly string[] Labels = { "Server URL", "User name", "Password", "Server wins" };

        internal Service(string keyPath) : base(keyPath) { }

        public string DisplayName { get { return Get("PR_DISPLAY_NAME") as string; } }

        public string DLLName { get { return Get("PR_SERVICE_DLL_NAME") as string; } }

        public string ServiceName { get { return Get("PR_SERVICE_NAME") as string; } }

        public string ServiceEntryName { get { return Get("PR_SERVICE_ENTRY_NAME") as string; } }

        public string ServiceSupportFiles { get { return Get("PR_SERVICE_SUPPORT_FILES") as string; } }

        public Providers Providers { get { return new Providers(KeyPath); } }

        public string UID { get { return KeyPath.Substring(KeyPath.LastIndexOf('\\') + 1); } }

        /// <summary>
        /// A configured property by tag, null when not set; PT_BOOLEAN tags read back as bool.
        /// </summary>
        public object GetProperty(int tag)
        {
            object value = Get(tag.ToString("x8"));
            return null != value && 0x000B == (tag & 0xFFFF) ? Convert.ToBoolean(value) : value;
        }

        /// <summary>
        /// Stores the bag's values on the service; "always show UI" first lets the user edit them.
        /// Without a valid absolute server URL the configuration fails as the service's
        /// CVT_E_PROFILE_CONFIG_FAIL.
        /// </summary>
        public void Configure(ServiceConfigureUIEnum ui, int parentHandle, PropertyBag properties)
        {
            if (ServiceConfigureUIEnum.fAlwaysShowUI == ui)
                Edit(properties);
            object server;
            properties.TryGetValue(Tags[0], out server);
            if (!Uri.IsWellFormedUriString(server as string, UriKind.Absolute))
                throw new COMException("The server URL is missing or not valid.", unchecked((int)0x800F0006));
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
                foreach (KeyValuePair<int, object> property in properties)
                    key.SetValue(property.Key.ToString("x8"), property.Value);
        }

        void Edit(PropertyBag properties)
        {
            using (Form form = new Form { Text = DisplayName, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(370, 160) })
            {
                Control[] edits = new Control[Tags.Length];
                for (int i = 0; i < Tags.Length; i++)
                {
                    object value;
                    properties.TryGetValue(Tags[i], out value);
                    form.Controls.Add(new Label { Text = Labels[i], Location = new Point(10, 13 + 28 * i), AutoSize = true });
                    edits[i] = 0x000B == (Tags[i] & 0xFFFF)
                        ? (Control)new CheckBox { Checked = true.Equals(value) }
                        : new TextBox { Text = value as string, UseSystemPasswordChar = 2 == i, Width = 240 };
                    edits[i].Location = new Point(120, 10 + 28 * i);
                    form.Controls.Add(edits[i]);
                }
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(200, 125) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(285, 125) };
                form.Controls.AddRange(new Control[] { ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (DialogResult.OK != form.ShowDialog())
                    throw new COMException("The configuration was cancelled.", unchecked((int)0x80040113));
                for (int i = 0; i < Tags.Length; i++)
                    properties[Tags[i]] = edits[i] is CheckBox ? (object)((CheckBox)edits[i]).Checked : edits[i].Text;
            }
        }
    }

    public class Providers : Section
    {
        internal Providers(string keyPath) : base(keyPath) { }

        public int Count { get { return SubCount(); } }

        public Provider this[int index] { get { return new Provider(Sub(index)); } }
    }

    public class Provider : Section
    {
        internal Provider(string keyPath) : base(keyPath) { }

        public string DisplayName { get { return Get("PR_DISPLAY_NAME") as string; } }

        public string ProviderDisplay { get { return Get("PR_PROVIDER_DISPLAY") as string; } }

        public string ProviderDLLName { get { return Get("PR_PROVIDER_DLL_NAME") as string; } }

        public int ResourceFlags { get { return Convert.ToInt32(Get("PR_RESOURCE_FLAGS")); } }

        public int ResourceType { get { return Convert.ToInt32(Get("PR_RESOURCE_TYPE")); } }

        public string ServiceName { get { return Get("PR_SERVICE_NAME") as string; } }

        public string UID { get { return KeyPath.Substring(KeyPath.LastIndexOf('\\') + 1); } }
    }
}
