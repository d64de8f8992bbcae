using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Folders
{
    /// <summary>
    /// This request is used to get a path to a specified folder.
    /// </summary>
    public class FolderPathRequest : BaseRequest<FolderPathResponse>
    {
        /// <summary>
        /// ID of the folder acquired via ID.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Comma separated list of desired columns.
        /// </summary>
        public string Columns { get; set; }

        /// <summary>
        /// Creates a new FolderPathRequest object to retrieve folder path from the server.
        /// </summary>
        /// <param name="id">ID of the folder acquired via ID.</param>
        /// <param name="columns">Comma separated list of desired columns</param>
        public FolderPathRequest(string id, string columns)
        {
            // Id and Columns are public and read each time URLParameters is built, so changes made
            // after construction are sent.
            Id = id;
            Columns = columns;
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
            get { return "ajax/folders?action=path"; }
        }

        /// <summary>
        /// The query string parameters that should be attached to the requested URL.
        /// </summary>
        public override List<Parameter> URLParameters
        {
            get
            {
                // Both parameters are always sent, with no check for null or empty values. The
                // reply is kept as untyped nested arrays, so callers must cast each value.
                return new List<Parameter>() 
                {
                    new Parameter("id", Id),
                    new Parameter("columns", Columns)
                };

            }
        }
    }


    /// <summary>
    /// Represents the response from the FolderPathRequest.
    /// </summary>
    public class FolderPathResponse : BaseResponse
    {
        /// <summary>
        /// Data from the FolderPathRequest.
        /// </summary>
        [JsonName("data")]
        public object[][] Data { get; set; }
    }
}
