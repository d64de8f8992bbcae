using System.ComponentModel;
using JsonFx.Json;
using ZenneNor.Public.Ajax.Common;
using System;

namespace ZenneNor.Public.Ajax.Tasks
{
	/// <summary>
	/// Task fields under the server's JSON names. The backing fields are ignored by the serializer,
	/// so only the named properties below are written and read.
	/// </summary>
	public class Task : TaskAppointmentData<Task>
	{
		// Status
		[JsonIgnore]
		private int jsonStatus;

		// PercentCompleted
		[JsonIgnore]
		private int percentCompleted = int.MinValue;

		// Costs
		[JsonIgnore]
		private string actualCosts;

		// Duration
		[JsonIgnore]
		private string actualDuration;

		// BillingInformation
		[JsonIgnore]
		private string billingInformation;

		// TargetCosts
		[JsonIgnore]
		private string targetCosts;

		// TargetDuration
		[JsonIgnore]
		private string targetDuration;

		// Priority
		[JsonIgnore]
		private int jsonPriority;

		// Currency
		[JsonIgnore]
		private string currency;

		// TripMeter
		[JsonIgnore]
		private string tripMeter;

		// DateCompleted
		[JsonIgnore]
		private string dateCompleted;

		/// <summary>
		/// A JsonAlarm of double.MinValue means no alarm and maps to DateTime.MinValue in both
		/// directions.
		/// </summary>
		[JsonIgnore]
		public override object Alarm
		{
			get
			{
				return double.MinValue == JsonAlarm ? DateTime.MinValue : Tools.JsonDateToDateTime(JsonAlarm);
			}
			set
			{
				// value must be a boxed DateTime; null or any other type throws on the cast.
				JsonAlarm = DateTime.MinValue == (DateTime)value ? double.MinValue : Tools.DateTimeToJsonDate((DateTime)value);
			}
		}

		/// <summary>
		///  The new status of the task
		/// </summary>
		[OXColumnID(300)]
		[JsonName("status")]
		[DefaultValue(0)]
		public int JsonStatus
		{
			get
			{
				return jsonStatus;
			}
			set
			{
				Set(ref jsonStatus, value);
			}
		}

		/// <summary>
		/// Plain cast with no range check, so a status number outside the enum passes through
		/// unchanged.
		/// </summary>
		[JsonIgnore]
		public Status Status
		{
			get
			{
				return (Status)JsonStatus;
			}
			set
			{
				JsonStatus = (int)value;
			}
		}

		/// <summary>
		///	The new percent complete value
		/// </summary>
		[OXColumnID(301)]
		[JsonName("percent_completed")]
		[DefaultValue(int.MinValue)]
		public int PercentCompleted
		{
			// Holds int.MinValue until set, matching the DefaultValue, so an unset value is never
			// mistaken for a real 0%.
			get
			{
				return percentCompleted;
			}
			set
			{
				Set(ref percentCompleted, value);
			}
		}

		/// <summary>
		///	The costs that were actually required
		/// </summary>
		[OXColumnID(302)]
		[JsonName("actual_costs")]
		[DefaultValue(null)]
		public string ActualCosts
		{
			get
			{
				return actualCosts;
			}
			set
			{
				Set(ref actualCosts, value);
			}
		}

		/// <summary>
		///	The actual duration in seconds
		/// </summary>
		[OXColumnID(303)]
		[JsonName("actual_duration")]
		[DefaultValue(null)]
		public string ActualDuration
		{
			get
			{
				return actualDuration;
			}
			set
			{
				Set(ref actualDuration, value);
			}
		}

		/// <summary>
		///	The information used for the client's billing
		/// </summary>
		[OXColumnID(305)]
		[JsonName("billing_information")]
		[DefaultValue(null)]
		public string BillingInformation
		{
			get
			{
				return billingInformation;
			}
			set
			{
				Set(ref billingInformation, value);
			}
		}

		/// <summary>
		///	The owed costs
		/// </summary>
		[OXColumnID(307)]
		[JsonName("target_costs")]
		[DefaultValue(null)]
		public string TargetCosts
		{
			get
			{
				return targetCosts;
			}
			set
			{
				Set(ref targetCosts, value);
			}
		}

		/// <summary>
		///	The target duration in seconds
		/// </summary>
		[OXColumnID(308)]
		[JsonName("target_duration")]
		[DefaultValue(null)]
		public string TargetDuration
		{
			get
			{
				return targetDuration;
			}
			set
			{
				Set(ref targetDuration, value);
			}
		}

		/// <summary>
		///	The new priority of the task
		/// </summary>
		[OXColumnID(309)]
		[JsonName("priority")]
		[DefaultValue(0)]
		public int JsonPriority
		{
			get
			{
				return jsonPriority;
			}
			set
			{
				Set(ref jsonPriority, value);
			}
		}

		/// <summary>
		/// Same unchecked cast as Status.
		/// </summary>
		[JsonIgnore]
		public Priority Priority
		{
			get
			{
				return (Priority)JsonPriority;
			}
			set
			{
				JsonPriority = (int)value;
			}
		}

		/// <summary>
		///	The currency of the billing information
		/// </summary>
		[OXColumnID(312)]
		[JsonName("currency")]
		[DefaultValue(null)]
		public string Currency
		{
			get
			{
				return currency;
			}
			set
			{
				Set(ref currency, value);
			}
		}

		/// <summary>
		/// The new trip meter
		/// </summary>
		[OXColumnID(313)]
		[JsonName("trip_meter")]
		[DefaultValue(null)]
		public string TripMeter
		{
			get
			{
				return tripMeter;
			}
			set
			{
				Set(ref tripMeter, value);
			}
		}

		/// <summary>
		///	The date when the task was marked as completed
		///	read only
		/// </summary>
		[OXColumnID(314)]
		[JsonName("dateCompleted")]
		[DefaultValue(null)]
		public string DateCompleted
		{
			get
			{
				return dateCompleted;
			}
			set
			{
				Set(ref dateCompleted, value);
			}
		}
	}
}
