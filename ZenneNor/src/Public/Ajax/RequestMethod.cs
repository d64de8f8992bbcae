namespace ZenneNor.Public.Ajax {

    /// <summary>
    /// Defined request methods.
    /// </summary>
    public enum RequestMethod {

        /// <summary>
        /// The request method is HTTP GET.
        /// </summary>
        Get,

        /// <summary>
        /// The request method is HTTP POST.
        /// </summary>
        Post,

        /// <summary>
        /// The request method is HTTP PUT. Used for updates.
        /// </summary>
        Put,

        /// <summary>
        /// Return a a GetResponse object that contains only the byte data and no XML serialized data.
        /// </summary>
        GetData,

        /// <summary>
        /// Return a PostResponse object that contains only the stream data and no XML serialized data.
        /// Note that you can reuse the returned instance.
        /// </summary>
        GetStream,

        /// <summary>
        /// Return a PostResponse object.
        /// </summary>
        PutStream,
    }

}
