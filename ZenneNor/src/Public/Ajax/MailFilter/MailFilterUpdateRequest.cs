/*
 * Updates a mail filter rule by sending the whole MailFilterRule as JSON in a PUT. The rule is
 * serialized each time PutData is read, so later edits to Rule are included.
 */
namespace ZenneNor.Public.Ajax.MailFilter
{
    using System.Collections.Generic;
    using JsonFx.Json;

	public class MailFilterUpdateRequest : BaseRequest<MailFilterUpdateResponse>
	{
		public MailFilterRule Rule { get; set; }

		public MailFilterUpdateRequest(MailFilterRule rule)
		{
			Rule = rule;
		}

		public override RequestMethod Method
		{
			get
			{
				return RequestMethod.Put;
			}
		}

		public override string RelativeURL
		{
			get
			{
				return "/ajax/mailfilter?action=update";
			}
		}

		public override List<Parameter> URLParameters
		{
			get
			{
				// Returns a new, empty list each time, so no URL parameters are added.
				List<Parameter> urlParameter = new List<Parameter>();

				return urlParameter;
			}
		}

		public override string PutData
		{
			get { return JsonWriter.Serialize(Rule); }
		}
	}
}
