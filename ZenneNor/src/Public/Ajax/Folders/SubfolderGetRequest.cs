/*
 * Asks for a parent folder's subfolders through the folders list action, passing the parent, a
 * column string and an all flag as query values; the reply is a table of rows.
 */
using System;
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.Folders {
    public class SubfolderGetRequest : BaseRequest<SubfolderGetResponse> {
        public string Parent { get; set; }
        public string Columns { get; set; }
        public bool ShowUnsubscribedFolder { get; set; }
        /// <summary>
        /// The two-argument form leaves unsubscribed folders out.
        /// </summary>
        public SubfolderGetRequest(string parent, string columns)
            : this(parent, columns, false) {

        }
        public SubfolderGetRequest(string parent, string columns, bool showUnsubscribedFolder) {
            Parent = parent;
            Columns = columns;
            ShowUnsubscribedFolder = showUnsubscribedFolder;
        }
        public override RequestMethod Method {
            get { return RequestMethod.Get; }
        }

        public override string RelativeURL {
            get { return "ajax/folders?action=list"; }
        }

        public override List<Parameter> URLParameters {
            get {
                // The all flag goes out as 1 or 0: Convert.ToInt32 maps true to 1, so true sends
                // "1" and false sends "0".
                return new List<Parameter>{ 
                    new Parameter("parent", Parent), 
                    new Parameter("columns", Columns), 
                    new Parameter("all", Convert.ToInt32(ShowUnsubscribedFolder).ToString())
                };
            }
        }
    }
}
