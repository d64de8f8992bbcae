/*
 * Lists all users with a GET to the user all action, sending the caller's column string as the
 * columns query value; the reply is rows of values.
 */
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.User {
    public class UserGetAllRequest : BaseRequest<UserGetAllResponse> {
        public string Columns { get; set; }

        public UserGetAllRequest(string columns) {
            Columns = columns;
        }

        public override RequestMethod Method {
            get { return RequestMethod.Get; }
        }

        public override string RelativeURL {
            get { return "/ajax/user?action=all"; }
        }

        public override List<Parameter> URLParameters {
            get { return new List<Parameter> { new Parameter("columns", Columns) }; }
        }
    }
}
