/*
 * Participant record mapped to the JSON fields id, display_name, confirmation and confirmmessage,
 * with null or 0 as declared defaults.
 */
namespace ZenneNor.Public.Ajax.Calendar {
    using System.ComponentModel;
    using JsonFx.Json;

    public class UserParticipantObject {

        [JsonIgnore]
        private string id;
        [JsonName("id")]
        [DefaultValue(null)]
        public string Id {
            get; set;
        }

        [JsonName("display_name")]
        [DefaultValue(null)]
        public string DisplayName {
            get;
            set;
        }

        [JsonName("confirmation")]
        [DefaultValue(0)]
        public int Confirmation {
            get;
            set;
        }

        [JsonName("confirmmessage")]
        [DefaultValue(null)]
        public string ConfirmMessage {
            get;
            set;
        }
    }
}
