namespace ZenneNor.Public.Ajax.Folders
{
    using JsonFx.Json;

	/// <summary>
	/// Each inner array is one folder row, with values in the requested column order.
	/// </summary>
	public class FolderPathResponse : BaseResponse
	{
        /// <summary>
        /// Contains a 2D array of Folder object IDs
        /// </summary>
		[JsonName("data")] 
		public object[][] Data { get; set; }
	}
}
