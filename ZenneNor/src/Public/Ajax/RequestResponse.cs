namespace ZenneNor.Public.Ajax
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Xml.XPath;
    using System.Text;

    #endregion Using

    /// <summary>
    /// Parameter (name, value pair). 
    /// </summary>
    public class Parameter
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        public Parameter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public Parameter(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        #endregion Properties

        #region Overwritten methods

        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0}={1}", this.Name, this.Value);
        }

        #endregion Overwritten methods
    }

    /// <summary>
    /// A collection of byte[] to build form-data posts.
    /// </summary>
    public class PostData : List<byte[]>
    {
        #region non-public static API wrappers

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static private extern uint GetShortPathName(
            [MarshalAs(UnmanagedType.LPTStr)]
            string lpszLongPath,
            [MarshalAs(UnmanagedType.LPTStr)]
            StringBuilder lpszShortPath,
            uint cchBuffer);

        #endregion
        #region Public API

        // see http://blogs.msdn.com/b/oldnewthing/archive/2010/10/27/10081898.aspx
        static public string ToShortPathName(string longName)
        {
            uint cchBuffer = 256;
            StringBuilder shortName = new StringBuilder((int)cchBuffer);

            // The buffer holds 256 characters; the return value is ignored, so a failed call gives
            // an empty string.
            GetShortPathName(longName, shortName, cchBuffer);

            return shortName.ToString();
        }

        public void AddFile(string fileName)
        {
            this.AddFile(fileName, "file");
        }

        public void AddFile(string fileName, string contentDispositionName)
        {
            // get short path name
            string shortPath = PostData.ToShortPathName(Path.GetFullPath(fileName));

            // add file header
            StringBuilder header = new StringBuilder();
            // The short path name keeps the filename in the header within ASCII, since the header
            // is encoded as ASCII below.
            header.AppendLine(string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"", contentDispositionName, shortPath));
            header.AppendLine(string.Format("Content-Type: {0}", Tools.GetMimeType(fileName)));
            header.AppendLine();

            // first add header, than file
            List<byte> fileData = new List<byte>();
            // The whole file is read into memory, and the list copies it again before ToArray.
            fileData.AddRange(Encoding.ASCII.GetBytes(header.ToString()));
            fileData.AddRange(File.ReadAllBytes(fileName));
            // The trailing newline ends the part before the next boundary, which HttpClient writes
            // without a line break in front.
            fileData.AddRange(Encoding.ASCII.GetBytes(Environment.NewLine));

            // add file data
            base.Add(fileData.ToArray());
        }

        public void AddJSON(string json, string contentDispositionName)
        {
            // build header
            StringBuilder header = new StringBuilder();
            header.AppendLine(string.Format("Content-Disposition: form-data; name=\"{0}\"", contentDispositionName));
            header.AppendLine();
            // The JSON is UTF-8 and not escaped, so it must not contain the boundary text.
            header.AppendLine(json);
            header.AppendLine();

            // add header
            base.Add(Encoding.UTF8.GetBytes(header.ToString()));
        }

        public void AddJSON(string json)
        {
            this.AddJSON(json, "json");
        }

        public void AddJSON(object value)
        {
            // build header
            StringBuilder header = new StringBuilder();
            header.AppendLine("Content-Disposition: form-data; name=\"json\"");
            header.AppendLine();

            // build json text
            JsonFx.Json.JsonWriter jsonWriter = new JsonFx.Json.JsonWriter(header);
            // JsonFx writes straight into the same builder after the header.
            jsonWriter.Write(value);

            // add trailing newline
            header.AppendLine();

            // add header
            base.Add(Encoding.UTF8.GetBytes(header.ToString()));
        }

        #endregion Public API
    }
}
