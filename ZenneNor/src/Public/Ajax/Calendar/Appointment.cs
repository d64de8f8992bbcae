using JsonFx.Json;
using ZenneNor.Public.Ajax.Common;
using System;
using System.ComponentModel;

namespace ZenneNor.Public.Ajax.Calendar
{
  /// <summary>
  /// Serialization class for CalendarObject
  /// </summary>
  public class Appointment : TaskAppointmentData<Appointment>
  {
    /// <summary>
    /// Initializes a new instance of the Appointment class.
    /// </summary>
    public Appointment() { }
    #region Fields
    // appointment specific (not for tasks)
    [JsonIgnore]
    private string recurrenceID;

    /// <summary>
    /// Get/Set the recurrence ID
    /// </summary>
    [OXColumnID(206)]
    [DefaultValue(null)]
    [JsonName("recurrence_id")]
    public string RecurrenceID
    {
      get { return this.recurrenceID; }
      set { Set<string>(ref this.recurrenceID, value, "RecurrenceID"); }
    }

    [JsonIgnore]
    private string location;
    /// <summary>
    /// Get/Set the location
    /// </summary>
    [OXColumnID(400)]
    [DefaultValue(null)]
    [JsonName("location")]
    public string Location
    {
      get { return this.location; }
      set { Set<string>(ref this.location, value, "Location"); }
    }

    [JsonIgnore]
    private bool fullTime;
    /// <summary>
    /// Get/Set the full time flag
    /// </summary>
    [OXColumnID(401)]
    [DefaultValue(false)]
    [JsonName("full_time")]
    public bool FullTime
    {
      get { return this.fullTime; }
      set {  Set<bool>(ref this.fullTime, value, "FullTime"); }
    }

    /// <summary>
    /// The initializer matches DefaultValue, so int.MinValue means "not set" and the property is
    /// left out of the JSON.
    /// </summary>
    [JsonIgnore]
    private int shownAs = int.MinValue;
    /// <summary>
    /// Set the shown as value
    /// </summary>
    [JsonName("shown_as")]
    [DefaultValue(int.MinValue)]
    [OXColumnID(402)]
    public int ShownAs
    {
      get { return this.shownAs; }
      set { Set<int>(ref this.shownAs, value, "ShownAs"); }
    }

    [JsonIgnore]
    private string timezone;
    /// <summary>
    /// Get/Set the timezone
    /// </summary>
    [OXColumnID(408)]
    [JsonName("timezone")]
    [DefaultValue(null)]
    public string Timezone
    {
      get { return this.timezone; }
      set { Set<string>(ref this.timezone, value, "Timezone"); }
    }

    /// <summary>
    /// double.MinValue marks an unset start and stays paired with the DefaultValue attribute.
    /// </summary>
    [JsonIgnore]
    private double jsonRecurrenceStart = double.MinValue;
    /// <summary>
    /// Get/Set the number of milliseconds the recurrence starts
    /// </summary>
    [OXColumnID(410)]
    [JsonName("recurrence_start")]
    [DefaultValue(double.MinValue)]
    public double JsonRecurrenceStart
    {
      get { return this.jsonRecurrenceStart; }
      set { Set<double>(ref this.jsonRecurrenceStart, value, "JsonRecurrenceStart"); }
    }

    /// <summary>
    /// Get/Set the start datetime of the recurring set,
    /// comparable to jsonStartTime.
    /// </summary>
    [JsonIgnore]
    public DateTime RecurrenceStart
    {
      get
      {
        // The sentinels map both ways: double.MinValue reads as DateTime.MinValue, and setting
        // DateTime.MinValue stores double.MinValue.
        if (double.MinValue != this.JsonRecurrenceStart)
        {
          return Tools.JsonDateToDateTime(this.JsonRecurrenceStart);
        }
        else
        {
          return DateTime.MinValue;
        }
      }
      set
      {
        this.JsonRecurrenceStart = (DateTime.MinValue == value) ? double.MinValue : Tools.DateTimeToJsonDate(value);
      }
    }

    /// <summary>
    /// There is no OXColumnID here, so this flag cannot be requested as a column.
    /// </summary>
    [JsonIgnore]
    private bool ignoreConflicts= false;
    /// <summary>
    /// Get/Set the ignore conflicts property
    /// </summary>
    [DefaultValue(false)]
    [JsonName("ignore_conflicts")]
    public bool IgnoreConflicts
    {
      get { return this.ignoreConflicts; }
      set { Set<bool>(ref this.ignoreConflicts, value, "IgnoreConflicts"); }
    }

    [JsonIgnore]
    public override object Alarm
    {
      get
      {
        return this.JsonAlarm;
      }
      set
      {
        // The value must be a boxed double. A boxed int or null throws during the unboxing cast.
        this.JsonAlarm = (double)value;
      }
    }
    #endregion
  }
}
