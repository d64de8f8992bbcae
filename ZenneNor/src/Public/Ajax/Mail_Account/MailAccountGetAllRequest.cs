/*
 * Builds a GET for the account module's all action, passing the caller's columns string on
 * unchanged as the only URL parameter.
 */
namespace ZenneNor.Public.Ajax.Mail_Account {

    using System.Collections.Generic;

    public class MailAccountGetAllRequest : BaseRequest<MailAccountGetAllResponse> {

        public string Columns {
            get;
            set;
        }

        /// <summary>
        /// The columns string is stored as given and not checked here.
        /// </summary>
        public MailAccountGetAllRequest(string columns) {
            this.Columns = columns;
        }

        public override RequestMethod Method {
            get { return RequestMethod.Get; }
        }

        public override string RelativeURL {
            get { return "/ajax/account?action=all"; }
        }

        public override List<Parameter> URLParameters {
            get {
                return new List<Parameter> {
                    new Parameter("columns", this.Columns)
                };
            }
        }
    }
}
