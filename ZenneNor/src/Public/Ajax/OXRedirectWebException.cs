/*
 * Carries the redirect host and location alongside a WebException message, so callers catching it
 * can read where the redirect points.
 */
namespace ZenneNor.Public.Ajax
{
  using System.Net;

  /// <summary>
  /// Exception indicating a redirect
  /// </summary>
  public class OXRedirectWebException : WebException
  {
    public string Host { set; get; }

    public string Location { set; get; }

    public OXRedirectWebException(
        string Message,
        string Host,
        string Location)
      : base(Message)
    {
      this.Host = Host;
      this.Location = Location;
    }
  }
}
