namespace ZenneNor.Public.Ajax.MailFilter
{
	using System;

	using JsonFx.Json;
	using System.ComponentModel;
	using System.Linq;

	/// <summary>
	/// One filter rule, written in the server's JSON shape; properties at their DefaultValue are
	/// left out when serialized.
	/// </summary>
	public class MailFilterRule
	{
		[JsonIgnore]
		private int id = Int32.MinValue;	// Temporary rule identifier. This parameter is optional during updates/creations of rules and should not be defined if a new rule is generated. Actually the number corresponds to the array index of the rule in the array of all rules of the user
		/// <summary>
		/// Int32.MinValue means no id, so a new rule is sent without "id" and the server treats it
		/// as a creation.
		/// </summary>
		[DefaultValue(Int32.MinValue)]
		[JsonName("id")]
		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		[JsonIgnore]
		private int position = Int32.MinValue; // The position of the rule relative to other rules;
		/// <summary>
		/// Int32.MinValue leaves "position" out of the JSON, so the server decides the position.
		/// </summary>
		[JsonName("position")]
		[DefaultValue(Int32.MinValue)]
		public int Position
		{
			get { return position; }
			set { position = value; }
		}

		[JsonName("rulename")]
		public string RuleName { get; set; } // The name of the rule. This name can be chosen freely by the user

		/// <summary>
		/// Active has no DefaultValue, so it is always sent, including false.
		/// </summary>
		[JsonName("active")]
		public bool Active { get; set; } // Boolean value defining whether the rule is activated (true) or deactivated (false)

		[JsonName("flags")]
		[DefaultValue(null)]
		public string[] Flags { get; set; } // An array containing the flags given to this mail.

		[JsonName("test")]
		[DefaultValue(null)]
		public MailFilterTest Test { get; set; } // A filter test consisting of several conditions combined with AND / OR

		[JsonName("actioncmds")]
		[DefaultValue(null)]
		public MailFilterActionCommand[] ActionCmds { get; set; } // An array of filter actioncommands. The commands define the actions that are triggered if the rule's test matches

		[JsonName("text")]
		[DefaultValue(null)]
		public string Text { get; set; } // A complete sieve code to add. To update a rule, the id parameter must not be set. This parameter is optional. If not set, the corresponding values are generated out of the test array () and actioncmds array (; only available for the advanced mode)

		[JsonName("errormsg")]
		[DefaultValue(null)]
		public string ErrorMsg { get; set; } // A possible error message that comes from parsing sieve code 

		/// <summary>
		/// Returns RuleName, which can be null; UI lists that show rules use this text.
		/// </summary>
		public override string ToString()
		{
			return RuleName;
		}

		/// <summary>
		/// Flag for the client only; JsonIgnore keeps it out of what is sent to the server.
		/// </summary>
		[JsonIgnore]
		public bool Changed { get; set; }
	}
}
