/*
 * Fetches an image with the GetData method from a URL the caller supplies whole.
 */
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.Image {
    public class ImageGetRequest : BaseRequest<ImageGetResponse> {
        public string Url { get; set; }

        public ImageGetRequest(string url) {
            Url = url;
        }

        public override RequestMethod Method {
            get { return RequestMethod.GetData; }
        }

        /// <summary>
        /// The stored Url is used as the relative URL unchanged.
        /// </summary>
        public override string RelativeURL {
            get { return Url; }
        }

        /// <summary>
        /// Always an empty list, so no query values are added.
        /// </summary>
        public override List<Parameter> URLParameters {
            get {
                List<Parameter> parameters = new List<Parameter>();
                return parameters;
            }
        }
    }
}
