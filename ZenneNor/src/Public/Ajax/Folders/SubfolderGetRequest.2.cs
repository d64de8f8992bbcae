/*
 * Builds a GET to the folders list action that lists the children of Parent. Columns is sent as
 * the caller supplied it. The boolean for unsubscribed folders is sent as the all parameter.
 */
using System;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Folders
{
   public class SubfolderGetRequest : BaseRequest<SubfolderGetResponse>
    {
		/// <summary>
        /// The parent folder
        /// </summary>
        public String Parent { get; set; }
        public String Columns { get; set; }

        /// <summary>
        /// Flag to determine whether unsubscribed folders are listed as well
        /// </summary>
        public bool ShowUnsubscribedFolder { get; set; }

		/// <summary>
		/// Uses false for showUnsubscribedFolder, so all is sent as "0".
		/// </summary>
		public SubfolderGetRequest(String parent, String columns)
            : this(parent, columns, false)
        { }

        public SubfolderGetRequest(String parent, String columns, bool showUnsubscribedFolder)
        {
            Parent = parent;
            Columns = columns;

            ShowUnsubscribedFolder = showUnsubscribedFolder;
        }
		
		public override RequestMethod Method
		{
			get { return RequestMethod.Get; }
		}
		
		public override string RelativeURL
		{
			get  {return "ajax/folders?action=list"; }
		}
		public override System.Collections.Generic.List<Parameter> URLParameters
		{
			get
			{
				return new System.Collections.Generic.List<Parameter>() { 
					new Parameter("parent", Parent),
                    new Parameter("columns", Columns),
                    new Parameter("all",Convert.ToInt32(ShowUnsubscribedFolder).ToString())
				};
			}
		}
	}
}
