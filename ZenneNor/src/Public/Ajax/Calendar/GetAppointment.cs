using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Calendar
{
  /// <summary>
  /// GetAppointment Request
  /// </summary>
  public class AppointmentGetRequest : BaseRequest<AppointmentGetResponse>
  {
    /// <summary>
    /// Get/Set the id of the appointment
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Get/Set the folder id of the appointment
    /// </summary>
    public string FolderId { get; set; }

    /// <summary>
    /// Create a GetAppointment request with the given parameters
    /// </summary>
    public AppointmentGetRequest(string id, string folderId)
    {
      // Both values are sent as the id and folder query parameters, and neither is checked here.
      Id = id;
      FolderId = folderId;
    }

    /// <summary>
    /// Gets the respective method type GET
    /// </summary>
    public override RequestMethod Method  { get { return RequestMethod.Get; } }

    /// <summary>
    /// Gets the relative URL to get an appointment
    /// </summary>
    public override string RelativeURL { get { return "/ajax/calendar?action=get"; } }

    /// <summary>
    /// Gets additional URL parameters for the get request:
    /// the id and the folder of the appointment
    /// </summary>
    public override System.Collections.Generic.List<Parameter> URLParameters { get { return new System.Collections.Generic.List<Parameter>() { new Parameter("id", Id), new Parameter("folder", FolderId) }; } }
}

  /// <summary>
  /// GetAppointmentResponse class
  /// </summary>
  public class AppointmentGetResponse : BaseResponse
  {
    /// <summary>
    /// Get/Set the Appointment calendar object
    /// </summary>
    [JsonName("data")]
    public Appointment Appointment { get; set; }
  }
}
