using System;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax
{
    /// <summary>
    /// This interface does only work with an database authentication. Other authentication backends are currently not yet supported.
    /// </summary>
    public class PasswordChangeUpdateRequest : BaseRequest<PasswordChangeUpdateResponse>
    {

        public string OldPassword { get; set; }
        public string NewPassword { get; set; }

        public PasswordChangeUpdateRequest(string oldPassword, string newPassword)
        {
            OldPassword = oldPassword;
            NewPassword = newPassword;
        }

        /// <summary>
        /// The HTTP Method that should be used by the request.
        /// </summary>
        public override RequestMethod Method
        {
            get { return RequestMethod.Put; }
        }

        /// <summary>
        /// The relative URL of the request on the given AJAX Endpoint.
        /// </summary>
        public override string RelativeURL
        {
            get { return "/ajax/passwordchange?action=update"; }
        }

        /// <summary>
        /// Arbitrary data which should be passed to the request during a PUT operation.
        /// </summary>
        public override string PutData
        {
            get
            {
                // The request's own properties carry no JsonName. The body is therefore built from
                // PasswordHolder to get the keys "old_password" and "new_password". A new holder
                // is made on every read.
                PasswordHolder d = new PasswordHolder();
                d.OldPassword = OldPassword;
                d.NewPassword = NewPassword;
                return JsonWriter.Serialize(d);
            }
        }

        private class PasswordHolder
        {
            [JsonName("new_password")]
            public string NewPassword { get; set; }
            [JsonName("old_password")]
            public string OldPassword { get; set; }
        }

    }


    /// <summary>
    /// Represents the response to a password change request.
    /// </summary>
    public class PasswordChangeUpdateResponse : BaseResponse
    {
        /// <summary>
        /// Data is left untyped, and nothing in this class reads it.
        /// </summary>
        [JsonName("data")]
        public Object Data { get; set; }
  
    }
}
