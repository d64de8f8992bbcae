/*
 * Reads the create-folder reply, taking its data value as the new object's id string.
 */
namespace ZenneNor.Public.Ajax.Folders
{
	using JsonFx.Json;

	public class CreateFolderResponse : BaseResponse
	{
		[JsonName("data")]
		public string ObjectID { get; set; }
	}
}
