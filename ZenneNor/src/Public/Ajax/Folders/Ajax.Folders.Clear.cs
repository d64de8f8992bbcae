using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Folders
{
    /// <summary>
    /// Clears the given folders.
    /// </summary>
    public class FolderClearRequest : BaseRequest<FolderClearResponse>
    {
        /// <summary>
        /// FolderIDs to clear.
        /// </summary>
        public string[] FolderIDs { get; set; }

        /// <summary>
        /// The timestamp of this request.
        /// </summary>
        public string TimeStamp { get; set; }


        /// <summary>
        /// Creats a new folderclear request, to clear various folders.
        /// </summary>
        /// <param name="FolderIDs">FolderIDs to clear</param>
        /// <param name="timestamp">The timestamp of this request.</param>
        public FolderClearRequest(string[] FolderIDs, string timestamp)
        {
            // Both values are stored as given, and neither is checked for null or empty.
            this.FolderIDs = FolderIDs;
            this.TimeStamp = timestamp;
        }

        /// <summary>
        /// The HTTP Method that should be used by the request.
        /// </summary>
        public override RequestMethod Method
        {
            get { return RequestMethod.Put; }
        }

        /// <summary>
        /// The relative URL of the request on the given AJAX Endpoint.
        /// </summary>
        public override string RelativeURL
        {
            get { return "ajax/folders?action=clear"; }
        }

        /// <summary>
        /// The query string parameters that should be attached to the requested URL.
        /// </summary>
        public override List<Parameter> URLParameters
        {
            get
            {
                // Only the timestamp goes in the query string, while the folder ids travel in the
                // body.
                return new List<Parameter>() 
                {
                    new Parameter("timestamp", TimeStamp)
                };
            }
        }

        /// <summary>
        /// Arbitrary data which should be passed to the request during a PUT operation.
        /// </summary>
        public override string PutData
        {
            get
            {
                // Written as a JSON array of strings, one entry per folder, in the order given.
                // Example: { "12", "34" } becomes ["12","34"].
                return JsonWriter.Serialize(FolderIDs);
            }
        }
    }

    /// <summary>
    /// Represents the response from the FolderClearRequest
    /// </summary>
    public class FolderClearResponse : BaseResponse
    {
        /// <summary>
        /// Contains maps of successful and failed clear operations like this:
        ///     {'folder_id':'new folder_id'} 
        ///     {'error', {'componentId':'folder_id', 'src':'source folder'}}
        /// </summary>
        [JsonName("data")]
        public object[] Data 
        { get; set; }
    }
}
