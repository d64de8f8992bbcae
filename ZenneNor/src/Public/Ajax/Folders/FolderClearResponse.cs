/*
 * Reads the clear-folders reply and keeps its data array untyped, as objects.
 */
namespace ZenneNor.Public.Ajax.Folders
{
	using JsonFx.Json;

	public class FolderClearResponse : BaseResponse
	{
		[JsonName("data")] 
		public object[] Data { get; set; }
	}
}
