using System.Linq;
using JsonFx.Json;
using Xunit;
using ZenneNor.Public;
using ZenneNor.Public.Ajax;
using ZenneNor.Public.Ajax.MailFilter;

namespace ZenneNor.Tests
{
    public class JsonTests
    {
        [Fact]
        public void MailFilterRuleLeavesOutDefaultsAndReadsBackEqual()
        {
            MailFilterRule rule = new MailFilterRule { RuleName = "Spam", Active = true };
            rule.ActionCmds = new[] { new MailFilterActionCommand { Id = MailFilterActionCommand.MOVE, Into = "default0/INBOX/Spam" } };
            string json = JsonWriter.Serialize(rule);
            // Once the action's "move" id is removed, no other "id" key may remain: ids left at
            // their default are not written.
            Assert.DoesNotContain("\"id\":", json.Replace("\"id\":\"move\"", ""));
            // An unset days value must not be written either.
            Assert.DoesNotContain("days", json);
            MailFilterRule read = JsonReader.Deserialize<MailFilterRule>(json);
            // Reading the JSON back and writing it again must give the same text.
            Assert.Equal(json, JsonWriter.Serialize(read));
            Assert.Equal("default0/INBOX/Spam", read.ActionCmds.Single().Into);
        }
    }
}
