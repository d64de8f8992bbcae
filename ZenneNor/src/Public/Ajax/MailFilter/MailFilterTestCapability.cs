/*
 * Describes one filter test by its name, together with the comparison names listed for it.
 */
namespace ZenneNor.Public.Ajax.MailFilter
{
	using JsonFx.Json;

	public class MailFilterTestCapability
	{
		[JsonName("test")]
		public string Test { get; set; }

		[JsonName("comparison")]
		public string[] Comparison { get; set; }
	}
}
