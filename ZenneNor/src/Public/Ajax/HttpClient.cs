namespace ZenneNor.Public.Ajax
{
    #region Using

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Text.RegularExpressions;

    #endregion Using

    /// <summary>
    /// HttpClient.
    /// </summary>
    public class HttpClient
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpClient"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        internal HttpClient(ConnectionSettings settings)
        {
            // store settings
            this.settings = settings;

            // initialize
            this.cookieContainer = new CookieContainer();

            // add certificate validation
            ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(this.ValidateRemoteCertificate);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpClient"/> class.
        /// Copy constructor.
        /// </summary>
        /// <param name="httpClient">The HTTP client.</param>
        internal HttpClient(HttpClient httpClient)
        {
            // copy properties
            this.HttpStatus = httpClient.HttpStatus;
            // The cookie container and settings are shared by reference, so both clients send and
            // receive the same session cookies.
            this.cookieContainer = httpClient.cookieContainer;
            this.settings = httpClient.settings;
            // Copying the cached version spares the copy a second probe request to the server.
            this._protocolVersion = httpClient._protocolVersion;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the status of the last http request.
        /// </summary>
        /// <value>The status of the last http request.</value>
        internal HttpStatusCode HttpStatus { get; private set; }

        /// <summary>
        /// Gets the protocol version, if server supports HTTP 1.1.
        /// </summary>
        /// <value>The protocol version.</value>
        private Version protocolVersion
        {
            // The first read with a server URL sends a real GET to the server; later reads return
            // the cached value.
            get
            {
                // if needed, determine HTTP version
                if (null == this._protocolVersion &&
                    false == string.IsNullOrEmpty(this.settings.ServerURL))
                {
                    try
                    {
                        Logger.Verbose("Trying to determine HTTP version for '{0}'...", this.settings.ServerURL);

                        // This probe request gets none of the proxy, cookie or timeout defaults
                        // that ApplyDefaults sets.
                        HttpWebRequest tempRequest = (HttpWebRequest)WebRequest.Create(this.settings.ServerURL);
                        tempRequest.Method = "GET";

                        using (HttpWebResponse tempResponse = (HttpWebResponse)tempRequest.GetResponse())
                        {
                            // The value is cached only when the probe succeeds; on failure the
                            // fallback below sets it to HTTP 1.0, so no second probe follows.
                            this._protocolVersion = tempResponse.ProtocolVersion;
                            tempResponse.Close();

                            Logger.Info("Got HTTP version {0}.", this._protocolVersion);
                        }
                    }
                    catch (Exception ex)
                    {
                        // log
                        Tools.LogException(ex, "Error getting protocol version");
                    }
                }

                // set HTTP version explicitly, if it can not be determined
                if (null == this._protocolVersion)
                {
                    // HTTP 1.0 is the fallback because it never needs chunked transfer encoding.
                    Logger.Warning("Unable to determine HTTP protocol version, falling back to HTTP 1.0");
                    this._protocolVersion = HttpVersion.Version10;
                }

                // return
                return this._protocolVersion;
            }
        }

        #endregion Properties

        #region HTTP Get

        /// <summary>
        /// Gets the specified request URI string.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name = "urlParameters">The url parameters.</param>
        /// <returns></returns>
        internal string Get(string requestUriString, List<Parameter> urlParameters)
        {
            // check parameters
            if (string.IsNullOrEmpty(requestUriString))
            {
                // An empty string also raises ArgumentNullException here, not only null.
                throw new ArgumentNullException("requestUriString");
            }

            // create request
            HttpWebRequest webRequest = this.CreateGetRequest(requestUriString, urlParameters);

            // get response
            return this.GetResponseString(webRequest);
        }

        /// <summary>
        /// Gets the specified request URI string.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name = "urlParameters">The url parameters.</param>
        /// <returns></returns>
        internal byte[] GetData(string requestUriString, List<Parameter> urlParameters)
        {
            // check parameters
            if (string.IsNullOrEmpty(requestUriString))
            {
                throw new ArgumentNullException("requestUriString");
            }

            // create request
            HttpWebRequest webRequest = this.CreateGetRequest(requestUriString, urlParameters);

            // get response
            return this.GetResponse(webRequest);
        }

        /// <summary>
        /// Gets the specified request URI string.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name = "urlParameters">The url parameters.</param>
        /// <param name="outputStream">The output stream.</param>
        /// <returns></returns>
        internal long GetStream(string requestUriString, List<Parameter> urlParameters, Stream outputStream)
        {
            // check parameters
            if (string.IsNullOrEmpty(requestUriString))
            {
                throw new ArgumentNullException("requestUriString");
            }

            // create request
            HttpWebRequest webRequest = this.CreateGetRequest(requestUriString, urlParameters);

            // get response
            return this.GetResponseStream(webRequest, outputStream);
        }

        /// <summary>
        /// Puts the stream.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name="outputStream">The output stream.</param>
        /// <param name="urlParameters"></param>
        /// <returns></returns>
        internal long PutStream(string requestUriString, List<Parameter> urlParameters, string data, Stream outputStream)
        {
            // check parameters
            if (string.IsNullOrEmpty(requestUriString))
            {
                throw new ArgumentNullException("requestUriString");
            }

            // create request
            HttpWebRequest webRequest = this.CreatePutRequest(requestUriString, urlParameters, data);

            // get response
            return this.GetResponseStream(webRequest, outputStream);
        }

        #endregion HTTP Get

        #region HTTP Post

        /// <summary>
        /// Posts the specified request URI string.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name="postParameters">The post parameters.</param>
        /// <returns></returns>
        internal string Post(string requestUriString, List<Parameter> postParameters)
        {
            // Passing null for the URL parameters means GetRequestUri uses the request URI
            // unchanged.
            return this.Post(requestUriString, postParameters, null);
        }

        /// <summary>
        /// Posts the specified request URI string.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name="postData">The post data.</param>
        /// <param name = "urlParameters">The url parameters.</param>
        /// <returns></returns>
        internal string Post(string requestUriString, List<byte[]> postData, List<Parameter> urlParameters)
        {
            // create request
            HttpWebRequest webRequest = this.CreatePostRequest(requestUriString, postData, urlParameters);

            // get response
            return this.GetResponseString(webRequest);
        }

        /// <summary>
        /// Posts the specified request URI string.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name="postParameters">The post parameters.</param>
        /// <param name = "urlParameters">The url parameters.</param>
        /// <returns></returns>
        internal string Post(string requestUriString, List<Parameter> postParameters, List<Parameter> urlParameters)
        {
            // create request
            HttpWebRequest webRequest = this.CreatePostRequest(requestUriString, postParameters, urlParameters);

            // get response
            return this.GetResponseString(webRequest);
        }

        #endregion HTTP Post

        #region HTTP Put

        /// <summary>
        /// Puts the specified request URI string.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name="urlParameters">The url parameters.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        internal string Put(string requestUriString, List<Parameter> urlParameters, string data)
        {
            // create request
            HttpWebRequest webRequest = this.CreatePutRequest(requestUriString, urlParameters, data);

            // get response
            return this.GetResponseString(webRequest);
        }

        /// <summary>
        /// Puts the specified request URI string.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name="urlParameters">The url parameters.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        internal string Put(string requestUriString, List<Parameter> urlParameters, System.IO.Stream data)
        {
            // create request
            HttpWebRequest webRequest = this.CreatePutRequest(requestUriString, urlParameters, data);

            // get response
            return this.GetResponseString(webRequest);
        }

        #endregion HTTP Put

        #region Helpers

        /// <summary>
        /// Validates the remote certificate.
        /// Invalid certificates are accepted only if configured.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="certificate">The certificate.</param>
        /// <param name="chain">The chain.</param>
        /// <param name="policyErrors">The policy errors.</param>
        /// <returns><c>true</c> if the certificate is accepted; otherwise, <c>false</c>.</returns>
        private bool ValidateRemoteCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors policyErrors)
        {
            // bypass, if configured
            if (this.settings.BypassInvalidCertificates &&
                sender is HttpWebRequest &&
                ((HttpWebRequest)sender).RequestUri.Host == new Uri(this.settings.ServerURL).Host)
            {
                // This callback is process-wide, so bypass is limited to requests to the
                // configured server.
                Logger.Warning("Bypassing invalid server certificate: '{0}'.", policyErrors);
                // Returning true lets the TLS handshake go on despite the reported policy errors.
                return true;
            }

            // return
            return System.Net.Security.SslPolicyErrors.None == policyErrors;
        }

        /// <summary>
        /// Bugfixes the HTTP cookie domain.
        /// This fix is required because HTTP cookies are returned with a preceding '.'
        /// at the begining of the domain name. This results in C# not inserting the new
        /// cookie back into the session CookieContainer as it fails the test of the domain in the
        /// cookie being a valid URI. This fix adds in another element into the CookieContainer
        /// m_domain table that does not have the first dot and thus passes the test. In essence
        /// there will be 2 copies of the cookie in the domain but for all versions of IE the cookie
        /// will be accepted.
        /// This fix was proposed a couple of years ago on microsoft forums.
        /// </summary>
        /// <param name="cookieContainer">The cookie container.</param>
        private void BugFix_CookieDomain(CookieContainer cookieContainer)
        {
            // Reflection reads a private field of CookieContainer and fails if the runtime names
            // it differently.
            Type containerType = typeof(CookieContainer);
            Hashtable table = (Hashtable)containerType.InvokeMember("m_domainTable",
                BindingFlags.NonPublic |
                BindingFlags.GetField |
                BindingFlags.Instance,
                null,
                cookieContainer,
                new object[] { });
            // The keys are copied first because adding entries to a Hashtable while enumerating it
            // throws.
            ArrayList keys = new ArrayList(table.Keys);
            foreach (string key in keys)
            {
                string newKey = key;
                // An empty key would throw IndexOutOfRangeException here.
                if (newKey[0] == '.')
                {
                    newKey = key.Remove(0, 1);
                    // The undotted key points at the same entry as the dotted one, so both domain
                    // forms find the cookie.
                    table[newKey] = table[key];
                }
            }
        }

        /// <summary>
        /// Works around a .NET bug.
        /// This issue (see MS Connect Feedback) is that adding cookies to the CookieContainer header exposed in the API that have 
        /// domains whose canonical record-type is prefixed with a '.' will fail silently before added to the CookieContainer 
        /// and will appear not to exist. This is demonstrated in MS sample code. The fix which corrects this bug is a private 
        /// method in the .NET. We cannot call that method directly so wordaround ia based on inspecting the internals of the 
        /// CookieContainer instance sent to the call below.
        /// </summary>
        private void FixCookieDomainTable()
        {
            // With no cookies there is nothing to fix, which skips the reflection cost.
            if (null != this.cookieContainer && 0 < this.cookieContainer.Count)
            {
                // Locking the container keeps other callers from changing the domain table while
                // it is enumerated and extended.
                lock (this.cookieContainer)
                {
                    try
                    {
                        object obj = typeof(CookieContainer).InvokeMember(
                            "m_domainTable",
                            BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField,
                            null,
                            this.cookieContainer,
                            new object[0]);
                        // The type is checked so that a runtime whose private field differs is
                        // skipped instead of throwing.
                        if (null != obj && obj is Hashtable)
                        {
                            Hashtable m_domainTable = (Hashtable)obj;
                            // Keys are collected first because the table cannot be changed while
                            // it is enumerated.
                            List<string> keysWithWrongStart = new List<string>();
                            foreach (DictionaryEntry key in m_domainTable)
                            {
                                keysWithWrongStart.Add(key.Key.ToString());
                            }
                            foreach (String key in keysWithWrongStart)
                            {
                                // The length check skips a lone "." key, which would leave an
                                // empty domain.
                                if (1 < key.Length && key.StartsWith("."))
                                {
                                    m_domainTable[key.Substring(1)] = m_domainTable[key];
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure is only logged; the request still goes out with the cookies as
                        // they are.
                        Tools.LogException(ex, "Error fixing cookie container for .NET");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the response.
        /// </summary>
        /// <param name="webRequest">The web request.</param>
        /// <returns></returns>
        private string GetResponseString(HttpWebRequest webRequest)
        {
            // get byte data
            byte[] responseData = this.GetResponse(webRequest);

            // convert to string
            if (null != responseData &&
                0 < responseData.Length)
            {
                // The body is always decoded as UTF-8, whatever charset the response declares.
                string responseString = Encoding.UTF8.GetString(responseData);
                // The check keeps large bodies from being formatted when verbose logging is off.
                if (System.Diagnostics.TraceLevel.Verbose == Logger.LogLevel)
                {
                    Logger.Verbose("<   Content: {0}", responseString);
                }

                // return
                return responseString;
            }
            else
            {
                // An empty body gives string.Empty, never null.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the byte response.
        /// </summary>
        /// <param name="webRequest">The web request.</param>
        /// <returns></returns>
        private byte[] GetResponse(HttpWebRequest webRequest)
        {
            // The 64 KB is only the starting capacity; the stream grows for larger bodies.
            using (MemoryStream memoryStream = new MemoryStream(1024 * 64))
            {
                // get response
                this.GetResponseStream(webRequest, memoryStream);

                // convert to byte array
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Gets the response.
        /// </summary>
        /// <param name="webRequest">The web request.</param>
        /// <param name="outputStream">The output stream.</param>
        /// <returns></returns>
        private long GetResponseStream(HttpWebRequest webRequest, Stream outputStream)
        {
            // store timestamp for request duration log
            DateTime timestamp = DateTime.Now;
            long bytesReceived = 0;

            // get response
            using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
            {
                // HttpStatus is set before the body is read, so it keeps this status even if
                // reading fails later.
                this.HttpStatus = webResponse.StatusCode;
                // Only a POST answered with 302 throws; POST requests have auto-redirect turned
                // off, so the redirect reaches this point.
                if (HttpStatusCode.OK != webResponse.StatusCode &&
                    HttpStatusCode.Found == webResponse.StatusCode &&
                    "POST" == webRequest.Method)
                {
                    string serverLocationUrl = webResponse.Headers[HttpResponseHeader.Location];
                    // The message names the new location so the user can correct the server URL in
                    // the settings.
                    throw new OXRedirectWebException(
                        string.Format("The server \"{0}\" reported that the location of the page has moved to \"{1}\", please review your settings.", webResponse.ResponseUri.Host, serverLocationUrl),
                        webResponse.ResponseUri.Host,
                        serverLocationUrl);
                }

                using (Stream dataStream = webResponse.GetResponseStream())
                {
                    if (null != dataStream)
                    {
                        // buffer
                        byte[] buffer = new byte[4096];
                        int count;
                        // The body is copied in 4 KB blocks, so a large download is never held in
                        // memory here.
                        while (0 < (count = dataStream.Read(buffer, 0, buffer.Length)))
                        {
                            outputStream.Write(buffer, 0, count);
                            // The count is of bytes after GZip or Deflate decompression, not bytes
                            // on the wire.
                            bytesReceived += count;
                        }
                    }
                }

                if (System.Diagnostics.TraceLevel.Verbose == Logger.LogLevel)
                {
                    // The elapsed time covers waiting for the response and reading the whole body.
                    Logger.Verbose("<== HTTP {0} {1} ({2} ms elapsed{3}{4})",
                        (int)webResponse.StatusCode,
                        webResponse.StatusDescription,
                        DateTime.Now.Subtract(timestamp).TotalMilliseconds,
                        webResponse.IsFromCache ? ", cached" : string.Empty,
                        (0 < bytesReceived) ? string.Format(", {0} bytes received", bytesReceived) : string.Empty);
                }
            }

            return bytesReceived;
        }

        /// <summary>
        /// Creates the get request.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name = "urlParameters">The url parameters.</param>
        /// <returns></returns>
        private HttpWebRequest CreateGetRequest(string requestUriString, List<Parameter> urlParameters)
        {
            // create request
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(this.GetRequestUri(requestUriString, urlParameters));
            // Defaults are applied first so the method and logging below see the final request.
            this.ApplyDefaults(ref webRequest);

            // set method
            webRequest.Method = "GET";
            webRequest.SendChunked = false;

            if (System.Diagnostics.TraceLevel.Verbose == Logger.LogLevel)
            {
                Logger.Verbose("==> {0} {1}", webRequest.Method, webRequest.RequestUri);
            }

            // return
            return webRequest;
        }

        /// <summary>
        /// Creates the post request.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name="postParameters">The post parameters.</param>
        /// <param name = "urlParameters">The url parameters.</param>
        /// <returns></returns>
        private HttpWebRequest CreatePostRequest(string requestUriString, List<Parameter> postParameters, List<Parameter> urlParameters)
        {
            // create request
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(this.GetRequestUri(requestUriString, urlParameters));
            // Defaults come before the body is written, because after GetRequestStream the headers
            // can no longer change.
            this.ApplyDefaults(ref webRequest);

            // set properties
            webRequest.AllowAutoRedirect = false; ;
            // Auto-redirect is off so that a 302 reply can raise OXRedirectWebException in
            // GetResponseStream.
            webRequest.Method = "POST";
            webRequest.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";

            // set post parameters
            string postContent = this.URLEncode(postParameters);
            // Opening the request stream here starts the connection; the response is read later.
            using (Stream requestStream = webRequest.GetRequestStream())
            {
                byte[] requestBytes = Encoding.UTF8.GetBytes(postContent);
                requestStream.Write(requestBytes, 0, requestBytes.Length);
            }

            if (System.Diagnostics.TraceLevel.Verbose == Logger.LogLevel)
            {
                // log
                Logger.Verbose("==> {0} {1}", webRequest.Method, webRequest.RequestUri);
                if (false == string.IsNullOrEmpty(postContent))
                {
                    // Password values are masked in the log only; the request still sends them in
                    // clear.
                    Logger.Verbose("  > Content: {0}", Regex.Replace(postContent, "password=[^&]+", "password=***"));
                }
            }

            // return
            return webRequest;
        }

        /// <summary>
        /// Applies default settings to a HTTP request.
        /// </summary>
        /// <param name="webRequest">The web request.</param>
        private void ApplyDefaults(ref HttpWebRequest webRequest)
        {
            // proxy
            if (this.settings.Proxy != WebRequest.DefaultWebProxy)
            {
                // A proxy other than the system default overrides the request's own proxy setting.
                webRequest.Proxy = this.settings.Proxy;
            }

            // set runtime settings
            webRequest.UserAgent = "ZenneNor .NET HTTP Client";
            // The domain table fix must run before the container is attached, so this request
            // sends the fixed cookies.
            this.FixCookieDomainTable();
            webRequest.CookieContainer = this.cookieContainer;
            webRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            // The credentials of the logged-on Windows user are sent when the server or proxy asks
            // for authentication.
            webRequest.Credentials = CredentialCache.DefaultCredentials;

            // cache policy
            webRequest.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);

            // special cases for upload
            webRequest.KeepAlive = true;
            // Both timeouts are 30 minutes: 1000 ms × 60 × 30 = 1,800,000 ms, long enough for
            // large uploads.
            webRequest.ReadWriteTimeout = 1000 * 60 * 30; // 30 minutes
            webRequest.Pipelined = true;
            webRequest.Timeout = 1000 * 60 * 30; // 30 minutes
            // With buffering on, a whole upload is held in memory; turning it off saves memory on
            // big uploads.
            webRequest.AllowWriteStreamBuffering = true; // disable to save memory on big uploads

            // Reading protocolVersion may trigger the probe request, so forcing HTTP 1.0 also
            // skips that probe.
            if (this.settings.ForceHTTP10)
            {
                // http 1.0
                webRequest.ProtocolVersion = HttpVersion.Version10;
            }
            else
            {
                // http 1.1 (if possible)
                webRequest.ProtocolVersion = this.protocolVersion;
                // Chunked sending is used only when the server answered with HTTP 1.1, since HTTP
                // 1.0 has no chunked encoding.
                webRequest.SendChunked = (HttpVersion.Version11 == this.protocolVersion);
            }
        }

        /// <summary>
        /// Creates the post request.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name="postData">The post data.</param>
        /// <param name = "urlParameters">The url parameters.</param>
        /// <returns></returns>
        private HttpWebRequest CreatePostRequest(string requestUriString, List<byte[]> postData, List<Parameter> urlParameters)
        {
            // create request
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(this.GetRequestUri(requestUriString, urlParameters));
            // As in the other builders, defaults must be applied before the request stream is
            // opened.
            this.ApplyDefaults(ref webRequest);

            // set properties
            webRequest.Method = "POST";

            // http://www.w3.org/TR/html401/interact/forms.html
            // POST /cgi-bin/process.cgi HTTP/1.1
            // User-Agent: Mozilla/4.0 (compatible; MSIE 5.5; Windows NT 5.0)
            // Host: www.site.com
            // Content-Type: multipart/form-data; boundary=3ded4ed9
            // Content-Length: 61621
            // Connection: Keep-Alive

            // --3ded4ed9
            // Content-Disposition: form-data; name="file"; filename="test.html"
            // Content-Type: application/octet-stream

            // <data>
            // --3ded4ed9--

            StringBuilder content = new StringBuilder();
            // A new GUID per request makes it very unlikely that the boundary appears inside file
            // data.
            string boundary = Guid.NewGuid().ToString();
            webRequest.ContentType = string.Format("multipart/form-data; boundary={0}", boundary);
            // Each part starts with "--boundary" and a newline; every chunk must already end with
            // its own line break.
            byte[] BOUNDARY = Encoding.ASCII.GetBytes(string.Format("--{0}{1}", boundary, Environment.NewLine));
            // The closing marker "--boundary--" marks the end of the multipart body.
            byte[] ENDBOUNDARY = Encoding.ASCII.GetBytes(string.Format("--{0}--", boundary));
            // Unless LogPostData is set, the log shows only the size of each chunk, not its bytes.
            bool hideData = !this.settings.LogPostData;

            // write data to stream
            using (Stream requestStream = webRequest.GetRequestStream())
            {
                // With no chunks the body holds only the closing boundary.
                foreach (byte[] chunk in postData)
                {
                    // write chunk to stream
                    requestStream.Write(BOUNDARY, 0, BOUNDARY.Length);
                    if (System.Diagnostics.TraceLevel.Verbose == Logger.LogLevel)
                    { // build content data for log
                        content.Append(Encoding.UTF8.GetString(BOUNDARY));
                    }
                    // Chunks are written as given; PostData puts the part headers inside each
                    // chunk.
                    requestStream.Write(chunk, 0, chunk.Length);
                    if (System.Diagnostics.TraceLevel.Verbose == Logger.LogLevel)
                    { // build content data for log
                        if (hideData)
                        {
                            content.AppendFormat("<POSTDATA (stripped) ({0} Bytes)>", chunk.Length);
                        }
                        else
                        {
                            content.Append(Encoding.UTF8.GetString(chunk));
                        }
                    }
                }

                // write final boundary
                requestStream.Write(ENDBOUNDARY, 0, ENDBOUNDARY.Length);
                if (System.Diagnostics.TraceLevel.Verbose == Logger.LogLevel)
                { // build content data for log
                    content.Append(Encoding.UTF8.GetString(ENDBOUNDARY));
                }
            }

            if (System.Diagnostics.TraceLevel.Verbose == Logger.LogLevel)
            {
                // log
                Logger.Verbose("==> {0} {1}", webRequest.Method, webRequest.RequestUri);
                // The builder is never null here, so the content is always logged once verbose
                // logging is on.
                if (null != content)
                {
                    Logger.Verbose("  > Content: {0}", content);
                }
            }

            // return
            return webRequest;
        }

        /// <summary>
        /// Gets the protocol version. (if server supports HTTP 1.1)
        /// </summary>
        /// <returns></returns>
        private Version GetProtocolVersion()
        {
            Version result = null;

            // return
            return result;
        }

        /// <summary>
        /// Creates the put request.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name="urlParameters">The url parameters.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        private HttpWebRequest CreatePutRequest(string requestUriString, List<Parameter> urlParameters, string data)
        {
            // The body is encoded before the request exists; a null string throws here.
            byte[] byteData = Encoding.UTF8.GetBytes(data);

            // create request
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(this.GetRequestUri(requestUriString, urlParameters));
            this.ApplyDefaults(ref webRequest);

            // set properties
            webRequest.AllowWriteStreamBuffering = true;
            webRequest.Method = "PUT";
            // The JSON body is labelled with the content type the server expects for these PUT
            // calls.
            webRequest.ContentType = "text/javascript;";

            // write data
            using (Stream requestStream = webRequest.GetRequestStream())
            {
                requestStream.Write(byteData, 0, byteData.Length);
            }

            if (System.Diagnostics.TraceLevel.Verbose == Logger.LogLevel)
            {
                // log
                Logger.Verbose("==> {0} {1}", webRequest.Method, webRequest.RequestUri);
                if (false == string.IsNullOrEmpty(data))
                {
                    // Two patterns mask both "..._password" keys and a plain "password" key; the
                    // logged text differs from the body sent.
                    string secured = Regex.Replace(data, "_password\":\"[^\"]+\"", "_password\":=\"***\"");
                    secured = Regex.Replace(secured, "\"password\":\"[^\"]+\"", "\"password\":=\"***\"");
                    Logger.Verbose("  > Content: {0}", secured);
                }
            }

            // return
            return webRequest;
        }

        /// <summary>
        /// Creates the put request.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name="urlParameters">The url parameters.</param>
        /// <param name="data">The binary data stream.</param>
        /// <returns></returns>
        private HttpWebRequest CreatePutRequest(string requestUriString, List<Parameter> urlParameters, System.IO.Stream data)
        {
            // create request
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(this.GetRequestUri(requestUriString, urlParameters));
            // A stream body must be seekable, since Length is read here to set ContentLength.
            this.ApplyDefaults(ref webRequest);

            // set properties
            webRequest.AllowWriteStreamBuffering = true;
            webRequest.Method = "PUT";

            long byteLength = 0;
            // ContentLength is set up front, so fewer bytes written than data.Length makes the
            // request fail.
            webRequest.ContentLength = data.Length;
            webRequest.ContentType = "application/octet-stream;";

            // write data
            try
            {
                using (Stream requestStream = webRequest.GetRequestStream())
                {
                    int count;
                    byte[] buffer = new byte[4096];
                    // The copy goes in 4 KB blocks until Read returns 0.
                    while (null != data && 0 < (count = data.Read(buffer, 0, buffer.Length)))
                    {
                        requestStream.Write(buffer, 0, count);
                        byteLength += count;
                    }
                }
            }
            finally
            {
                if (null != data)
                {
                    // The data stream is closed even when the upload fails, so callers must not
                    // use it afterwards.
                    data.Close();
                }
            }

            if (System.Diagnostics.TraceLevel.Verbose == Logger.LogLevel)
            {
                // log
                Logger.Verbose("==> {0} {1}", webRequest.Method, webRequest.RequestUri);
                Logger.Verbose("  > Content: [{0}, {1} bytes]", webRequest.ContentType, byteLength);
            }

            // return
            return webRequest;
        }

        /// <summary>
        /// Gets the request URI.
        /// </summary>
        /// <param name="requestUriString">The request URI string.</param>
        /// <param name="urlParameters">The url parameters.</param>
        /// <returns></returns>
        private Uri GetRequestUri(string requestUriString, List<Parameter> urlParameters)
        {
            if (null == urlParameters ||
                0 == urlParameters.Count)
            {
                // With no parameters the request URI string is used as it is.
                return new Uri(requestUriString);
            }
            else
            {
                // "&" is used when the URI already has a query, for example "a?x=1" becomes
                // "a?x=1&y=2".
                return new Uri(string.Format("{0}{1}{2}",
                    requestUriString,
                    (0 > requestUriString.IndexOf('?')) ? '?' : '&',
                    this.URLEncode(urlParameters)));
            }
        }

        /// <summary>
        /// Encodes text to be valid for sending via URL. Text like values of a list of url parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        private string URLEncode(List<Parameter> parameters)
        {
            // check parameters
            if (null == parameters || 0 == parameters.Count)
            {
                // Empty or missing parameters give an empty body or query, not null.
                return string.Empty;
            }

            // encode each parameter
            StringBuilder encodedContent = new StringBuilder();
            for (int i = 0; i < parameters.Count; i++)
            {
                // seperator
                if (0 < i)
                {
                    encodedContent.Append('&');
                }

                // encode
                encodedContent.Append(this.URLEncode(parameters[i].Name));
                encodedContent.Append('=');
                // A null or empty value stays empty, so the pair is sent as "name=".
                encodedContent.Append(this.URLEncode(parameters[i].Value));
            }

            // return
            return encodedContent.ToString();
        }

        /// <summary>
        /// Encodes text to be valid for sending via URL. For POST HTTP Method.
        /// </summary>
        /// <param name="value">The text/parameter to encode.</param>
        /// <returns>Encoded value.</returns>
        private string URLEncode(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Null is returned as null; StringBuilder.Append leaves nothing for it.
                return value;
            }

            // HttpUtility encodes spaces as "+" and leaves ' ( ) * ! alone, which the next line
            // escapes.
            value = System.Web.HttpUtility.UrlEncode(value, Encoding.UTF8);
            // The extra replacements give RFC 3986 style encoding; "%7e" turns back into a plain
            // "~".
            value = value.Replace("'", "%27").Replace("(", "%28").Replace(")", "%29").Replace("*", "%2A").Replace("!", "%21").Replace("%7e", "~");
            return value;
        }

        /// <summary>
        /// Adds cookies found in the raw cookie string from the response to the cookie collection.
        /// </summary>
        /// <param name="uri">The uri.</param>
        /// <param name="setCookieHeader">The rawCookieString.</param>
        private void AddCookies(Uri uri, string setCookieHeader)
        {
            if (!string.IsNullOrEmpty(setCookieHeader))
            {
                List<Cookie> cookies = this.ParseCookies(setCookieHeader);

                // add cookies to session cookie container
                foreach (Cookie cookie in cookies)
                {
                    // Cookie domains are taken from the uri; a Domain attribute that does not
                    // match it makes Add throw.
                    this.cookieContainer.Add(uri, cookie);
                }
            }
        }

        /// <summary>
        /// Parses a header of type Set-Cookie into a list of cookies.
        ///  Example: JSESSIONID=1rjr0d8w7fq1m.web2; Path=/, PD-ID=9c9594407cc3aaf2012ec3a3be490367; Path=/; secure
        /// </summary>
        /// <param name="setCookieHeader">The Set-Cookie header.</param>
        /// <returns></returns>
        private List<Cookie> ParseCookies(string setCookieHeader)
        {
            return new CookieParser(setCookieHeader).Parse();
        }

        /// <summary>
        /// The day-name prefix stops the comma inside an "Expires" date from being read as a cookie
        /// separator.
        /// </summary>
        private static readonly Regex cookieRegex = new Regex("(?:^|;|,)\\s?(?<name>.+?)=(?<value>(?:Sun,|Mon,|Tue,|Wed,|Thu,|Fri,|Sat,)?[^;,]*)",
            RegexOptions.Compiled);

        private static readonly string[] rfc1123DateFormats = new string[] { "R", "r", "ddd, dd'-'MMM'-'yyyy HH':'mm':'ss 'GMT'" };

        /// <summary>
        /// Helper class to parse a list of cookies from returned response of type Set-Cookie.
        /// </summary>
        private class CookieParser
        {
            private string setCookieHeader;
            private int position;
            private int length;

            public CookieParser(string setCookieHeader)
            {
                this.setCookieHeader = setCookieHeader;
            }

            /// <summary>
            /// Attributes apply to the most recent cookie; a new name starts the next cookie.
            /// </summary>
            public List<Cookie> Parse()
            {
                this.Reset();
                List<Cookie> cookies = new List<Cookie>();
                if (!string.IsNullOrEmpty(this.setCookieHeader))
                {
                    Cookie currentCookie = null;
                    string name;
                    while ((name = this.NextName()) != null)
                    {
                        try
                        {
                            switch (name.ToLowerInvariant())
                            {
                                case "expires":
                                    // An attribute before any cookie name hits a null cookie; the
                                    // exception is logged and the parse goes on.
                                    currentCookie.Expires = DateTime.Parse(this.NextValue());
                                    break;
                                case "max-age":
                                    // Max-Age is taken as seconds from now in local time.
                                    currentCookie.Expires = DateTime.Now.AddSeconds(int.Parse(this.NextValue()));
                                    break;
                                case "path":
                                    currentCookie.Path = this.NextValue();
                                    break;
                                case "version":
                                    currentCookie.Version = int.Parse(this.NextValue());
                                    break;
                                case "port":
                                    currentCookie.Port = this.NextValue();
                                    break;
                                case "domain":
                                    currentCookie.Domain = this.NextValue();
                                    break;
                                case "comment":
                                    currentCookie.Comment = this.NextValue();
                                    break;
                                case "commenturl":
                                    currentCookie.CommentUri = new Uri(this.NextValue());
                                    break;
                                case "secure":
                                    currentCookie.Secure = true;
                                    break;
                                case "discard":
                                    currentCookie.Discard = true;
                                    break;
                                case "httponly":
                                    currentCookie.HttpOnly = true;
                                    break;
                                default:
                                    // Any name that is not a known attribute starts a new cookie,
                                    // which stores the one before it.
                                    if (null != currentCookie)
                                    {
                                        cookies.Add(currentCookie);
                                    }
                                    currentCookie = new Cookie(name, this.NextValue());
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Tools.LogException(ex, string.Format("Error parsing cookie from {0}", this.setCookieHeader));
                        }
                    }

                    // The last cookie has no later name to store it, so it is added here.
                    if (null != currentCookie)
                    {
                        cookies.Add(currentCookie);
                    }
                }

                return cookies;
            }

            private void Reset()
            {
                this.position = 0;
                this.length = null != this.setCookieHeader ? this.setCookieHeader.Length : 0;
            }

            private string NextMatch(Regex regex)
            {
                if (this.position < this.length)
                {
                    Match match = regex.Match(this.setCookieHeader, this.position);
                    if (null != match && match.Success)
                    {
                        // The position skips one more character to pass the "=", ";" or "," after
                        // the match.
                        this.position = match.Index + match.Length + 1;
                        // A failed match returns null, which ends the loop in Parse.
                        return match.Value.Trim();
                    }
                }
                return null;
            }

            private string NextName()
            {
                return this.NextMatch(CookieParser.nameRegex);
            }

            private string NextValue()
            {
                return this.NextMatch(CookieParser.valueRegex);
            }

            /// <summary>
            /// Names stop at "=", "," or ";", so flag attributes such as "secure" are read as
            /// names.
            /// </summary>
            private static readonly Regex nameRegex = new Regex("[^=,;]+",
                RegexOptions.Compiled);

            /// <summary>
            /// Values stop at ";" or ","; a leading day name lets a date keep its first comma.
            /// </summary>
            private static readonly Regex valueRegex = new Regex("(?:Sun,|Mon,|Tue,|Wed,|Thu,|Fri,|Sat,)?[^;,]+",
                RegexOptions.Compiled);
        }

        #endregion Helpers

        #region Members

        private CookieContainer cookieContainer;
        private ConnectionSettings settings;
        private Version _protocolVersion;

        #endregion Members
    }
}
