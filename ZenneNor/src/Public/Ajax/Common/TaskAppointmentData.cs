/*
 * Forms the shared base for task and appointment objects that JsonFx maps to the server's JSON
 * fields. Each wire value sits in a private field, and its public property writes it through the
 * base class's Set. Typed views such as StartDate, RecurrenceType and ChangeExceptions are hidden
 * from JSON and use Tools to convert to and from the raw numbers. Double.MinValue and
 * Int32.MinValue mark unset numbers and match each DefaultValue attribute, while a null array
 * means unset. Alarm is left abstract for each subclass to define.
 */
namespace ZenneNor.Public.Ajax.Common
{
	using System;
	using System.ComponentModel;
	
	using JsonFx.Json;

	/// <summary>
	/// T is the concrete subclass itself, passed up to OXCommonObject, and must be a class with a
	/// parameterless constructor.
	/// </summary>
	public abstract class TaskAppointmentData<T> : OXCommonObject<T> where T : class, new()
	{
		[JsonIgnore]
		private string title;
		[JsonName("title")]
		[DefaultValue(null)]
		[OXColumnID(200)]
		public string Title
		{
			get { return title; }
			set { Set(ref title, value); }
		}

		/// <summary>
		/// Double.MinValue here matches the DefaultValue attribute on JsonStartDate and marks a
		/// start date that was never set.
		/// </summary>
		[JsonIgnore]
		double jsonStartDate = Double.MinValue;
		[JsonName("start_date")]
		[DefaultValue(Double.MinValue)]
		[OXColumnID(201)]
		public double JsonStartDate
		{
			get { return jsonStartDate; }
			set { Set(ref jsonStartDate, value); }
		}
		[JsonIgnore]
		public DateTime StartDate
		{
			get
			{
				// Only a real value goes through Tools. The unset marker maps to
				// DateTime.MinValue, so an unset date keeps its meaning through the setter below.
				if (Double.MinValue != JsonStartDate)
				{
					return Tools.JsonDateToDateTime(JsonStartDate);
				}
					
				return DateTime.MinValue;
			}
			set
			{
				// DateTime.MinValue is stored back as the Double.MinValue marker rather than being
				// converted. Assigning it therefore makes the start date unset again instead of
				// storing a very early date.
				JsonStartDate = (DateTime.MinValue == value ? Double.MinValue : Tools.DateTimeToJsonDate(value));
			}
		}

		[JsonIgnore]
		private double jsonEndDate = Double.MinValue;
		[JsonName("end_date")]
		[DefaultValue(Double.MinValue)]
		[OXColumnID(202)]
		public double JsonEndDate
		{
			get { return jsonEndDate; }
			set { Set(ref jsonEndDate, value); }
		}
		[JsonIgnore]
		public DateTime EndDate
		{
			get
			{
				// EndDate keeps the same pairing as StartDate: Double.MinValue on the wire and
				// DateTime.MinValue in the typed view both mean unset.
				if (Double.MinValue != JsonEndDate)
				{
					return Tools.JsonDateToDateTime(JsonEndDate);
				}
					
				return DateTime.MinValue;
			}
			set
			{
				JsonEndDate = (DateTime.MinValue == value ? Double.MinValue : Tools.DateTimeToJsonDate(value));
			}
		}

		[JsonIgnore]
		private string note;
		[JsonName("note")]
		[DefaultValue(null)]
		[OXColumnID(203)]
		public string Note
		{
			get { return note; }
			set { Set(ref note, value); }
		}

		[JsonIgnore]
		private double jsonAlarm = Double.MinValue;
		[JsonName("alarm")]
		[DefaultValue(Double.MinValue)]
		[OXColumnID(204)]
		public double JsonAlarm
		{
            get { return jsonAlarm; } // This is the same as the value of start_date if not explicitly set.
			set { Set(ref jsonAlarm, value); }
		}
		/// <summary>
		/// The property is declared abstract and typed as object, so its value type and any link to
		/// JsonAlarm are up to each subclass.
		/// </summary>
		[JsonIgnore]
		public abstract object Alarm { get; set; }

		[JsonIgnore]
		private int recurrencePosition = Int32.MinValue;
		[JsonName("recurrence_position")]
		[DefaultValue(Int32.MinValue)]
		[OXColumnID(207)]
		public int RecurrencePosition
		{
			get { return recurrencePosition; } // For repeating appointments in lists that do not expand recurring appointments; this identifies the current occurrence.
			set { Set(ref recurrencePosition, value); }
		}

		[JsonIgnore]
		private double jsonRecurrenceDatePosition = Double.MinValue;
		[JsonName("recurrence_date_position")]
		[DefaultValue(Double.MinValue)]
		[OXColumnID(208)]
		public double JsonRecurrenceDatePosition
		{
			get { return jsonRecurrenceDatePosition; } // response, ms since epoch (with added timezone offset); identifies the occurrence date

			set { Set(ref jsonRecurrenceDatePosition, value); }
		}
		[JsonIgnore]
		public DateTime RecurrenceDatePosition
		{
			get
			{
				if (Double.MinValue != JsonRecurrenceDatePosition)
				{
					return Tools.JsonDateToDateTime(JsonRecurrenceDatePosition);
				}
					
				return DateTime.MinValue;
			}
			set
			{
				JsonRecurrenceDatePosition = (DateTime.MinValue == value ? Double.MinValue : Tools.DateTimeToJsonDate(value));
			}
		}

		[JsonIgnore]
		private int jsonRecurrenceType = Int32.MinValue;
		[JsonName("recurrence_type")]
		[DefaultValue(Int32.MinValue)]
		[OXColumnID(209)]
		public int JsonRecurrenceType
		{
			get { return jsonRecurrenceType; }
			set { Set(ref jsonRecurrenceType, value); }
		}
		[JsonIgnore]
		public RecurrenceType RecurrenceType
		{
            // Int32.MinValue reads as RecurrenceType.None, and any other number is cast directly.
            // The setter always stores the enum's number, so setting None writes None's own value,
            // not the unset marker.
            get { return Int32.MinValue != JsonRecurrenceType ? ((RecurrenceType)JsonRecurrenceType) : RecurrenceType.None; }
			set { JsonRecurrenceType = (int)value; }
		}

		[JsonIgnore]
		private double[] jsonChangeExceptions;
		[JsonName("change_exceptions")]
		[DefaultValue(null)]
		[OXColumnID(210)]
		public double[] JsonChangeExceptions
		{
			get { return jsonChangeExceptions; }
			set { Set(ref jsonChangeExceptions, value); }
		}
		[JsonIgnore]
		public DateTime[] ChangeExceptions
		{
			get
			{
				// A null raw array stays null instead of becoming an empty array, which keeps
				// unset apart from an empty list.
				if (JsonChangeExceptions == null)
				{
					return null;
				}

				// A new array is built on every read, so changing an element of the result leaves
				// JsonChangeExceptions as it was. To update the exceptions, assign a whole array.
				DateTime[] exceptions = new DateTime[JsonChangeExceptions.Length];
				for (int i = 0; i < JsonChangeExceptions.Length; ++i )
				{
					// Unlike the single dates, elements are not checked for Double.MinValue, and
					// each one is converted as it stands.
					exceptions[i] = Tools.JsonDateToDateTime(JsonChangeExceptions[i]);
				}
				return exceptions;
			}
			set
			{
				// Null clears the raw field. Otherwise every DateTime is converted,
				// DateTime.MinValue included, and the finished array is assigned in one step
				// through the property.
				if (value == null)
				{
					JsonChangeExceptions = null;
					return;
				}

				double[] jsonExceptions = new double[value.Length];
				for (int i = 0; i < value.Length; ++i)
				{
					jsonExceptions[i] = Tools.DateTimeToJsonDate(value[i]);
				}
				JsonChangeExceptions = jsonExceptions;
			}
		}

		[JsonIgnore]
		private double[] jsonDeleteExceptions;
		[JsonName("delete_exceptions")]
		[DefaultValue(null)]
		[OXColumnID(211)]
		public double[] JsonDeleteExceptions
		{
			get { return jsonDeleteExceptions; }
			set { Set(ref jsonDeleteExceptions, value); }
		}
		[JsonIgnore]
		public DateTime[] DeleteExceptions
		{
			get
			{
				// This getter mirrors ChangeExceptions: null stays null, and each read returns a
				// fresh array converted element by element.
				if (JsonDeleteExceptions == null)
				{
					return null;
				}

				DateTime[] exceptions = new DateTime[JsonDeleteExceptions.Length];
				for (int i = 0; i < JsonDeleteExceptions.Length; ++i )
				{
					exceptions[i] = Tools.JsonDateToDateTime(JsonDeleteExceptions[i]);
				}
				return exceptions;
			}
			set
			{
				// This setter works like the ChangeExceptions setter: null clears the field, and
				// otherwise a newly converted array replaces the old one.
				if (value == null)
				{
					JsonDeleteExceptions = null;
					return;
				}

				double[] jsonExceptions = new double[value.Length];
				for (int i = 0; i < value.Length; ++i)
				{
					jsonExceptions[i] = Tools.DateTimeToJsonDate(value[i]);
				}
				JsonDeleteExceptions = jsonExceptions;
			}
		}

		/// <summary>
		/// Days, DayInMonth, Month, Interval and Occurrences start at Int32.MinValue, matching
		/// their DefaultValue attributes. They are stored as given, with no range checks.
		/// </summary>
		[JsonIgnore]
		private int days = Int32.MinValue;
		[JsonName("days")]
		[DefaultValue(Int32.MinValue)]
		[OXColumnID(212)]
		public int Days
		{
			get { return days; }
			set { Set(ref days, value); }
		}

		[JsonIgnore]
		private int dayInMonth = Int32.MinValue;
		[JsonName("day_in_month")]
		[DefaultValue(Int32.MinValue)]
		[OXColumnID(213)]
		public int DayInMonth
		{
			get { return dayInMonth; }
			set { Set(ref dayInMonth, value); }
		}

		[JsonIgnore]
		private int month = Int32.MinValue;
		[JsonName("month")]
		[DefaultValue(Int32.MinValue)]
		[OXColumnID(214)]
		public int Month
		{
			get { return month; }
			set { Set(ref month, value); }
		}

		[JsonIgnore]
		private int interval = Int32.MinValue;
		[JsonName("interval")]
		[DefaultValue(Int32.MinValue)]
		[OXColumnID(215)]
		public int Interval
		{
			get { return interval; }
			set { Set(ref interval, value); }
		}

		[JsonIgnore]
		private double jsonUntil = Double.MinValue;
		[JsonName("until")]
		[DefaultValue(Double.MinValue)]
		[OXColumnID(216)]
		public double JsonUntil
		{
			get { return jsonUntil; }
			set { Set(ref jsonUntil, value); }
		}
		[JsonIgnore]
		public DateTime Until
		{
			get
			{
				// Until uses the same unset mapping as the other single dates, in both directions.
				if (Double.MinValue != JsonUntil)
				{
					return Tools.JsonDateToDateTime(JsonUntil); 
				}
					
				return DateTime.MinValue;
			}
			set
			{
				JsonUntil = (DateTime.MinValue == value ? Double.MinValue : Tools.DateTimeToJsonDate(value)); 
			}
		}

		[JsonIgnore]
		private int occurrences = Int32.MinValue;
		[JsonName("occurrences")]
		[DefaultValue(Int32.MinValue)]
		[OXColumnID(222)]
		public int Occurrences
		{
			get { return occurrences; }
			set { Set(ref occurrences, value); }
		}

		/// <summary>
		/// Unlike the numeric fields there is no unset marker here, so false is both the default
		/// and a real value.
		/// </summary>
		[JsonIgnore]
		private bool notification = false;
		[JsonName("notification")]
		[DefaultValue(false)]
		[OXColumnID(217)]
		public bool Notification
		{
			get { return notification; }
			set { Set(ref notification, value); }
		}

		/// <summary>
		/// Participants, Users and Confirmations are untyped object arrays, so the shape of their
		/// elements is not fixed by this class.
		/// </summary>
		[JsonIgnore]
		private object[] participants;
		[JsonName("participants")]
		[DefaultValue(null)]
		[OXColumnID(220)]
		public object[] Participants
		{
			get { return participants; }
			set { Set(ref participants, value); }
		}
		
		[JsonIgnore]
		private object[] users;
		[JsonName("users")]
		[DefaultValue(null)]
		[OXColumnID(221)]
		public object[] Users
		{
			get { return users; }
			set { Set(ref users, value); }
		}

        [JsonIgnore]
        private string uid;
        [JsonName("uid")]
        [DefaultValue(null)]
        [OXColumnID(223)]
        public string Uid
        {
            get { return uid; }
            set { Set(ref uid, value); }
        }

        [JsonIgnore]
        private string organizer;
        [JsonName("organizer")]
        [DefaultValue(null)]
        [OXColumnID(224)]
        public string Organizer
        {
            get { return organizer; }
            set { Set(ref organizer, value); }
        }

        [JsonIgnore]
        private int sequence = Int32.MinValue;
        [JsonName("sequence")]
        [DefaultValue(Int32.MinValue)]
        [OXColumnID(225)]
        public int Sequence
        {
            get { return sequence; }
            set { Set(ref sequence, value); }
        }

        [JsonIgnore]
        private object[] confirmations;
        [JsonName("confirmations")]
        [DefaultValue(null)]
        [OXColumnID(226)]
        public object[] Confirmations
        {
            get { return confirmations; }
            set { Set(ref confirmations, value); }
        }
	}
}
