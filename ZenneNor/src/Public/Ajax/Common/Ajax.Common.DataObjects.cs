/*
 * A participant's id, type and mail as JSON members; the type travels as a raw integer in
 * JsonType, with Int32.MinValue meaning unset, and Type exposes it as a ParticipantType outside
 * the JSON.
 */
using System;
using JsonFx.Json;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZenneNor.Public.Ajax.Common
{
    /// <summary>
    /// Represents a single participant for an appointment or task.
    /// </summary>
    public class Participant
    {
        /// <summary>
        /// Starts at the Int32.MinValue named in the DefaultValue attribute.
        /// </summary>
        private int jsonType = int.MinValue;

        [DefaultValue(null)]
        [JsonName("id")]
        public string Id { get; set; }
        [JsonName("type")]
        [DefaultValue(Int32.MinValue)]
        public int JsonType
        {
            get
            {
                return jsonType;
            }
            set
            {
                jsonType = value;
            }
        }

        [JsonIgnore]
        public ParticipantType Type
        {
            get
            {
                // The MinValue marker reads as ParticipantType.Undefined; the setter casts
                // straight through.
                if (Int32.MinValue != JsonType)
                    return (ParticipantType)JsonType;
                else
                    return ParticipantType.Undefined;
            }
            set
            {
                JsonType = (int)value;
            }
        }

        [DefaultValue(null)]
        [JsonName("mail")]
        public string Mail { get; set; }
    }
}
