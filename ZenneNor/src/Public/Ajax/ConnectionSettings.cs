using System;

namespace ZenneNor.Public.Ajax
{
    /// <summary>
    /// ConnectionSettings containes all the information for the connection to an OX Backend. This <code>ConnectionSettings</code> setting is also used for the default backend connection.
    /// </summary>
    public class ConnectionSettings
    {
        /// <summary>
        /// The URL to the base path of the OX Web application. e.g. <code>http://mytestbackend:80/ajax</code> or <code>https://mytestbackend/ajax</code>
        /// </summary>
        public virtual string ServerURL { get; set; }

        /// <summary>
        /// The username that should be used for the login
        /// </summary>
        public virtual string Username { get; set; }

        /// <summary>
        /// The password that should be used for the login
        /// </summary>
        public virtual string Password { get; set; }

        /// <summary>
        /// The session id after a successful login; gets set by <code>Executor</code>
        /// </summary>
        public virtual string SessionId { get; set; }

        /// <summary>
        /// Should untrusted https-certificates be allowed (for debugging purposes, default is false)?
        /// </summary>
        public virtual bool BypassInvalidCertificates { get; set; }

        /// <summary>
        /// Name of this client, used for logging; default is the name of the calling assembly
        /// </summary>
        public virtual string ClientName { get; set; }

        /// <summary>
        /// Version of this client, used for logging; default is the version of the calling assembly
        /// </summary>
        public virtual string ClientVersion { get; set; }

        /// <summary>
        /// Log HTTP POST data (may be used for debugging purposes only). By default this is turned off
        /// </summary>
        public virtual bool LogPostData { get; set; }
        /// <summary>
        /// Like the documented settings, the Default instance keeps this in Settings.
        /// </summary>
        public virtual bool ForceHTTP10 { get; set; }
        
        /// <summary>
        /// The Default instance also keeps the proxy in Settings, so setting it there affects every
        /// user of Default.
        /// </summary>
        public virtual System.Net.IWebProxy Proxy { get; set; }

        /// <summary>
        /// Create new ConnectionSetting with the given parameters. <code>clientName</code> and <code>clientVersion</code> will be set using your current executing assemblies name and version.
        /// </summary>
        /// <param name="serverURL">The URL to the base path of the OX Web application. e.g. "http://mytestbackend:80/ajax" or "https://mytestbackend/ajax"</param>
        /// <param name="username">The username that should be used for the login</param>
        /// <param name="password">The password that should be used for the login</param>
        public ConnectionSettings(string serverURL, string username, string password) : this (serverURL, username, password, System.Reflection.Assembly.GetCallingAssembly().GetName().Name, System.Reflection.Assembly.GetCallingAssembly().GetName().Version.ToString()) {}
        /// <summary>
        /// Create new ConnectionSetting with the given parameters.
        /// </summary>
        /// <param name="serverURL">The URL to the base path of the OX Web application. e.g. "http://mytestbackend:80/ajax" or "https://mytestbackend/ajax"</param>
        /// <param name="username">The username that should be used for the login</param>
        /// <param name="password">The password that should be used for the login</param>
        /// <param name="clientName">The client name that should be sent during login</param>
        /// <param name="clientVersion">The client version that should be sent during login</param>
        public ConnectionSettings(string serverURL, string username, string password, string clientName, string clientVersion) : this()
        {
            // The three-argument constructor reads GetCallingAssembly inside its initializer, so
            // name and version come from the code that called it. Values go through the virtual
            // properties, so an overriding subclass receives them.
            ServerURL = serverURL;
            Username = username;
            Password = password;
            ClientName = clientName;
            ClientVersion = clientVersion;
        }

        /// <summary>
        /// Leaves every string null and every flag false; client name and version are not filled in
        /// here.
        /// </summary>
        public ConnectionSettings() {}

        /// <summary>
        /// The default connection settings. This settings are <b><i>global</i></b> to your application. So every change to the datamember will affact all other instances in your appliction.
        /// </summary>
        public static readonly ConnectionSettings Default = new DefaultConnectionSettings();

        /// <summary>
        /// The <code>DefaultConnectionSettings</code> delegate all calls to the <code>Settings</code> class which is used to store persitent particular connection settings. If you store that inside the application settings file than this <code>DefaultConnectionSettings</code> will acess those.
        /// </summary>
        private class DefaultConnectionSettings : ConnectionSettings
        {
            /// <summary>
            /// Every override reads and writes the static Settings class, so all references to
            /// Default share one store. A change made through Default changes Settings itself, and
            /// the reverse.
            /// </summary>
            public override string ServerURL
            {
                get { return Settings.ServerURL; }
                set { Settings.ServerURL = value; }
            }

            public override string Username
            {
                get { return Settings.Username; }
                set { Settings.Username = value; }
            }

            public override string Password
            {
                get { return Settings.Password; }
                set { Settings.Password = value; }
            }

            /// <summary>
            /// The session id from a login through Default is stored in Settings too, so every
            /// caller using Default sees the same session.
            /// </summary>
            public override string SessionId
            {
                get { return Settings.SessionId; }
                set { Settings.SessionId = value; }
            }

            /// <summary>
            /// Certificate bypass set on Default applies to every connection that uses Default.
            /// </summary>
            public override bool BypassInvalidCertificates
            {
                get { return Settings.BypassInvalidCertificates; }
                set { Settings.BypassInvalidCertificates = value; }
            }

            public override string ClientName
            {
                get { return Settings.ClientName; }
                set { Settings.ClientName=value; }
            }

            public override string ClientVersion
            {
                get { return Settings.ClientVersion; }
                set { Settings.ClientVersion = value; }
            }

            public override bool LogPostData
            {
                get { return Settings.LogPostData; }
                set { Settings.LogPostData=value; }
            }

            public override bool ForceHTTP10
            {
                get { return Settings.ForceHTTP10; }
                set { Settings.ForceHTTP10 = value; }
            }
            public override System.Net.IWebProxy Proxy
            {
                get { return Settings.Proxy; }
                set { Settings.Proxy = value; }
            }
        }
    }
}
