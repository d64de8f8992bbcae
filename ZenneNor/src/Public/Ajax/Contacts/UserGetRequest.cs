/*
 * Internal request that fetches a user's contact by id through the getuser action, reusing
 * ContactGetResponse so the reply's data field is read as a Contact.
 */
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.Contacts {
    class UserGetRequest : BaseRequest<ContactGetResponse> {
        public string Id { get; set; }

        public UserGetRequest(string id) {
            Id = id;
        }

        public override RequestMethod Method {
            get { return RequestMethod.Get; }
        }

        public override string RelativeURL {
            get { return "/ajax/contacts?action=getuser"; }
        }

        public override List<Parameter> URLParameters {
            get { return new List<Parameter> { new Parameter("id", Id) }; }
        }
    }
}
