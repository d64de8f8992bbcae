/*
 * Holds the fields shared by tasks and appointments for the JSON layer, with each public property
 * bound to a JSON name and an OXColumnID number. Every value lives in a private JsonIgnore field,
 * and every field is written through the inherited Set<T> with the property's name, so all writes
 * pass that one path. Unset numbers hold Int32.MinValue or double.MinValue, the same values given
 * in the DefaultValue attributes, while unset strings and arrays hold null. JSON dates are
 * doubles; DateTime wrappers convert them through Tools and turn the double.MinValue marker into
 * DateTime.MinValue and back. Alarm is left abstract for each subclass.
 */
using System;
using JsonFx.Json;
using System.ComponentModel;

namespace ZenneNor.Public.Ajax.Common
{
    /// <summary>
    /// Common data of tasks and appointments.
    /// </summary>
    public abstract class TaskAppointmentData<T> : OXCommonObject<T> where T : class, new()
    {
        /// <summary>
        /// Backing fields are marked JsonIgnore; the JSON names belong to the public properties
        /// that wrap them.
        /// </summary>
        [JsonIgnore]
        private string title;
        /// <summary>
        /// double.MinValue marks an unset date here and in the other json date fields; the DateTime
        /// wrappers test for exactly this value.
        /// </summary>
        [JsonIgnore]
        private double jsonStartDate = double.MinValue;
        [JsonIgnore]
        private double jsonEndDate = double.MinValue;
        [JsonIgnore]
        private string note;
        [JsonIgnore]
        private double jsonAlarm = double.MinValue;
        /// <summary>
        /// Integer fields start at Int32.MinValue, the unset marker matching their DefaultValue
        /// attributes.
        /// </summary>
        [JsonIgnore]
        private int recurrencePosition = Int32.MinValue;
        [JsonIgnore]
        private double jsonRecurrenceDatePosition = double.MinValue;
        [JsonIgnore]
        private int jsonRecurrenceType = Int32.MinValue;
        /// <summary>
        /// The exception arrays stay null until set; the DateTime array wrappers pass that null
        /// through.
        /// </summary>
        [JsonIgnore]
        private double[] jsonChangeExceptions;
        [JsonIgnore]
        private double[] jsonDeleteExceptions;
        [JsonIgnore]
        private int days = Int32.MinValue;
        [JsonIgnore]
        private int dayInMonth = Int32.MinValue;
        [JsonIgnore]
        private int month = Int32.MinValue;
        [JsonIgnore]
        private int interval = Int32.MinValue;
        [JsonIgnore]
        private double jsonUntil = double.MinValue;
        /// <summary>
        /// Unlike the numeric fields, this bool has no unset marker, so unset and false look the
        /// same.
        /// </summary>
        [JsonIgnore]
        private bool notification;
        /// <summary>
        /// Kept as object arrays, so the elements carry no declared type here.
        /// </summary>
        [JsonIgnore]
        private object[] participants;
        [JsonIgnore]
        private object[] users;
        [JsonIgnore]
        private int occurrences = Int32.MinValue;
        [JsonIgnore]
        private string uid;
        [JsonIgnore]
        private string organizer;
        [JsonIgnore]
        private int sequence = Int32.MinValue;
        [JsonIgnore]
        private object[] confirmations;
        /// <summary>
        /// Abstract and JsonIgnore'd, so each subclass chooses the alarm's type and JSON handling;
        /// the double JsonAlarm is the member with a JSON name in this class.
        /// </summary>
        [JsonIgnore]
        public abstract object Alarm
        {
            get;
            set;
        }
        
        [DefaultValue(null)]
        [OXColumnID(200)]
        [JsonName("title")]
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                // The last argument is this property's own name as a string, so renaming the
                // property needs it changed too; the same holds for every setter below.
                Set<string>(ref title, value, "Title");
            }
        }
        [JsonName("start_date")]
        [DefaultValue(double.MinValue)]
        [OXColumnID(201)]
        public double JsonStartDate
        {
            get
            {
                return jsonStartDate;
            }
            set
            {
                Set<double>(ref jsonStartDate, value, "JsonStartDate");
            }
        }
        /// <summary>
        /// Example: a stored double.MinValue reads as DateTime.MinValue, and assigning
        /// DateTime.MinValue stores double.MinValue again, so unset survives the round trip; any
        /// other value goes through the Tools conversion.
        /// </summary>
        [JsonIgnore]
        public DateTime StartDate
        {
            get
            {
                // Exact equality suffices since the marker is assigned as the literal constant,
                // not computed.
                if (Double.MinValue != JsonStartDate)
                    return Tools.JsonDateToDateTime(JsonStartDate);
                else
                    return DateTime.MinValue;
            }
            set
            {
                // Writes through JsonStartDate rather than the field, so the change still goes
                // through Set<double>.
                JsonStartDate = (DateTime.MinValue == value) ? Double.MinValue : Tools.DateTimeToJsonDate(value);
            }
        }
        [JsonName("end_date")]
        [DefaultValue(double.MinValue)]
        [OXColumnID(202)]
        public double JsonEndDate
        {
            get
            {
                return jsonEndDate;
            }
            set
            {
                Set<double>(ref jsonEndDate, value, "JsonEndDate");
            }
        }
        /// <summary>
        /// Same marker mapping as StartDate, over JsonEndDate.
        /// </summary>
        [JsonIgnore]
        public DateTime EndDate
        {
            get
            {
                if (Double.MinValue != JsonEndDate)
                    return Tools.JsonDateToDateTime(JsonEndDate);
                else
                    return DateTime.MinValue;
            }
            set
            {
                JsonEndDate = (DateTime.MinValue == value) ? Double.MinValue : Tools.DateTimeToJsonDate(value);
            }
        }
        [JsonName("note")]
        [DefaultValue(null)]
        [OXColumnID(203)]
        public string Note
        {
            get
            {
                return note;
            }
            set
            {
                Set<string>(ref note, value, "Note");
            }
        }
        /// <summary>
        /// No DateTime wrapper exists for the alarm in this class; the value stays the raw double.
        /// </summary>
        [JsonName("alarm")]
        [DefaultValue(double.MinValue)]
        [OXColumnID(204)]
        public double JsonAlarm
        {
            get
            {
                return jsonAlarm;
            }
            set
            {
                Set<double>(ref jsonAlarm, value, "JsonAlarm");
            }
        }
        [JsonName("recurrence_position")]
        [DefaultValue(Int32.MinValue)]
        [OXColumnID(207)]
        public int RecurrencePosition
        {
            get
            {
                return recurrencePosition;
            }
            set
            {
                Set<int>(ref recurrencePosition, value, "RecurrencePosition");
            }
        }
        [JsonName("recurrence_date_position")]
        [DefaultValue(double.MinValue)]
        [OXColumnID(208)]
        public double JsonRecurrenceDatePosition
        {
            get
            {
                return jsonRecurrenceDatePosition;
            }
            set
            {
                Set<double>(ref jsonRecurrenceDatePosition, value, "JsonRecurrenceDatePosition");
            }
        }
        /// <summary>
        /// Same marker mapping as StartDate, over JsonRecurrenceDatePosition.
        /// </summary>
        [JsonIgnore]
        public DateTime RecurrenceDatePosition
        {
            get
            {
                if (Double.MinValue != JsonRecurrenceDatePosition)
                    return Tools.JsonDateToDateTime(JsonRecurrenceDatePosition);
                else
                    return DateTime.MinValue;
            }
            set
            {
                JsonRecurrenceDatePosition = (DateTime.MinValue == value) ? Double.MinValue : Tools.DateTimeToJsonDate(value);
            }
        }
        [JsonName("recurrence_type")]
        [DefaultValue(Int32.MinValue)]
        [OXColumnID(209)]
        public int JsonRecurrenceType
        {
            get
            {
                return jsonRecurrenceType;
            }
            set
            {
                Set<int>(ref jsonRecurrenceType, value, "JsonRecurrenceType");
            }
        }
        /// <summary>
        /// Reads Int32.MinValue as RecurrenceType.None; the setter casts the enum straight to int,
        /// so assigning None stores None's own value, not the marker.
        /// </summary>
        [JsonIgnore]
        public RecurrenceType RecurrenceType
        {
            get
            {
                if (Int32.MinValue != JsonRecurrenceType)
                    return (RecurrenceType)JsonRecurrenceType;
                else
                    return RecurrenceType.None;
            }
            set
            {
                JsonRecurrenceType = (int)value;
            }
        }
        [JsonName("change_exceptions")]
        [DefaultValue(null)]
        [OXColumnID(210)]
        public double[] JsonChangeExceptions
        {
            get
            {
                return jsonChangeExceptions;
            }
            set
            {
                Set<double[]>(ref jsonChangeExceptions, value, "JsonChangeExceptions");
            }
        }
        /// <summary>
        /// Each get builds a fresh DateTime array, so editing an element of the result leaves the
        /// stored doubles unchanged; assign a whole new array instead. Elements are converted one
        /// by one with no marker check, e.g. two doubles give two DateTimes in the same order.
        /// </summary>
        [JsonIgnore]
        public DateTime[] ChangeExceptions
        {
            get
            {
                if (JsonChangeExceptions == null)
                    return null;

                DateTime[] rtDates = new DateTime[JsonChangeExceptions.Length];
                // One conversion per element; an empty array yields an empty DateTime array.
                for (int i = 0; i < JsonChangeExceptions.Length; i++)
                {
                    rtDates[i] = Tools.JsonDateToDateTime(JsonChangeExceptions[i]);
                }

                return rtDates;
            }
            // Null clears the stored array; otherwise a new double array of the same length is
            // built and assigned in one step, so Set runs once for the whole array.
            set
            {
                if (value == null)
                {
                    JsonChangeExceptions = null;
                    return;
                }
                double[] dateDoubles = new double[value.Length];
                // Same length in, same length out; an empty DateTime array stores an empty double
                // array, not null.
                for (int i = 0; i < value.Length; i++)
                {
                    dateDoubles[i] = Tools.DateTimeToJsonDate(value[i]);
                }
                JsonChangeExceptions = dateDoubles;
            }
        }
        [JsonName("delete_exceptions")]
        [DefaultValue(null)]
        [OXColumnID(211)]
        public double[] JsonDeleteExceptions
        {
            get
            {
                return jsonDeleteExceptions;
            }
            set
            {
                Set<double[]>(ref jsonDeleteExceptions, value, "JsonDeleteExceptions");
            }
        }
        /// <summary>
        /// Works like ChangeExceptions, over JsonDeleteExceptions.
        /// </summary>
        [JsonIgnore]
        public DateTime[] DeleteExceptions
        {
            get
            {
                if (JsonDeleteExceptions == null)
                    return null;

                DateTime[] rtDates = new DateTime[JsonDeleteExceptions.Length];
                for (int i = 0; i < JsonDeleteExceptions.Length; i++)
                {
                    rtDates[i] = Tools.JsonDateToDateTime(JsonDeleteExceptions[i]);
                }

                return rtDates;
            }
            set
            {
                if (value == null)
                {
                    JsonDeleteExceptions = null;
                    return;
                }
                double[] dateDoubles = new double[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    dateDoubles[i] = Tools.DateTimeToJsonDate(value[i]);
                }
                JsonDeleteExceptions = dateDoubles;
            }
        }
        /// <summary>
        /// Stays Int32.MinValue until set; this class attaches no meaning or range check to it, nor
        /// to DayInMonth, Month and Interval.
        /// </summary>
        [JsonName("days")]
        [DefaultValue(Int32.MinValue)]
        [OXColumnID(212)]
        public int Days
        {
            get
            {
                return days;
            }
            set
            {
                Set<int>(ref days, value, "Days");
            }
        }
        [JsonName("day_in_month")]
        [DefaultValue(Int32.MinValue)]
        [OXColumnID(213)]
        public int DayInMonth
        {
            get
            {
                return dayInMonth;
            }
            set
            {
                Set<int>(ref dayInMonth, value, "DayInMonth");
            }
        }
        [JsonName("month")]
        [DefaultValue(Int32.MinValue)]
        [OXColumnID(214)]
        public int Month
        {
            get
            {
                return month;
            }
            set
            {
                Set<int>(ref month, value, "Month");
            }
        }
        [JsonName("interval")]
        [DefaultValue(Int32.MinValue)]
        [OXColumnID(215)]
        public int Interval
        {
            get
            {
                return interval;
            }
            set
            {
                Set<int>(ref interval, value, "Interval");
            }
        }
        [JsonName("until")]
        [DefaultValue(double.MinValue)]
        [OXColumnID(216)]
        public double JsonUntil
        {
            get
            {
                return jsonUntil;
            }
            set
            {
                Set<double>(ref jsonUntil, value, "JsonUntil");
            }
        }
        /// <summary>
        /// Same marker mapping as StartDate, over JsonUntil.
        /// </summary>
        [JsonIgnore]
        public DateTime Until
        {
            get
            {
                if (Double.MinValue != JsonUntil)
                    return Tools.JsonDateToDateTime(JsonUntil);
                else
                    return DateTime.MinValue;
            }
            set
            {
                JsonUntil = (DateTime.MinValue == value) ? Double.MinValue : Tools.DateTimeToJsonDate(value);
            }
        }
        [JsonName("notification")]
        [DefaultValue(false)]
        [OXColumnID(217)]
        public bool Notification
        {
            get
            {
                return notification;
            }
            set
            {
                Set<bool>(ref notification, value, "Notification");
            }
        }
        /// <summary>
        /// Participants, users and confirmations are stored as given; no element type or shape is
        /// checked.
        /// </summary>
        [JsonName("participants")]
        [DefaultValue(null)]
        [OXColumnID(220)]
        public object[] Participants
        {
            get
            {
                return participants;
            }
            set
            {
                Set<object[]>(ref participants, value, "Participants");
            }
        }
        [JsonName("users")]
        [DefaultValue(null)]
        [OXColumnID(221)]
        public object[] Users
        {
            get
            {
                return users;
            }
            set
            {
                Set<object[]>(ref users, value, "Users");
            }
        }
        /// <summary>
        /// Defaults to Int32.MinValue, so zero is a real stored value, not unset.
        /// </summary>
        [JsonName("occurrences")]
        [DefaultValue(Int32.MinValue)]
        [OXColumnID(222)]
        public int Occurrences
        {
            get
            {
                return occurrences;
            }
            set
            {
                Set<int>(ref occurrences, value, "Occurrences");
            }
        }
        /// <summary>
        /// Stored as given with no conversion; null is the unset value for these strings.
        /// </summary>
        [JsonName("uid")]
        [DefaultValue(null)]
        [OXColumnID(223)]
        public string Uid
        {
            get
            {
                return uid;
            }
            set
            {
                Set<string>(ref uid, value, "Uid");
            }
        }
        [JsonName("organizer")]
        [DefaultValue(null)]
        [OXColumnID(224)]
        public string Organizer
        {
            get
            {
                return organizer;
            }
            set
            {
                Set<string>(ref organizer, value, "Organizer");
            }
        }
        /// <summary>
        /// Int32.MinValue means unset; zero is a valid stored value.
        /// </summary>
        [JsonName("sequence")]
        [DefaultValue(Int32.MinValue)]
        [OXColumnID(225)]
        public int Sequence
        {
            get
            {
                return sequence;
            }
            set
            {
                Set<int>(ref sequence, value, "Sequence");
            }
        }
        [JsonName("confirmations")]
        [DefaultValue(null)]
        [OXColumnID(226)]
        public object[] Confirmations
        {
            get
            {
                return confirmations;
            }
            set
            {
                Set<object[]>(ref confirmations, value, "Confirmations");
            }
        }
    }
}
