/*
 * WebException carrying two extra strings, Host and Location, set by the constructor alongside the
 * message.
 */
using System.Net;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax {
    public class OXRedirectWebException : WebException {
        public string Host { get; set; }
        public string Location { get; set; }

        /// <summary>
        /// The parameters share the property names, so the this. prefix is what assigns the
        /// properties.
        /// </summary>
        public OXRedirectWebException(string Message, string Host, string Location) : base(Message) {
             this.Host = Host; 
             this.Location = Location;
        }
    }
}
