/*
 * Asks for a folder's path with a GET, passing the folder id and the wanted columns as URL
 * parameters. Unlike most requests here, its relative URL has no leading slash.
 */
namespace ZenneNor.Public.Ajax.Folders
{
    using System.Collections.Generic;

	public class FolderPathRequest : BaseRequest<FolderPathResponse>
	{
		public string Id { get; set; }
		public string Columns { get; set; }

		public FolderPathRequest(string id, string columns)
		{
			Id = id;
			Columns = columns;
		}

		public override RequestMethod Method
		{
			get { return RequestMethod.Get; }
		}

		public override string RelativeURL
		{
			get { return "ajax/folders?action=path"; }
		}

		public override List<Parameter> URLParameters
		{
			get
			{
				return new List<Parameter>
				{
					new Parameter("id", Id),
					new Parameter("columns", Columns)
				};
			}
		}
	}
}
