/*
 * Builds a request of the GetData kind. Url is used as the whole relative address, and no URL
 * parameters are sent. The result comes back as an ImageGetResponse.
 */
using System;
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.Image
{
    public class ImageGetRequest : BaseRequest<ImageGetResponse>
    {
        /// <summary>
        /// The URL of the Image
        /// </summary>
        public String Url { get; set; }

        public ImageGetRequest(String url)
        {
            Url = url;
        }

        public override RequestMethod Method
        {
            get { return RequestMethod.GetData; }
        }
        public override string RelativeURL
        {
            // The caller's Url is returned unchanged, so any query string it needs must already be
            // part of it.
            get { return Url; }
        }
        public override List<Parameter> URLParameters
        {
            get
            {
                // The list is always empty, so nothing is added to the address.
                List<Parameter> output = new List<Parameter>();
                
                return output;
            }
        }
    }
}
