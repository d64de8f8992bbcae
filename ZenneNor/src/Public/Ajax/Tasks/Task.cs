using ZenneNor.Public.Ajax.Common;
using JsonFx.Json;
using System;
using System.ComponentModel;

namespace ZenneNor.Public.Ajax.Tasks
{
    /// <summary>
    /// Status, Priority and Alarm are JsonIgnore views. The raw numeric members behind them
    /// (JsonStatus, JsonPriority, JsonAlarm) are what actually gets serialized.
    /// </summary>
    public class Task : TaskAppointmentData<Task>
    {
        /// <summary>
        /// Json property, use Status instead
        /// </summary>
        [JsonIgnore]
        private int jsonStatus;

        /// <summary>
        /// Actual costs, normally .ToString() of an int
        /// </summary>
        [JsonIgnore]
        private string actualCosts;

        /// <summary>
        /// Actual duration
        /// </summary>
        [JsonIgnore]
        private string actualDuration;
        
        /// <summary>
        /// Billing information
        /// </summary>
        [JsonIgnore]
        private string billingInformation;

        /// <summary>
        /// Target costs
        /// </summary>
        [JsonIgnore]
        private string targetCosts;

        /// <summary>
        /// Target duration
        /// </summary>
        [JsonIgnore]
        private string targetDuration;

        /// <summary>
        /// Json property, use Priority instead
        /// </summary>
        [JsonIgnore]
        private int jsonPriority;

        /// <summary>
        /// Currency
        /// </summary>
        [JsonIgnore]
        private string currency;
        
        /// <summary>
        /// Trip Meter
        /// </summary>
        [JsonIgnore]
        private string tripMeter;

        /// <summary>
        /// Date Completed
        /// </summary>
        [JsonIgnore]
        private string dateCompleted;

        /// <summary>
        /// The Alarm for the Task
        /// </summary>
        [JsonIgnore]
        public override object Alarm
        {
            // double.MinValue in JsonAlarm means no alarm. It reads back as DateTime.MinValue
            // without going through the date conversion.
            get { return double.MinValue == JsonAlarm ? DateTime.MinValue : Tools.JsonDateToDateTime(JsonAlarm); }
            // The value must be a boxed DateTime; anything else, null included, throws on the
            // cast. DateTime.MinValue is stored as the double.MinValue sentinel.
            set { JsonAlarm = DateTime.MinValue == (DateTime)value ? double.MinValue : Tools.DateTimeToJsonDate((DateTime)value); }
        }

        /// <summary>
        /// Json property, use Status instead
        /// </summary>
        [JsonName("status")]
        [DefaultValue(0)]
        [OXColumnID(300)]
        public int JsonStatus
        {
            get { return jsonStatus; }
            set { Set(ref jsonStatus, value, "JsonStatus"); }
        }
        /// <summary>
        /// Gets or sets the Status
        /// </summary>
        [JsonIgnore]
        public Status Status
        {
            // The cast does not validate. A server number with no matching Status member still
            // becomes a Status holding that number.
            get { return (Status)JsonStatus; }
            // Writing through JsonStatus keeps the serialized int as the only storage.
            set { JsonStatus = (int)value; }
        }

        /// <summary>
        /// The json property name is false, so this is needed to suppress the
        /// serialization.
        /// </summary>
        [JsonIgnore]
        private int percentCompleted = int.MinValue;
        /// <summary>
        /// Gets or sets percent completed value 0-100
        /// </summary>
        [DefaultValue(int.MinValue)]
        [OXColumnID(301)]
        [JsonName("percent_completed")]
        public int PercentCompleted
        {
            get { return percentCompleted; }
            set { Set(ref percentCompleted, value, "PercentCompleted"); }
        }

        /// <summary>
        /// Actual costs, normally .ToString() of an int
        /// </summary>
        [JsonName("actual_costs")]
        [DefaultValue(null)]
        [OXColumnID(302)]
        public string ActualCosts
        {
            // Costs and durations are kept as text, so nothing numeric is checked or converted
            // when they are set.
            get { return actualCosts; }
            set { Set(ref actualCosts, value, "ActualCosts"); }
        }

        /// <summary>
        /// Actual duration
        /// </summary>
        [JsonName("actual_duration")]
        [DefaultValue(null)]
        [OXColumnID(303)]
        public string ActualDuration
        {
            get { return actualDuration; }
            set { Set(ref actualDuration, value, "ActualDuration"); }
        }

        /// <summary>
        /// Billing information
        /// </summary>
        [JsonName("billing_information")]
        [DefaultValue(null)]
        [OXColumnID(305)]
        public string BillingInformation
        {
            get { return billingInformation; }
            set { Set(ref billingInformation, value, "BillingInformation"); }
        }

        /// <summary>
        /// Target costs
        /// </summary>
        [OXColumnID(307)]
        [JsonName("target_costs")]
        [DefaultValue(null)]
        public string TargetCosts
        {
            get { return targetCosts; }
            set { Set(ref targetCosts, value, "TargetCosts"); }
        }

        /// <summary>
        /// Target duration
        /// </summary>
        [OXColumnID(308)]
        [JsonName("target_duration")]
        [DefaultValue(null)]
        public string TargetDuration
        {
            get { return targetDuration; }
            set { Set(ref targetDuration, value, "TargetDuration"); }
        }
        
        /// <summary>
        /// Json property, use Priority instead
        /// </summary>
        [JsonName("priority")]
        [DefaultValue(0)]
        [OXColumnID(309)]
        public int JsonPriority
        {
            get { return jsonPriority; }
            set { Set(ref jsonPriority, value, "JsonPriority"); }
        }
        /// <summary>
        /// Gets or sets the Priority
        /// </summary>
        [JsonIgnore]
        public Priority Priority
        {
            // As with Status, any int converts, including ones with no Priority member.
            get { return (Priority)JsonPriority; }
            set { JsonPriority = (int)value; }
        }

        /// <summary>
        /// Currency
        /// </summary>
        [OXColumnID(312)]
        [JsonName("currency")]
        [DefaultValue(null)]
        public string Currency
        {
            get { return currency; }
            set { Set(ref currency, value, "Currency"); }
        }
        
        /// <summary>
        /// Trip Meter
        /// </summary>
        [JsonName("trip_meter")]
        [DefaultValue(null)]
        [OXColumnID(313)]
        public string TripMeter
        {
            get { return tripMeter; }
            set { Set(ref tripMeter, value, "TripMeter"); } 
        }

        /// <summary>
        /// Date Completed
        /// </summary>
        [JsonName("dateCompleted")]
        [DefaultValue(null)]
        [OXColumnID(314)]
        public string DateCompleted
        {
            // Held as text exactly as received. Unlike Alarm, there is no conversion to DateTime.
            get { return dateCompleted; }
            set { Set(ref dateCompleted, value, "DateCompleted"); }
        }
    }
}
