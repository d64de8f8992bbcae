namespace ZenneNor.Public.Ajax.Folders
{
    using System.Collections.Generic;
    using JsonFx.Json;

	/// <summary>
	/// Reads a single folder. All three values go into the query string exactly as given, null
	/// included.
	/// </summary>
	public class FolderGetRequest : BaseRequest<FolderGetResponse>
	{
		private string id;
		private string tree;
		private string columns;

		/// <summary>
		/// Set to null to send recieve nothing in that case
		/// </summary>
		/// <param name="id"></param>
		/// <param name="tree"></param>
		/// <param name="columns"></param>
		public FolderGetRequest(string id, string tree, string columns)
		{
			this.id = id;
			this.tree = tree;
			this.columns = columns;
		}
		public override RequestMethod Method
		{
			get
			{
				return RequestMethod.Get;
			}
		}
		public override string RelativeURL
		{
			get
			{
				return "/ajax/folders?action=get";
			}
		}
		public override List<Parameter> URLParameters
		{
			get
			{
				return new List<Parameter>
				{
					new Parameter("id", id),
					new Parameter("tree", tree),
					new Parameter("columns", columns)
				};
			}
		}
	}
}
