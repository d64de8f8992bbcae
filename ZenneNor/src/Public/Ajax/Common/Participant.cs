/*
 * Holds one participant entry as JsonFx reads and writes it: an id, a mail address and a numeric
 * type, with Type giving an enum view of that number.
 */
namespace ZenneNor.Public.Ajax.Common
{
    using System;
    using JsonFx.Json;
    using System.ComponentModel;

    public class Participant
    {
        [JsonName("id")]
        [DefaultValue(null)]
        public string Id { get; set; }
        private int jsonType = Int32.MinValue;
        [JsonName("type")]
        [DefaultValue(Int32.MinValue)]
        public int JsonType
        {
            get { return jsonType; }
            set { jsonType = value; }
        }
        [JsonIgnore]
        public ParticipantType Type
        {
            get
            {
                // Int32.MinValue, the default, marks an unset type and reads as Undefined. Any
                // other number is cast as it stands, even one with no matching enum member.
                if (Int32.MinValue != JsonType)
                    return (ParticipantType)JsonType;
                return ParticipantType.Undefined;
            }
            set
            {
                JsonType = (int)value;
            }
        }
        [JsonName("mail")]
        [DefaultValue(null)]
        public string Mail { get; set; }
    }
}
