/*
 * Call payload that asks for an error dialog. It carries the Error and the offered actions, which
 * are kept in JSON as a long and exposed as SYTENOR.ERRORACTION.
 */
using System;
using JsonFx.Json;

namespace ZenneNor.AddInCall
{
    public class ErrorDialogCall : AddInCall<ErrorDialogCall>
    {
        [JsonName("actions")]
        public long JsonActions { get; set; }

        [JsonIgnore]
        public SYTENOR.ERRORACTION Actions
        {
            get
            {
                // The long is narrowed to int before the enum cast.
                return (SYTENOR.ERRORACTION)(int)this.JsonActions;
            }
            set
            {
                this.JsonActions = (int)value;
            }
        }

        [JsonName("error")]
        public Error Error { get; set; }

        /// <summary>
        /// Local construction time, set in the constructor and not serialized.
        /// </summary>
        [JsonIgnore]
        public DateTime DateTime { get; private set; }

        public ErrorDialogCall()
        {
            this.DateTime = DateTime.Now;
        }
    }
}
