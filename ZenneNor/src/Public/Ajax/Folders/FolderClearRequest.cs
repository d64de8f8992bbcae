namespace ZenneNor.Public.Ajax.Folders
{
    using System.Collections.Generic;
    using JsonFx.Json;

    /// <summary>
    /// Clears the contents of the listed folders.
    /// </summary>
    public class FolderClearRequest : BaseRequest<FolderClearResponse>
    {
        /// <summary>
        /// empty array means all do the entire thing.
        /// </summary>
        public string[] FolderIDs { get; set; }

        /// <summary>
        /// The timestamp parameter. As "time-stamp" MUST be denoted the time stamp of the last update of the list of objects (in UTC). This is needed for checking if something has been modified since the last request.
        /// Sample: Thu, 15 Apr 2011 09:00:00 UTC
        /// </summary>
        public string TimeStamp { get; set; }

        public FolderClearRequest(string[] FolderIDs, string timestamp)
        {
            this.FolderIDs = FolderIDs;
            this.TimeStamp = timestamp;
        }

        public override RequestMethod Method
        {
            get
            {
                return RequestMethod.Put;
            }
        }

        public override string RelativeURL
        {
            get
            {
                // Unlike most other requests, this path has no leading slash.
                return "ajax/folders?action=clear";
            }
        }

        public override List<Parameter> URLParameters
        {
            get
            {
                // TimeStamp is passed as it stands, without formatting or checking.
                return new List<Parameter>(){
					new Parameter("timestamp", TimeStamp)
				};
            }
        }

        public override string PutData
        {
            get
            {
                // The body is a bare JSON array of folder ids; a null FolderIDs is serialized as
                // the array itself is.
                return JsonWriter.Serialize(FolderIDs);
            } // array of Folder object IDs
        }
    }
}
