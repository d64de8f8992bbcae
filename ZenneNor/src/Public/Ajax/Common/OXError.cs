/*
 * Maps the server's JSON error object through the JsonFx names and builds a readable message from
 * it. GetErrorMessage fills ErrorParams into Error through Tools.ReplaceParams and appends the
 * code and the error id. If that step throws, it logs the exception and returns the raw Error
 * text.
 */
using System;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Common
{
    public class OXError
    {
        [JsonName("error")]
        public string Error
        {
            get;
            set;
        }

        [JsonName("error_desc")]
        public string ErrorDesc
        {
            get;
            set;
        }

        [JsonName("error_params")]
        public Object[] ErrorParams
        {
            get;
            set;
        }

        [JsonName("error_id")]
        public string ErrorId
        {
            get;
            set;
        }

        [JsonName("code")]
        public string Code
        {
            get;
            set;
        }

        [JsonName("category")]
        public int Category
        {
            get;
            set;
        }

        [JsonName("error_stack")]            
        public string[] ErrorStack
        {
            get;
            set;
        }

        public string GetErrorMessage()
        {
            try
            {
                // For example, after parameter replacement gives "x", with Code "C-1" and ErrorId
                // "7" the result is "x (C-1, 7)".
                return string.Format("{0} ({1}, {2})", Tools.ReplaceParams(Error, ErrorParams), Code, ErrorId);
            } catch (Exception ex)
            {
                Logger.Error("Error constructing error message: {0}", ex.Message);
                return Error;
            }
        }
    }
}
