using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Folders
{
    /// <summary>
    /// Allows clients to create new folders in the system. The type of folders that can be created is restricted by the folder they are created in.
    /// </summary>
    public class CreateFolderRequest : BaseRequest<CreateFolderResponse>
    {
        /// <summary>
        /// The parent id goes in the query string and the new folder in the body. Both are stored
        /// as given, with no checks.
        /// </summary>
        private string folder_id;
        private Folder folder;

        /// <summary>
        /// Creates a new CreateFolderRequest object.
        /// </summary>
        /// <param name="folder_id">The parent folder id in which the new folder will be created.</param>
        /// <param name="folder">The folder which should be created in the parent folder.</param>
        public CreateFolderRequest(string folder_id, Folder folder)
        {
            this.folder_id = folder_id;
            this.folder = folder;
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
            get { return "/ajax/folders?action=new"; }
        }

        /// <summary>
        /// The query string parameters that should be attached to the requested URL.
        /// </summary>
        public override List<Parameter> URLParameters
        {
            get
            {
                // tree is always "0" here and no constructor argument changes it, unlike
                // FolderGetRequest, where the caller passes the tree.
                return new List<Parameter>() 
                {
                    new Parameter("folder_id", folder_id),
                    new Parameter("tree", "0")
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
                // Serializes the whole Folder as given; the parent id is not added to it here.
                return JsonWriter.Serialize(folder);
            }
        }
    }

    /// <summary>
    /// Represents the response from the CreateFolderRequest holding the ID of the new folder.
    /// </summary>
    public class CreateFolderResponse : BaseResponse
    {
        /// <summary>
        /// The ID of the newly generated folder.
        /// </summary>
        [JsonName("data")]
        public string ObjectID
        { get; set; }
    }
}
