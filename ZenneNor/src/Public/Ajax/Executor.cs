namespace ZenneNor.Public.Ajax
{
    #region Using

    using System.Collections.Generic;
    using JsonFx.Json;
    using ZenneNor.Public.Ajax.Login;

    #endregion Using

    /// <summary>
    /// Sends requests to the server of <see cref="ConnectionSettings.Default"/>: logs in when there
    /// is no session, adds the session to every other call, parses the answer and throws an
    /// <see cref="OXException"/> for an answer with an error. One HttpClient serves the process, so
    /// the session cookies survive.
    /// </summary>
    public class Executor
    {
        private static readonly HttpClient client = new HttpClient(ConnectionSettings.Default);

        private readonly ConnectionSettings settings = ConnectionSettings.Default;

        public TResponse Execute<TResponse>(IAJAXRequest<TResponse> request)
            where TResponse : BaseResponse, new()
        {
            bool isLogin = request is LoginRequest;
            if (!isLogin && null == this.settings.SessionId)
            {
                this.Login();
            }
            TResponse response = this.Send(request, isLogin);
            // An unknown or expired session ("SES-" codes): log in again and repeat once.
            if (!isLogin && response.HasErrors && null != response.Code && response.Code.StartsWith("SES-"))
            {
                Logger.Info("Session {0} is no longer valid, logging in again.", this.settings.SessionId);
                this.settings.SessionId = null;
                this.Login();
                response = this.Send(request, false);
            }
            if (response.HasErrors)
            {
                throw new OXException(response);
            }
            return response;
        }

        private void Login()
        {
            this.settings.SessionId = this.Execute(new LoginRequest(this.settings)).Session;
        }

        private TResponse Send<TResponse>(IAJAXRequest<TResponse> request, bool isLogin)
            where TResponse : BaseResponse, new()
        {
            string url = this.GetURL(request.RelativeURL);
            List<Parameter> parameters = new List<Parameter>(request.URLParameters ?? new List<Parameter>());
            if (!isLogin)
            {
                parameters.Add(new Parameter("session", this.settings.SessionId));
            }
            TResponse response = new TResponse();
            string text = null;
            switch (request.Method)
            {
                case RequestMethod.Get:
                    text = client.Get(url, parameters);
                    break;
                case RequestMethod.Post:
                    text = (null != request.PostData) ? client.Post(url, request.PostData, parameters) : client.Post(url, request.PostParameters, parameters);
                    break;
                case RequestMethod.Put:
                    text = (null != request.InputStream) ? client.Put(url, parameters, request.InputStream) : client.Put(url, parameters, request.PutData ?? string.Empty);
                    break;
                case RequestMethod.GetData:
                    response.RawData = client.GetData(url, parameters);
                    return response;
                case RequestMethod.GetStream:
                    client.GetStream(url, parameters, request.OutputStream);
                    return response;
                case RequestMethod.PutStream:
                    client.PutStream(url, parameters, request.PutData ?? string.Empty, request.OutputStream);
                    return response;
            }
            // A bare array (the answers of a multiple call) is kept as text only.
            if (null != text && text.TrimStart().StartsWith("{"))
            {
                response = JsonReader.Deserialize<TResponse>(text);
            }
            response.ResponseString = text;
            return response;
        }

        /// <summary>
        /// ServerURL + RelativeURL with one '/' between; an absolute URL is used as it is.
        /// </summary>
        private string GetURL(string relativeURL)
        {
            if (relativeURL.Contains("://"))
            {
                return relativeURL;
            }
            return string.Format("{0}/{1}", this.settings.ServerURL.TrimEnd('/'), relativeURL.TrimStart('/'));
        }
    }
}
