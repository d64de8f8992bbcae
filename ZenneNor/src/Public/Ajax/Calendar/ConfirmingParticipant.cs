/*
 * Participant confirmation entry with type, mail, display name, status and confirm message.
 */
namespace ZenneNor.Public.Ajax.Calendar {
    using System;
    using System.ComponentModel;
    using JsonFx.Json;
    using ZenneNor.Public.Ajax.Common;

    public class ConfirmingParticipant {
        [JsonIgnore]
        private int jsonType = int.MinValue;
        [JsonName("type")]
        [DefaultValue(int.MinValue)]
        public int JsonType { get { return this.jsonType; } set { this.jsonType = value; } }

        /// <summary>
        /// int.MinValue, the unset marker, reads as ParticipantType.Undefined; any other number is
        /// cast directly, even one with no named member, and the setter stores the enum's numeric
        /// value.
        /// </summary>
        [JsonIgnore]
        public ParticipantType Type {
            get { return (int.MinValue == this.JsonType) ? ParticipantType.Undefined : (ParticipantType)this.JsonType; }
            set { this.JsonType = (int) value; }
        }

        [JsonName("mail")]
        [DefaultValue(null)]
        public string Mail {
            get; set;
        }

        [JsonName("display_name")]
        [DefaultValue(null)]
        public string DisplayName {
            get; set;
        }

        [JsonName("status")]
        [DefaultValue(default(int))]
        public int Status {
            get; set;
        }

        [JsonName("confirmmessage")]
        [DefaultValue(null)]
        public string ConfirmMessage {
            get; set;
        }
    }
}
