/*
 * Reads the get-folder reply, mapping its data object straight onto a Folder.
 */
namespace ZenneNor.Public.Ajax.Folders
{
	using JsonFx.Json;

	public class FolderGetResponse : BaseResponse
	{
		[JsonName("data")]
		public Folder Folder { get; set; }
	}
}
