/*
 * Holds the mail filter configuration from JSON: the supported tests and the names of the action
 * commands.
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
