/*
 * Builds a GET to the contacts getuser action that sends only the stored Id as the id URL
 * parameter. The reply is read as a ContactGetResponse, the same response type used for contacts.
 */
using System;
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.Contacts
{
    class UserGetRequest : BaseRequest<ContactGetResponse>
    {
        public String Id { get; set; }

        public UserGetRequest(String id)
        {
            Id = id;
        }

        public override RequestMethod Method
        {
            get { return RequestMethod.Get; }
        }
        public override string RelativeURL
        {
            get { return "/ajax/contacts?action=getuser"; }
        }
        public override List<Parameter> URLParameters
        {
            get { return new List<Parameter>() { 
                new Parameter("id",Id)
            };            
            }
        }
    }
}
