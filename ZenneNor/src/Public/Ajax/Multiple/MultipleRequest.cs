using JsonFx.Json;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ZenneNor.Public.Ajax.Multiple
{
  /// <summary>
  /// Encapsulates a multiple request
  /// </summary>
  public class MultipleRequest : BaseRequest<MultipleResponse>
  {
    /// <summary>
    /// Whether to continue when an error appears
    /// </summary>
    public bool Continue { get; set; }

    /// <summary>
    /// Initializes a new instance of the MultipleRequest class.
    /// </summary>
    public MultipleRequest(bool continueOnError)
    {
      this.Continue = continueOnError;
    }
    /// <summary>
    /// Initializes a new instance of the MultipleRequest class with
    /// Continue true
    /// </summary>
    public MultipleRequest()
        : this(true)
    {
    }

    #region Request List Methods
    /// <summary>
    /// Gets the number of requests in the list
    /// </summary>
    public int Count { get { return requestData.Count; } }

    /// <summary>
    /// Requests appear in the PUT body in the order they were added, and GetResponse looks
    /// responses up by index.
    /// </summary>
    private List<Dictionary<string, object>> requestData = new List<Dictionary<string, object>>();

    /// <summary>
    /// Add a request to the multiple request array
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    public MultipleRequest Add<TResponse>(IAJAXRequest<TResponse> request)
        where TResponse : BaseResponse, new()
    {
      // The request is read at once, so later changes to it have no effect on this batch.
      requestData.Add(GetRequestData<TResponse>(request));
      return this;
    }
    #endregion

    /// <summary>
    /// Gets the http method
    /// </summary>
    public override RequestMethod Method { get { return RequestMethod.Put; } }

    /// <summary>
    /// Gets the relative URL to send multiple requests
    /// </summary>
    public override string RelativeURL { get { return "/ajax/multiple"; } }

    /// <summary>
    /// Gets the URL query string parameters
    /// </summary>
    public override List<Parameter> URLParameters
    {
      get
      {
        return new List<Parameter>()
        { 
          new Parameter("continue", this.Continue.ToString())
        };
      }
    }

    /// <summary>
    /// Gets the JSON representation as array
    /// </summary>
    public override string PutData
    {
      get
      {
        return JsonWriter.Serialize(this.requestData.ToArray());
      }
    }

    private static Dictionary<string, object> GetRequestData<TResponse>(IAJAXRequest<TResponse> request)
        where TResponse : BaseResponse, new()
    {
      Dictionary<string, object> subBodyPart = new Dictionary<string, object>();
      // For example, "/ajax/folders?action=update" gives module "folders" and action "update".
      subBodyPart["module"] = ExtractModule<TResponse>(request); //eg. "tasks"
      subBodyPart["action"] = ExtractAction<TResponse>(request); //eg. "all" 
      List<Parameter> urlParameters = request.URLParameters;
      if (urlParameters != null)
      {
        foreach (Parameter p in urlParameters)
        {
          // URL parameters are written after module and action, so a parameter with either name
          // replaces them. A parameter named "data" is replaced by the put data below.
          subBodyPart[p.Name] = p.Value;
        }
      }
      // the data field is optional
      Object putData = request.PutData;
      if (putData != null)
      {
        if (putData is string)
        {
          try
          {
            // A JSON string is parsed back into an object so it nests as JSON instead of a quoted
            // string. If parsing fails the raw string is sent.
            putData = JsonFx.Json.JsonReader.Deserialize((string)putData);
          }
          catch (Exception e)
          {
            Tools.LogException(e, "error deserializing putData");
          }
        }
        subBodyPart["data"] = putData;
      }
      return subBodyPart;
    }

    private static string ExtractModule<TResponse>(IAJAXRequest<TResponse> request)
        where TResponse : BaseResponse, new()
    {
      try
      {
        // With no match, Group 1 is empty and nothing is thrown. "/ajax/multiple" has no
        // "action=", so its action would be empty.
        return Regex.Match(request.RelativeURL, "ajax/(\\w+)").Groups[1].Value;
      }
      catch (Exception ex)
      {
        throw new ApplicationException("unable to extract module from request", ex);
      }
    }

    private static string ExtractAction<TResponse>(IAJAXRequest<TResponse> request)
        where TResponse : BaseResponse, new()
    {
      try
      {
        return Regex.Match(request.RelativeURL, "action=(\\w+)").Groups[1].Value;
      }
      catch (Exception ex)
      {
        throw new ApplicationException("unable to extract action from request", ex);
      }
    }
  }

  /// <summary>
  /// Response of a multiple request
  /// </summary>
  public class MultipleResponse : BaseResponse
  {
    [JsonName("data")]
    public object Data { get; set; }

    /// <summary>
    /// Gets the response object for every request as array
    /// </summary>
    [JsonIgnore]
    public Dictionary<string, object>[] ResponseData
    {
      get
      {
        if (this.ResponseString != null)
        {
          // This parses the raw response string, not Data, and every read parses it again.
          return JsonReader.Deserialize<Dictionary<string, object>[]>(this.ResponseString);
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Gets the response object for a request identified by its index
    /// </summary>
    /// <typeparam name="TResponse">Expected response type</typeparam>
    /// <param name="index">Index of requested data</param>
    /// <returns>Response or null if not available</returns>
    public TResponse GetResponse<TResponse>(int index)
        where TResponse : BaseResponse, new()
    {
      Dictionary<string, object>[] d = this.ResponseData;
      // An index out of range, or no response, returns null instead of throwing.
      if (d != null && 0 <= index && index < d.Length)
      {
        return (TResponse)JsonReader.CoerceType<TResponse>(d[index]);                
      }
      return null;
    }
  }
}
