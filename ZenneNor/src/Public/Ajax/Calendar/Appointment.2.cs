/*
 * Calendar appointment model whose properties map to JSON names and server column IDs, adding
 * recurrence, location, time zone, availability and conflict settings to the shared task and
 * appointment base. Sentinels stand for unset: int.MinValue for ShownAs and double.MinValue for
 * the raw recurrence start, matching their DefaultValue attributes.
 */
namespace ZenneNor.Public.Ajax.Calendar  {
    using System;
    using System.ComponentModel;
    using JsonFx.Json;

    public class Appointment : Common.TaskAppointmentData<Appointment> {
        /// <summary>
        /// id of root recurring appointment
        /// </summary>
        [JsonIgnore]
        private string recurrenceID;
        [DefaultValue(null)]
        [JsonName("recurrence_id")]
        [OXColumnID(206)]
        public string RecurrenceID {
            get { return this.recurrenceID; }
            // Setters go through the base class's Set helper instead of assigning the field
            // directly.
            set { Set(ref this.recurrenceID, value); }
        }

        [JsonIgnore]
        private int shownAs = int.MinValue;
        [OXColumnID(402)]
        [JsonName("shown_as")]
        [DefaultValue(int.MinValue)]
        public int ShownAs {
            get { return this.shownAs; }
            set { Set(ref this.shownAs, value); }
        }

        [JsonIgnore]
        private string location;
        [JsonName("location")]
        [OXColumnID(400)]
        [DefaultValue(null)]
        public string Location {
            get { return this.location; }
            set { Set(ref this.location, value); }
        }

        [JsonIgnore]
        private bool fullTime;
        [OXColumnID(401)]
        [JsonName("full_time")]
        [DefaultValue(false)]
        public bool FullTime {
            get { return this.fullTime; }
            set { Set(ref this.fullTime, value); }
        }

        [JsonIgnore]
        private string timezone;
        [OXColumnID(408)]
        [JsonName("timezone")]
        [DefaultValue(null)]
        public string Timezone {
            get { return this.timezone; }
            set { Set(ref this.timezone, value); }
        }

        [JsonIgnore]
        private double jsonRecurrenceStart = double.MinValue;
        [JsonName("recurrence_start")]
        [OXColumnID(410)]
        [DefaultValue(double.MinValue)]
        public double JsonRecurrenceStart {
            get { return this.jsonRecurrenceStart; }
            set { Set(ref this.jsonRecurrenceStart, value); }
        }

        /// <summary>
        /// Converts the raw JSON number through Tools in both directions, mapping double.MinValue
        /// to DateTime.MinValue and back, so an unset start stays unset through a round trip.
        /// </summary>
        [JsonIgnore]
        public DateTime RecurrenceStart {
            get { return (double.MinValue != this.JsonRecurrenceStart) ? Tools.JsonDateToDateTime(this.JsonRecurrenceStart) : DateTime.MinValue; }
            set { this.JsonRecurrenceStart = (DateTime.MinValue == value) ? double.MinValue : Tools.DateTimeToJsonDate(value); }
        }

        [JsonIgnore]
        private bool ignoreConflicts;
        /// <summary>
        /// Unlike the other properties here, IgnoreConflicts has no column ID.
        /// </summary>
        [JsonName("ignore_conflicts")]
        [DefaultValue(false)]
        public bool IgnoreConflicts {
            get { return this.ignoreConflicts; }
            set { Set(ref this.ignoreConflicts, value); }
        }

        [JsonIgnore]
        public override object Alarm {
            get { return JsonAlarm; }
            set { JsonAlarm = (double)value; }
        }
    }
}
