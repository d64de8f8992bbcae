/*
 * Builds the login POST. Constructors take username, password, client name and version from static
 * Settings, a ConnectionSettings object or arguments; only overloads with a language argument set
 * it. PostParameters always sends name and password and adds client, version and language only
 * when non-empty, while URLParameters adds a fresh authId.
 */
using System;
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.Login {
    public class LoginRequest : BaseRequest<LoginResponse> {
        private string username;
        private string password;
        private string clientName;
        private string clientVersion;
        /// <summary>
        /// Stays null unless a language overload is used, so by default no language value is sent.
        /// </summary>
        private string language = null;
        /// <summary>
        /// Reads the static Settings values at construction; later changes to Settings don't reach
        /// this request.
        /// </summary>
        public LoginRequest() {
            this.username = Settings.Username;
            this.password = Settings.Password;
            this.clientName = Settings.ClientName;
            this.clientVersion = Settings.ClientVersion;
        }

        public LoginRequest(string username, string password, string clientName, string clientVersion) {
            this.username = username;
            this.password = password;
            this.clientName = clientName;
            this.clientVersion = clientVersion;
        }

        public LoginRequest(string username, string password, string clientName, string clientVersion, string language) {
            this.username = username;
            this.password = password;
            this.clientName = clientName;
            this.clientVersion = clientVersion;
            this.language = language;
        }


        /// <summary>
        /// Same as the four-string form but takes its values from the settings object; language
        /// stays null.
        /// </summary>
        public LoginRequest(ConnectionSettings settings) {
            this.username = settings.Username;
            this.password = settings.Password;
            this.clientName = settings.ClientName;
            this.clientVersion = settings.ClientVersion;
        }
        public LoginRequest(ConnectionSettings settings, string language) {
            this.username = settings.Username;
            this.password = settings.Password;
            this.clientName = settings.ClientName;
            this.clientVersion = settings.ClientVersion;
            this.language = language;
        }


        public override RequestMethod Method {
            get { return RequestMethod.Post; }
        }

        public override string RelativeURL {
            get { return "/ajax/login?action=login"; }

        }

        public override List<Parameter> PostParameters {
            get {
                List<Parameter> parameters = new List<Parameter>();

                // Name and password are added even when null or empty.
                parameters.Add(new Parameter("name", username));
                parameters.Add(new Parameter("password", password));
                // Empty strings count as absent; a client name of "" sends no client value.
                if(!string.IsNullOrEmpty(clientName)) {
                    parameters.Add(new Parameter("client", clientName));
                }
                if(!string.IsNullOrEmpty(clientVersion)) {
                    parameters.Add(new Parameter("version", clientVersion));
                }
                if(!string.IsNullOrEmpty(language)) {
                    parameters.Add(new Parameter("language", language));
                }
                return parameters;
            }
        }

        public override List<Parameter> URLParameters {
            // Each read makes a new Guid, so reading this twice yields two different authId
            // values.
            get { return new List<Parameter>() { new Parameter("authId", Guid.NewGuid().ToString()) }; }
        }
    }
}
