using System;
using System.Collections.Generic;
using ZenneNor.Configuration;

namespace ZenneNor.DAL
{
	/// <summary>
	/// The minimum server versions, as configured (machine scope).
	/// </summary>
	public static class VersionInfo
	{
		/// <summary>
		/// MinOXVersionHard/Soft and MinUSMVersionHard/Soft; throws when one is not configured, so
		/// that the caller falls back to its defaults.
		/// </summary>
		public static Dictionary<string, string> GetVersionLimitations(string serverVersion)
		{
			Config config = Settings.Config ?? Config.GetDefaults();
			Dictionary<string, string> limits = new Dictionary<string, string> {
				{ "MinOXVersionHard", config.MinOXVersionHard },
				{ "MinOXVersionSoft", config.MinOXVersionSoft },
				{ "MinUSMVersionHard", config.MinUSMVersionHard },
				{ "MinUSMVersionSoft", config.MinUSMVersionSoft }
			};
			foreach (KeyValuePair<string, string> limit in limits)
				if (string.IsNullOrEmpty(limit.Value))
					throw new ApplicationException(string.Format("No {0} configured for server version {1}", limit.Key, serverVersion));
			return limits;
		}
	}
}
