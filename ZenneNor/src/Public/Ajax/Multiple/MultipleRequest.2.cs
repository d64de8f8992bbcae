/*
 * Batches several AJAX requests into one PUT to the multiple endpoint. Add turns each request into
 * a dictionary of module, action, URL parameters and body, taken from its RelativeURL,
 * URLParameters and PutData, and queues it; PutData then serializes the queue as a JSON array in
 * Add order. The continue flag travels as a URL parameter.
 */
namespace ZenneNor.Public.Ajax.Multiple {

    using System;
    using System.Collections.Generic;
    using ZenneNor.Public.Ajax;

    public class MultipleRequest : BaseRequest<MultipleResponse> {

        /// <summary>
        /// One dictionary per added request, in insertion order; nothing here removes entries.
        /// </summary>
        private List<Dictionary<string, object>> requestData = new List<Dictionary<string, object>>();

        public bool Continue {
            get;
            set;
        }

        public int Count {
            get { return this.requestData.Count; }
        }

        public MultipleRequest(bool continueOnError) {
            this.Continue = continueOnError;
        }

        public MultipleRequest()
            : this(true) {
        }

        /// <summary>
        /// Converts the request at once, so later changes to it are not picked up, and returns this
        /// instance so calls can be chained.
        /// </summary>
        public MultipleRequest Add<TResponse>(IAJAXRequest<TResponse> request) where TResponse : BaseResponse, new() {
            this.requestData.Add(GetRequestData(request));
            return this;
        }

        public override RequestMethod Method {
            get { return RequestMethod.Put; }
        }

        public override string RelativeURL {
            get { return "/ajax/multiple"; }
        }

        public override List<Parameter> URLParameters {
            get { 
                return new List<Parameter> {
                    new Parameter("continue", this.Continue.ToString())
                };
            }
        }

        public override string PutData {
            get {
                return JsonFx.Json.JsonWriter.Serialize(this.requestData.ToArray());
            }
        }

        private static Dictionary<string,object> GetRequestData<TResponse>(IAJAXRequest<TResponse> request) where TResponse : BaseResponse, new() {
            Dictionary<string, object> requestData = new Dictionary<string, object>();

            // Module and action are written first, so a URL parameter named module or action
            // overwrites them.
            requestData["module"] = ExtractModule(request);
            requestData["action"] = ExtractAction(request);

            var urlParams = request.URLParameters;
            if (null != urlParams) {
                foreach (var p in urlParams) {
                    requestData[p.Name] = p.Value;
                }
            }
            object putData = request.PutData;
            if (null != putData) {
                // A string body is parsed back into objects so the outer serialization nests it as
                // JSON structure instead of a quoted string.
                if (putData is string) {
                    try {
                        putData = JsonFx.Json.JsonReader.Deserialize((string)putData);
                    } catch (Exception e) {
                        Tools.LogException(e, "error deserializing putData"); // keep the raw string, if deserialization fails
                    }
                }
                requestData["data"] = putData;
            }
            return requestData;
        }

        /// <summary>
        /// Takes the first word after "ajax/", e.g. "calendar" from "/ajax/calendar?action=get"; no
        /// match gives an empty string, and only a thrown error, such as from a null URL, is
        /// wrapped.
        /// </summary>
        private static string ExtractModule<TResponse>(IAJAXRequest<TResponse> request) where TResponse : BaseResponse, new() {
            try {
                return System.Text.RegularExpressions.Regex.Match(request.RelativeURL, @"ajax/(\w+)").Groups[1].Value;
            } catch (Exception e) {
                throw new ApplicationException("unable to extract module from request", e);
            }
        }

        /// <summary>
        /// Likewise takes the word after "action=", e.g. "mail" from "/ajax/quota?action=mail";
        /// "/ajax/multiple" gives an empty action.
        /// </summary>
        private static string ExtractAction<TResponse>(IAJAXRequest<TResponse> request) where TResponse : BaseResponse, new() {
            try {
                return System.Text.RegularExpressions.Regex.Match(request.RelativeURL, @"action=(\w+)").Groups[1].Value;
            } catch (Exception e) {
                throw new ApplicationException("unable to extract action from request", e);
            }
        }
    }
}
