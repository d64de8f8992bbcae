using JsonFx.Json;


namespace ZenneNor.AddInCall
{
    /// <summary>
    /// An error object which will be part of each Request and Reponse objects from/to Javascript. 
    /// </summary>
    public class CallError
    {
        [JsonName("message")]
        [System.ComponentModel.DefaultValue(null)]
        public string Message { get; set; }


        /// <summary>
        /// The message is written under "message" and left out when it is null.
        /// </summary>
        public CallError(string message)
        {
            this.Message = message;
        }
    }
} // end namespace ZenneNor.AddInCall
