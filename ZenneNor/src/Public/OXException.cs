namespace ZenneNor.Public
{
    using System;
    using ZenneNor.Public.Ajax;

    /// <summary>
    /// A server answer holding "error"; the message carries the server's text with its parameters
    /// filled in, its code and its error id.
    /// </summary>
    public class OXException : Exception
    {
        public OXException(BaseResponse response)
            : base(response.GetErrorMessage())
        {
            this.Response = response;
        }

        public BaseResponse Response { get; private set; }

        public static string ReplaceParams(string text, object[] parameters)
        {
            return Tools.ReplaceParams(text, parameters);
        }

        public void LogError()
        {
            Logger.Error("Server error {0} (category {1}): {2}", this.Response.Code, this.Response.Category, this.Message);
        }
    }
}
