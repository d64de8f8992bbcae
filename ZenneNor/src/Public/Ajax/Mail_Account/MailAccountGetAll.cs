using JsonFx.Json;
using System.Collections.Generic;

/// <summary>
/// Namespace for handling the Mail Account REST API
/// </summary>
namespace ZenneNor.Public.Ajax.Mail_Account
{
  /// <summary>
  ///  Request for returning all Mail Accounts
  /// </summary>
  public class MailAccountGetAllRequest : BaseRequest<MailAccountGetAllResponse>
  {
    /// <summary>
    /// Initializes a new instance of the MailAccountGetAllRequest class.
    /// </summary>
    public MailAccountGetAllRequest(string columns) { Columns = columns; }

    /// <summary>
    /// Gets or sets the columns in the request
    /// </summary>
    public string Columns { get; set; }
    /// <summary>
    /// Gets the value of the get method
    /// </summary>
    public override RequestMethod Method { get { return RequestMethod.Get; } }
    /// <summary>
    /// Gets the value of the relative URL
    /// </summary>
    public override string RelativeURL { get { return "/ajax/account?action=all"; } }
    /// <summary>
    /// Gets the list of URL parameters
    /// </summary>
    public override List<Parameter> URLParameters { get { return new List<Parameter>() { new Parameter("columns", Columns) }; } }
  }

  /// <summary>
  /// Response for returning all Mail Accounts
  /// </summary>
  public class MailAccountGetAllResponse : BaseResponse
  {
    /// <summary>
    /// Gets or sets the requested columns of every mail account
    /// </summary>
    [JsonName("data")]
    public object[][] Data { get; set; }
  }
}
