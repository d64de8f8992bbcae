/*
 * Builds a POST to the login action. Name and password go in the POST body, and client name and
 * version go there too when present. A fresh authId is sent in the URL. The credentials come from
 * the global Settings, from explicit arguments, or from a ConnectionSettings object, and are
 * copied into private fields when the request is built.
 */
using System;
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.Login
{
    public class LoginRequest : BaseRequest<LoginResponse>
    {
        private string username;
        private string password;
        private string clientName;
        private string clientVersion;

        /// <summary>
        /// Reads Settings once here. Later changes to Settings do not affect a request that already
        /// exists.
        /// </summary>
        public LoginRequest() 
        {
            username = Settings.Username;
            password = Settings.Password;
            clientName = Settings.ClientName;
            clientVersion = Settings.ClientVersion;
        }
        
        public LoginRequest(string username, string password, string clientName, string clientVersion)
        {
            this.username = username;
            this.password = password;
            this.clientName = clientName;
            this.clientVersion = clientVersion;
        }

        public LoginRequest(ConnectionSettings settings)
        {
            this.username = settings.Username;
            this.password = settings.Password;
            this.clientName = settings.ClientName;
            this.clientVersion = settings.ClientVersion;
        }

        public override RequestMethod Method
        {
            get { return RequestMethod.Post; }
        }

        public override string RelativeURL
        {
            get { return "/ajax/login?action=login"; }
        }
        public override List<Parameter> PostParameters
        {
            get
            {
                List<Parameter> output = new List<Parameter>();
                output.Add(new Parameter("name", username));
                output.Add(new Parameter("password", password));
                // Client and version are left out when null or empty, while name and password are
                // always added.
                if (!String.IsNullOrEmpty(clientName)) { output.Add(new Parameter("client", clientName)); }
                if (!String.IsNullOrEmpty(clientVersion)) { output.Add(new Parameter("version", clientVersion)); }

                return output;
            }
        }
        public override List<Parameter> URLParameters
        {
            // A new GUID is created on every read, so two reads of this property give different
            // authId values.
            get { return new List<Parameter>() { new Parameter("authId", Guid.NewGuid().ToString()) }; }
        }
    }
}
