/*
 * Sends a folder as JSON in the body of a PUT to the folders update action, addressing it by an
 * explicit ID or, when none was given, by the folder's own Id.
 */
namespace ZenneNor.Public.Ajax.Folders {

    using System.Collections.Generic;

    public class FolderUpdateRequest : BaseRequest<FolderUpdateResponse> {

        public Folder Folder {
            get;
            set;
        }

        public string TimeStamp {
            get;
            set;
        }

        public string ID {
            get;
            set;
        }

        /// <summary>
        /// Leaves ID null, so the URL takes Folder.Id and the folder must not be null.
        /// </summary>
        public FolderUpdateRequest(Folder folder, string timestamp) {
            this.Folder = folder;
            this.TimeStamp = timestamp;
        }

        /// <summary>
        /// Sets the ID used in the URL and leaves TimeStamp null.
        /// </summary>
        public FolderUpdateRequest(string id, Folder folder) {
            this.Folder = folder;
            this.ID = id;
        }

        public override RequestMethod Method {
            get { return RequestMethod.Put; }
        }

        public override string RelativeURL {
            get { return "/ajax/folders?action=update"; }
        }

        public override List<Parameter> URLParameters {
            get {
                return new List<Parameter> {
                    new Parameter("id", (null == this.ID) ? this.Folder.Id : this.ID)
                };
            }
        }

        public override string PutData {
            get { return JsonFx.Json.JsonWriter.Serialize(this.Folder); }
        }
    }
}
