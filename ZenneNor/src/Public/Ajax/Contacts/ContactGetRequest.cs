/*
 * Describes a GET to the contacts get action: the constructor stores a contact id and folder id,
 * URLParameters sends them as the id and folder query values, and the reply is read as a
 * ContactGetResponse.
 */
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.Contacts {
    public class ContactGetRequest : BaseRequest<ContactGetResponse> {
        public string Id { get; set; }
        public string FolderId { get; set; }

        public ContactGetRequest(string id, string folderId) {
            Id = id;
            FolderId = folderId;
        }

        public override RequestMethod Method {
            get { return RequestMethod.Get; }
        }

        public override string RelativeURL {
            get { return "/ajax/contacts?action=get"; }
        }

        /// <summary>
        /// Built anew on each read, so later changes to Id or FolderId are picked up.
        /// </summary>
        public override List<Parameter> URLParameters {
            get { return new List<Parameter> { 
                new Parameter("id", Id),
                new Parameter("folder", FolderId)
            };
            }
        }
    }
}
