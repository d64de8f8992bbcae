using System.Linq;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Login
{
    /// <summary>
    /// This empty response represents the data from a user logout action
    /// Since everything is in the HTTP-Header, there's nothing to see here.
    /// </summary>
    public class LogoutResponse : BaseResponse
    { }
}
