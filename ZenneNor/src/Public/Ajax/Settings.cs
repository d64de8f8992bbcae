namespace ZenneNor.Public.Ajax
{
    #region Using

    using System;
    using System.Net;

    #endregion Using

    /// <summary>
    /// Configuration.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Configures the HTTP Client to use default client name and version from calling assembly.
        /// </summary>
        /// <param name="serverURL">The server URL.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        public static void Init(string serverURL, string username, string password)
        {
            System.Reflection.AssemblyName assemblyName = System.Reflection.Assembly.GetCallingAssembly().GetName();
            // Assembly.GetCallingAssembly is only right when this method is called directly, not
            // through another wrapper.
            Settings.Init(serverURL, username, password, string.Format("ZenneNor.HTTPClient.{0}", assemblyName.Name), assemblyName.Version.ToString());
        }

        /// <summary>
        /// Inits the specified server URL.
        /// </summary>
        /// <param name="serverURL">The server URL.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        public static void Init(string serverURL, string username, string password, string clientName, string clientVersion)
        {
            // if the serverURL, username or password changed now, we reset the session id
            if (null != Settings.SessionId)
            {
                // The session is dropped only when the server, username or password change; new
                // client name or version keep it.
                if (Settings.ServerURL != serverURL ||
                    Settings.Username != username ||
                    Settings.Password != password)
                {
                    Settings.SessionId = null;
                }
            }

            // set
            Settings.ServerURL = serverURL;
            Settings.Username = username;
            Settings.Password = password;
            Settings.ClientName = clientName;
            Settings.ClientVersion = clientVersion;
        }

        /// <summary>
        /// Initializes the <see cref="Settings"/> class.
        /// </summary>
        static Settings()
        {
            // The default proxy is stored so that HttpClient can tell when the caller has chosen a
            // different one.
            Settings.Proxy = WebRequest.DefaultWebProxy;
        }

        /// <summary>
        /// Gets or sets the server's URI.
        /// </summary>
        /// <value>The server URI.</value>
        public static string ServerURL { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        public static string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public static string Password { get; set; }

        /// <summary>
        /// Gets or sets the session id.
        /// </summary>
        /// <value>The session id.</value>
        public static string SessionId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [bypass invalid certificates].
        /// </summary>
        /// <value>
        ///    <c>true</c> if [bypass invalid certificates]; otherwise, <c>false</c>.
        /// </value>
        public static bool BypassInvalidCertificates { get; set; }

        /// <summary>
        /// Gets the name of the client.
        /// </summary>
        /// <value>The name of the client.</value>
        public static string ClientName { get; set; }

        /// <summary>
        /// Gets the client version.
        /// </summary>
        /// <value>The client version.</value>
        public static string ClientVersion { get; set; }

        /// <summary>
        /// Log post data. This can produce a big overhead data.
        /// </summary>
        /// <value><c>true</c> if log post data; otherwise, <c>false</c>.</value>
        public static bool LogPostData { get; set; }

        /// <summary>
        /// Force HTTP version 1.0
        /// </summary>
        /// <value><c>true</c> to force HTTP version 1.0; otherwise, <c>false</c>.</value>
        public static bool ForceHTTP10 { get; set; }

        /// <summary>
        /// Gets or sets the proxy.
        /// </summary>
        /// <value>The proxy.</value>
        public static IWebProxy Proxy { get; set; }
    }
}
