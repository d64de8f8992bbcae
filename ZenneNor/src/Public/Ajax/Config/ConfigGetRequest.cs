namespace ZenneNor.Public.Ajax.Config
{
    #region Using


    #endregion Using

    /// <summary>
    /// ConfigGetRequest.
    /// </summary>
    public class ConfigGetRequest : BaseRequest<ConfigGetResponse>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigGetRequest"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        public ConfigGetRequest(string path)
        {
            this.Path = path;
        }

        #endregion Constructor

        #region BaseRequest overrides

        /// <summary>
        /// The HTTP method to use.
        /// </summary>
        /// <value>The method.</value>
        public override RequestMethod Method
        {
            get
            {
                return RequestMethod.Get;
            }
        }

        /// <summary>
        /// The relative URL of the servlet (e.g. /ajax/coleoperations)
        /// </summary>
        /// <value>The relative URL.</value>
        public override string RelativeURL
        {
            // The path is put into the URL unescaped, so it must already be valid in a URL.
            get { return string.Format("/ajax/config/{0}", this.Path); }
        }

        #endregion BaseRequest overrides

        #region Properties

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path { get; set; }

        #endregion Properties
    }
}
