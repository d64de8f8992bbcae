using System;

namespace ZenneNor.Public.Ajax.MailFilter
{
	using System.ComponentModel;
	using JsonFx.Json;

    /// <summary>
    /// Supported actioncommands: keep, discard, redirect, move, reject, stop, vacation, addflags
    /// </summary>
	public class MailFilterActionCommand
	{
		// Actions supported by this library version

		[JsonIgnore]
		public const string KEEP = "keep";
		/// <summary>
		/// Discarding a message is final; the rule never keeps or moves it after this action.
		/// </summary>
		[JsonIgnore]
		public const string DISCARD = "discard";
		[JsonIgnore]
		public const string REDIRECT = "redirect";
		[JsonIgnore]
		public const string MOVE = "move";	// Actually folder, as in "fileinto" in sieve
		[JsonIgnore]
		public const string REJECT = "reject";
		[JsonIgnore]
		public const string STOP = "stop";
		[JsonIgnore]
		public const string VACATION = "vacation";
		[JsonIgnore]
		public const string ADDFLAGS = "addflags";

		/// <summary>
		/// Validate lowercases Id before comparing, so "Keep" and "KEEP" pass as well, but the
		/// value is sent exactly as set.
		/// </summary>
		[DefaultValue(null)]
		[JsonName("id")]
		public string Id { get; set; } // The identifier of the chosen actioncommand. 

		/// <summary>
		/// Required by: redirect (email), move (folder)
		/// </summary>
		[DefaultValue(null)]
		[JsonName("to")]
		public string To { get; set; }

		/// <summary>
		/// Required by: addflags (flags)
		/// Readonly
		/// </summary>
		[DefaultValue(null)]
		[JsonName("into")]
		public string Into { get; set; }

		/// <summary>
		/// Required by: reject
		/// </summary>
		[JsonName("text")]
		[DefaultValue(null)]
		public string Text { get; set; } // The reason of rejection

		/// <summary>
		/// Required by: vacation
		/// (optional) by reject
		/// </summary>
		[JsonIgnore]
		private int days = int.MinValue; // days after which the sender of a mail will be re-informed, actually not about the validity of a mail as this argument suggests 
		/// <summary>
		/// int.MinValue marks "not set"; because it equals DefaultValue, the serializer leaves
		/// "days" out of the JSON.
		/// </summary>
		[DefaultValue(int.MinValue)]
		[JsonName("days")]
		public int Days
		{
			get { return days; }
			set { days = value; }
		}

		/// <summary>
		/// For vacation command: allows the definition of specific sender email addresses the vacation actioncommand may be executed for. If an incoming email does not come from any of specified senders no vacation answer is send.
		/// </summary>
		[JsonName("addresses")]
		[DefaultValue(null)]
		public string[] Addresses { get; set; }

		/// <summary>
		/// For vacation command: The Subject line of the automatic response that is send (optional).
		/// </summary>
		[JsonName("subject")]
		[DefaultValue(null)]
		public string Subject { get; set; }

		/// <summary>
		/// Required by: addflags
		/// </summary>
		[JsonName("flags")]
		[DefaultValue(null)]
		public string[] Flags { get; set; }

		/// <summary>
		/// Validates whether all required parameters are given and correct.
		/// </summary>
		/// <param name="errorMessage"></param>
		/// <returns></returns>
		public bool Validate(out string errorMessage)
		{
			errorMessage = null;
			if (string.IsNullOrEmpty(Id))
			{
				errorMessage = "The action must contain an Id.";
				return false;
			}

			// Only the listed ids are known; any other id falls to the default branch and fails
			// validation.
			switch (Id.ToLower())
			{
				// These ids need no further field; reject passes even without Text.
				case KEEP:
				case DISCARD:
				case STOP:
				case REJECT:
					return true;

				case REDIRECT:
					if (string.IsNullOrEmpty(To))
					{
						errorMessage = "The action must contain an E-Mail address where the mail should be rediretced to.";
						return false;
					}
					break;

				// For move, To holds a folder rather than an address, so both redirect and move
				// only check that To is non-empty.
				case MOVE:
					if (string.IsNullOrEmpty(To))
					{
						errorMessage = "The action must contain the folder where the mail should be moved into.";
						return false;
					}
					break;

				// An unset Days (int.MinValue) is below 1, so vacation always requires Days to be
				// set explicitly. Addresses and Subject are not checked.
				case VACATION:
					if (Days < 1)
					{
						errorMessage = "The number of days must be greater than 0.";
						return false;
					}
					break;

				case ADDFLAGS:
					if (Flags == null || Flags.Length == 0)
					{
						errorMessage = "The action must contain the flags that should be added.";
						return false;
					}
					break;

				default:
					errorMessage = string.Format("The id {0} is not supported.", Id);
					return false;
			}
			return true;
		}
	}
}
