using System;
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax {
    /// <summary>
    /// An AJAX request based on the generic controller interface.
    /// Note that this interface contains only relative URLs in GetRequest because the absolute path must be determined on a higher level
    /// because it contains the server url.
    /// </summary>
    public interface IAJAXRequest<TResponse> where TResponse : IAJAXResponse {
        /// <summary>
        /// Selects which of the data members below are used to build the request.
        /// </summary>
        RequestMethod Method { get; }
        /// <summary>
        /// Relative to the server address. The absolute URL is built by the caller that knows the
        /// server.
        /// </summary>
        string RelativeURL { get; }
        List<Parameter> URLParameters { get; }
        List<Parameter> PostParameters { get; }
        PostData PostData { get; }
        string PutData { get; }
        System.IO.Stream InputStream { get; }
        System.IO.Stream OutputStream { get; }
        TResponse GetResponse();
        /// <summary>
        /// The overload taking an executor runs the request through that executor instead of the
        /// default path.
        /// </summary>
        TResponse GetResponse(Executor executor);
        IAsyncResult BeginGetResponse(AsyncCallback callback, Object state);
        IAsyncResult BeginGetResponse(Executor executor, AsyncCallback callback, Object state);
        /// <summary>
        /// Must be given the IAsyncResult returned by the matching BeginGetResponse call.
        /// </summary>
        TResponse EndGetResponse(IAsyncResult result);
    }

    /// <summary>
    /// An AJAX response.
    /// </summary>
    public interface IAJAXResponse {

        /// <summary>
        /// A value indicating whether the response contains errors.
        /// </summary>
        bool HasErrors { get; }
    }

}
