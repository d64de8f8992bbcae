/*
 * Creates a folder by sending the serialized Folder as a PUT to the new-folder action. The parent
 * id goes in the folder_id URL parameter, and tree is always 0.
 */
namespace ZenneNor.Public.Ajax.Folders
{
    using System.Collections.Generic;
    using JsonFx.Json;

	public class CreateFolderRequest : BaseRequest<CreateFolderResponse>
	{
		private string folder_id;
		private Folder folder;

		/// <summary>
		/// Both arguments are stored as given, and neither is checked for null here.
		/// </summary>
		public CreateFolderRequest(string folder_id, Folder folder)
		{
			this.folder_id = folder_id;
			this.folder = folder;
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
				return "/ajax/folders?action=new";
			}
		}

		public override List<Parameter> URLParameters
		{
			get
			{
				return new List<Parameter>
				{
					new Parameter("folder_id", folder_id),
					new Parameter("tree", "0")
				};
			}
		}

		public override string PutData
		{
			get
			{
				return JsonWriter.Serialize(folder);
			}
		}
	}
}
