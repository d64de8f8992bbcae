/*
 * Builds a GET to the user all action. The caller's column list is passed unchanged as the columns
 * parameter. The rows come back in UserGetAllResponse.
 */
using System;
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.User
{
	public class UserGetAllRequest : BaseRequest<UserGetAllResponse>
    {
        public String Columns { get; set; }
        public UserGetAllRequest(String columns)
        {
            Columns = columns;
        }
		
		public override RequestMethod Method
		{
			get { return RequestMethod.Get; }
		}
		public override string RelativeURL
		{
			get { return "/ajax/user?action=all"; }
		}
        public override List<Parameter> URLParameters
        {
            get 
            { 
                // Columns is the only parameter and is always sent, even when it is null or empty.
                return new List<Parameter>() { 
                     new Parameter("columns",Columns) 
                 };
            }
        }
    }
}
