using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Folders
{
    /// <summary>
    /// This request is used to fetch all available attributes for a certain folder.
    /// </summary>
    public class FolderGetRequest : BaseRequest<FolderGetResponse>
    {
        /// <summary>
        /// Set once in the constructor and exposed by no property, so a request cannot be changed
        /// after it is created.
        /// </summary>
        private string id;
        private string tree;
        private string columns;

        /// <summary>
        /// Creates a new FolderGetRequest object to retrieve folder data from the server.
        /// </summary>
        /// <param name="id">ID of the folder acquired via ID.</param>
        /// <param name="tree">Account Identifier.</param>
        /// <param name="columns">Comma separated list of desired columns. Valid column names can be found in the response section.</param>
        public FolderGetRequest(string id, string tree, string columns)
        {
            this.id = id;
            this.tree = tree;
            this.columns = columns;
        }

        /// <summary>
        /// The HTTP Method that should be used by the request.
        /// </summary>
        public override RequestMethod Method
        {
            get { return RequestMethod.Get; }
        }

        /// <summary>
        /// The relative URL of the request on the given AJAX Endpoint.
        /// </summary>
        public override string RelativeURL
        {
            get { return "/ajax/folders?action=get"; }
        }

        /// <summary>
        /// The query string parameters that should be attached to the requested URL.
        /// </summary>
        public override List<Parameter> URLParameters
        {
            get
            {
                // All three parameters are always added, even when null or empty.
                // MailFilterListRequest, by contrast, drops an empty flag.
                return new List<Parameter>() 
                {
                    new Parameter("id", id),
                    new Parameter("tree", tree),
                    new Parameter("columns", columns)
                };
            }
        }
    }

    /// <summary>
    /// Represents the response from the FolderGetRequest with a Folder object holding all available attributes.
    /// </summary>
    public class FolderGetResponse : BaseResponse
    {
        /// <summary>
        /// The whole "data" member maps onto a single Folder.
        /// </summary>
        [JsonName("data")]
        public Folder Folder 
        { get; set; }
    }
}
