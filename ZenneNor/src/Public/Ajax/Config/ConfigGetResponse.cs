namespace ZenneNor.Public.Ajax.Config
{
    #region Using

    using JsonFx.Json;

    #endregion Using

    /// <summary>
    /// ConfigGetResponse.
    /// </summary>
    public class ConfigGetResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        [JsonName("data")]
        public object Data { get; set; }

        #endregion Properties
    }
}
