namespace ZenneNor.Public.Ajax
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using JsonFx.Json;

    #endregion Using

    /// <summary>
    /// Base of every AJAX request: a request describes its call, the <see cref="Executor"/> sends
    /// it. Without an executor the shared default executor is used.
    /// </summary>
    public abstract class BaseRequest<TResponse> : DefaultExecutorRequest, IAJAXRequest<TResponse>
        where TResponse : BaseResponse, new()
    {
        public abstract RequestMethod Method { get; }

        public abstract string RelativeURL { get; }

        public virtual List<Parameter> URLParameters { get { return null; } }

        public virtual List<Parameter> PostParameters { get { return null; } }

        public virtual PostData PostData { get { return null; } }

        public virtual string PutData { get { return null; } }

        public virtual Stream InputStream { get { return null; } }

        public virtual Stream OutputStream { get { return null; } }

        public TResponse GetResponse()
        {
            return this.GetResponse(DefaultExecutor);
        }

        public TResponse GetResponse(Executor executor)
        {
            return executor.Execute(this);
        }

        public IAsyncResult BeginGetResponse(AsyncCallback callback, Object state)
        {
            return this.BeginGetResponse(DefaultExecutor, callback, state);
        }

        /// <summary>
        /// Runs the request on the thread pool; the callback gets the result to pass to
        /// EndGetResponse.
        /// </summary>
        public IAsyncResult BeginGetResponse(Executor executor, AsyncCallback callback, Object state)
        {
            Task<TResponse> task = Task.Factory.StartNew(s => this.GetResponse(executor), state);
            if (null != callback)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }

        /// <summary>
        /// Throws what the request threw.
        /// </summary>
        public TResponse EndGetResponse(IAsyncResult result)
        {
            return ((Task<TResponse>)result).GetAwaiter().GetResult();
        }
    }

    /// <summary>
    /// Every server answer: the server's error fields (an answer with "error" failed), its
    /// timestamp, and the raw answer.
    /// </summary>
    public class BaseResponse : ZenneNor.Public.Ajax.Common.OXError, IAJAXResponse
    {
        public bool HasErrors
        {
            get { return !string.IsNullOrEmpty(this.Error); }
        }

        [JsonName("timestamp")]
        public string Timestamp { get; set; }

        [JsonIgnore]
        public string ResponseString { get; set; }

        [JsonIgnore]
        public byte[] RawData { get; set; }
    }
}
