/*
 * JSON shape listing the test capabilities and action command names of the filter configuration.
 */
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterConfig
    {
        [JsonName("tests")]
        public MailFilterTestCapability[] Tests { get; set; }
        [JsonName("actioncommands")]
        public string[] ActionCommands { get; set; }
    }
}
