using System.ComponentModel;
using JsonFx.Json;
using ZenneNor.Public.Ajax.Common;

namespace ZenneNor.Public.Ajax.Calendar
{
  /// <summary>
  /// A confirmation status of a participant.
  /// </summary>
  public class ConfirmingParticipant
  {
    /// <summary>
    /// Initializes a new instance of the ConfirmingParticipant class.
    /// </summary>
    public ConfirmingParticipant() { }
    /// <summary>
    /// int.MinValue marks a missing type and matches the field initializer below.
    /// </summary>
    [System.ComponentModel.DefaultValue(int.MinValue)]
    [JsonName("type")]
    public int JsonType
    {
      get
      {
        return this.jsonType;
      }
      set
      {
        this.jsonType = value;
      }
    }
    private int jsonType = int.MinValue;

    [JsonIgnore]
    public ParticipantType Type
    {
      get
      {
        // A missing type reads as Undefined instead of failing the enum cast.
        return (this.JsonType == int.MinValue) ? ParticipantType.Undefined : (ParticipantType)this.JsonType;

      }
      set
      {
        // Setting Undefined stores the enum's number, not int.MinValue, so the field is no longer
        // treated as missing.
        this.JsonType = (int)value; 
      }
    }

    /// <summary>
    /// Get/Set the mail address of this participant
    /// </summary>
    [DefaultValue(null)]
    [JsonName("mail")]
    public string Mail { get; set; }

    /// <summary>
    /// Get/Set the display name of this participant
    /// </summary>
    [DefaultValue(null)]
    [JsonName("display_name")]
    public string DisplayName { get; set; }

    /// <summary>
    /// Get/Set the confirmation status
    /// </summary>
    [DefaultValue(0)]
    [JsonName("status")]
    public int Status { get; set; }

    /// <summary>
    /// Get/Set the confirm message
    /// </summary>
    [DefaultValue(null)]
    [JsonName("confirmmessage")]
    public string ConfirmMessage { get; set; }
  }

  /// <summary>
  /// Represents an attendee that is in the OX system and is internally representated as a user
  /// </summary>
  public class UserParticipantObject
  {
    // Gets or sets the user id from the participant or organizer
    // relates to the internalUid of a contact.
    // Unfortunately we need to use this property as the serializer sets
    // the value to 0 if not set, which is not allowed for the OX REST API
    [JsonIgnore]
    private string id;

    /// <summary>
    /// Get/Set the OX id.
    /// Relates to the internal uid of the users contact entry
    /// </summary>
    [JsonName("id")]
    [DefaultValue(null)]
    public string Id
    {
      set
      {
        this.id = value;
      }
      get
      {
        return this.id;
      }
    }

    /// <summary>
    /// Get/Set the display name (can be null)
    /// </summary>
    [System.ComponentModel.DefaultValue(null)]
    [JsonName("display_name")]
    public string DisplayName { get; set; }

    /// <summary>
    /// Get/Set the confirmation status
    /// </summary>
    [System.ComponentModel.DefaultValue(0)]
    [JsonName("confirmation")]
    public int Confirmation { get; set; }

    /// <summary>
    /// Get/Set the confirm message
    /// </summary>
    [System.ComponentModel.DefaultValue(null)]
    [JsonName("confirmmessage")]
    public string ConfirmMessage { get; set; }
  }
}
