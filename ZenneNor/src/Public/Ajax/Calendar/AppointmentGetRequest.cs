/*
 * Builds a GET for one appointment in the calendar module, sending the appointment ID and its
 * folder as URL parameters; the reply is read as AppointmentGetResponse.
 */
namespace ZenneNor.Public.Ajax.Calendar {

    using System.Collections.Generic;

    public class AppointmentGetRequest : BaseRequest<AppointmentGetResponse> {

        public string Id {
            get;
            set;
        }

        public string FolderId {
            get;
            set;
        }

        public AppointmentGetRequest(string id, string folderId) {
            this.Id = id;
            this.FolderId = folderId;
        }

        public override RequestMethod Method {
            get { return RequestMethod.Get; }
        }

        public override string RelativeURL {
            get { return "/ajax/calendar?action=get"; }
        }

        /// <summary>
        /// A new list is built on each read, so it always holds the current Id and FolderId.
        /// </summary>
        public override List<Parameter> URLParameters {
            get {
                return new List<Parameter> {
                    new Parameter("id", this.Id),
                    new Parameter("folder", this.FolderId)
                };
            }
        }
    }
}
