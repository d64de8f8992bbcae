/*
 * Answers a JSON add-in call for localized strings: GetI18NStrings parses the requested labels,
 * GetResourceStrings resolves each one through GetResourceString, and the label-to-text dictionary
 * is serialized back as the result.
 */
using System;
using System.Collections.Generic;

namespace ZenneNor.Interop
{
	public static class I18nStrings
	{
		#region Public methods
		public static Dictionary<String, string> GetResourceStrings(String[] labels)
		{
			Dictionary<String, string> locales = new Dictionary<String, string>();

			// Dictionary.Add throws ArgumentException on a repeated key, so the labels must be
			// distinct.
			foreach (string label in labels)
			{
				// This resource's text is used as a format string, and its {0} placeholder becomes
				// a CRLF line break.
				if (label == "CROSSCHECK_WARNING")
                    locales.Add(label, String.Format(GetResourceString(label), "\r\n"));
				else
                    locales.Add(label, GetResourceString(label));
			}

			return locales;
		}

		public static string GetResourceString(string resourceName)
		{
			string resourceString = null;
			// Exceptions from the lookup are logged and swallowed, which leaves resourceString
			// null so that it takes the fallback below.
			try
			{
				resourceString = Properties.Resources.ResourceManager.GetString(resourceName);
			}
			catch (Exception ex)
			{
				Public.Tools.LogException(ex, String.Format("Error getting string resource '{0}'", resourceName));
			}

			// fall back to the resource name
			if (resourceString == null)
			{
				Logger.Verbose("Resource string for '{0}' not found, falling back to '{1}'", resourceName, resourceName);
				return resourceName;
			}

			return resourceString;
		}

		public static string GetI18NStrings(string jsonArg)
		{
			var input = AddInCall.AddInCall<AddInCall.GetI18NStringsCall>.FromJSON(jsonArg);

			// A missing Labels array is rejected before any lookup, while an empty array gives an
			// empty result.
			if (input.Labels == null)
				throw new ArgumentException("Labels");

			Logger.Verbose("About to get {0} i18n strings", input.Labels.Length);

			var locales = GetResourceStrings(input.Labels);

			Logger.Verbose("Get i18n strings completed, returning {0} strings.", locales.Count);

			return (new AddInCall.GetI18NStringsResult(locales)).ToString();
		}
		#endregion
	}
}
