using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.Contacts
{
    /// <summary>
    /// Gets a contact identified by an ID and a folderId
    /// </summary>
    public class ContactGetRequest : BaseRequest<ContactGetResponse>
    {
        /// <summary>
        /// Id of contact
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Id of parent folder
        /// </summary>
        public string FolderId { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="id">passed to <see cref="Id"/></param>
        /// <param name="folderId">passed to <see cref="FolderId"/></param>
        public ContactGetRequest(string id, string folderId)
        {
            Id = id;
            FolderId = folderId;
        }

        #region implemented abstract members of BaseRequest
        /// <summary>
        /// The Http method used for the request
        /// </summary>
        public override RequestMethod Method
        {
            get { return RequestMethod.Get; }
        }

        /// <summary>
        /// Relative URL of the request service
        /// </summary>
        public override string RelativeURL
        {
            // The action is already in the relative URL, so URLParameters adds only id and folder.
            get { return "/ajax/contacts?action=get"; }
        }

        /// <summary>
        /// Namevalues for GetParameters
        /// </summary>
        public override System.Collections.Generic.List<Parameter> URLParameters
        {
            get
            {
                // A new list is built on every read, so later changes to Id or FolderId are always
                // reflected; null IDs are passed on unchecked.
                return new List<Parameter>
                {
                    new Parameter("id", Id),
                    new Parameter("folder", FolderId)
                };
            }
        }
        #endregion
    }
}
