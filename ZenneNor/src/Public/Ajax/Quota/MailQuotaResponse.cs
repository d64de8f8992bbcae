/*
 * Maps a mail quota response whose "data" object holds a quota and a use value alongside
 * count-based quota and use values, each a long.
 */
using JsonFx.Json;


namespace ZenneNor.Public.Ajax.Quota
{
    public class MailQuotaResponse : BaseResponse
    {
        [JsonName("data")]
        public MailQuota Data { get; set; }

        public class MailQuota
        {
            /// <summary>
            /// Being long, these properties stay 0 when their key is absent.
            /// </summary>
            [JsonName("quota"), System.ComponentModel.DefaultValue(null)]
            public long Quota { get; set; }

            [JsonName("countquota"), System.ComponentModel.DefaultValue(null)]
            public long CountQuota { get; set; }

            [JsonName("use"), System.ComponentModel.DefaultValue(null)]
            public long Use { get; set; }

            [JsonName("countuse"), System.ComponentModel.DefaultValue(null)]
            public long CountUse { get; set; }
        }
    }
}
