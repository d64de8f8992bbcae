using JsonFx.Json;
using System.Collections.Generic;

/// <summary>
/// Classes responsible for handling folders
/// </summary>
namespace ZenneNor.Public.Ajax.Folders
{
  /// <summary>
  /// FolderUpdateRequest class for the FolderUpdate API Call
  /// The URL is "/ajax/folders?action=update"
  /// Method is PUT
  /// </summary>
  public class FolderUpdateRequest : BaseRequest<FolderUpdateResponse>
  {
    /// <summary>
    /// Create FolderUpdateRequest object
    /// </summary>
    /// <param name="folder">A folder object</param>
    /// <param name="timestamp">time of last update, needed to enforce no conflicting updates</param>
    public FolderUpdateRequest(Folder folder, string timestamp)
    {
      // ID stays null here, so the URL takes its id from Folder.Id.
      Folder = folder;
      TimeStamp = timestamp;
    }
    /// <summary>
    /// Create FolderUpdateRequest object
    /// </summary>
    /// <param name="id">Folder id</param>
    /// <param name="folder">Folder information to update folder with</param>
    public FolderUpdateRequest(string id, Folder folder)
    {
      // TimeStamp stays null with this constructor.
      Folder = folder;
      ID = id;
    }
    /// <summary>
    /// Gets or sets a folder object that shall be updated on the server
    /// </summary>
    public Folder Folder { get; set; }
    /// <summary>
    /// Gets or sets the timestamp of the last update.
    /// </summary>
    public string TimeStamp { get; set; }

    /// <summary>
    /// Gets or sets the folder id
    /// </summary>
    public string ID { get; set; }
    /// <summary>
    /// Gets the http methods ie GET or PUT
    /// </summary>
    public override RequestMethod Method { get { return RequestMethod.Put; } }

    /// <summary>
    /// Gets the relative URL to update a folder
    /// </summary>
    public override string RelativeURL { get { return "/ajax/folders?action=update"; } }

    /// <summary>
    /// Gets URL parameters the update needs. The "id" parameter requires the
    /// id of the folder that should be updated
    /// </summary>
    public override List<Parameter> URLParameters
    {
      get
      {
        // An explicit ID takes precedence over Folder.Id. With both ID and Folder null, reading
        // this throws.
        return new List<Parameter>()
                {
                    new Parameter("id", ID != null ? ID: Folder.Id)
                };
      }
    }

    /// <summary>
    /// Gets the put data for the update, usually its the folder object 
    /// that should be updated
    /// </summary>
    public override string PutData { get { return JsonWriter.Serialize(Folder); } }
  }

  /// <summary>
  /// FolderUpdateResponse class for the FolderUpdateRequest
  /// </summary>
  public class FolderUpdateResponse : BaseResponse
  {
    /// <summary>
    /// Get/Set the folder data. For an update this is usually the id of the
    /// folder that has been updated
    /// </summary>
    [JsonName("data")]
    public string Data { get; set; }
  }
}
