using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    /// <summary>
    /// Retrieves the capabilities of the mail filtering module.
    /// </summary>
    public class MailFilterConfigGetRequest : BaseRequest<MailFilterConfigGetResponse>
    {
        /// <summary>
        /// The HTTP Method that should be used by the request.
        /// </summary>
        public override RequestMethod Method
        {
            // A plain GET with no query parameters. The "data" member of the reply maps onto
            // MailFilterConfig.
            get { return RequestMethod.Get; }
        }

        /// <summary>
        /// The relative URL of the request on the given AJAX Endpoint.
        /// </summary>
        public override string RelativeURL
        {
            get { return "/ajax/mailfilter?action=config"; }
        }
    }

    /// <summary>
    /// Represents the response that contains the configuration for mail filters.
    /// </summary>
    public class MailFilterConfigGetResponse : BaseResponse
    {
        /// <summary>
        /// The configuration.
        /// </summary>
        [JsonName("data")]
        public MailFilterConfig Config { get; set; }
    }
}
