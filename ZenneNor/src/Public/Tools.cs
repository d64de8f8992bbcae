namespace ZenneNor.Public
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Helpers shared by the client layer and the programs.
    /// </summary>
    public static class Tools
    {
        private static readonly DateTime JsonEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static void LogException(Exception ex)
        {
            LogException(ex, null);
        }

        /// <summary>
        /// Logs the message and the exception with its stack; never throws.
        /// </summary>
        public static void LogException(Exception ex, string message)
        {
            try
            {
                Logger.Error("{0}: {1}", message ?? "Exception", ex);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The server's JSON date: milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static double DateTimeToJsonDate(DateTime value)
        {
            return (value.ToUniversalTime() - JsonEpoch).TotalMilliseconds;
        }

        public static DateTime JsonDateToDateTime(double value)
        {
            return JsonEpoch.AddMilliseconds(value);
        }

        /// <summary>
        /// Fills the server's printf-style parameters (%s, %d, %1$s) into an error text.
        /// </summary>
        public static string ReplaceParams(string text, object[] parameters)
        {
            if (null == text || null == parameters || 0 == parameters.Length)
                return text;
            int next = 0;
            return Regex.Replace(text, @"%(?:(\d+)\$)?[sd]", m =>
            {
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                return (0 <= index && index < parameters.Length) ? Convert.ToString(parameters[index]) : m.Value;
            });
        }

        /// <summary>
        /// A label shows "&amp;" only when it is doubled.
        /// </summary>
        public static string EscapeAmpersands(string text)
        {
            return (null == text) ? null : text.Replace("&", "&&");
        }

        /// <summary>
        /// The tray icon's tooltip needs a single "&amp;" written three times.
        /// </summary>
        public static string EscapeAmpersandsForTray(string text)
        {
            return (null == text) ? null : text.Replace("&", "&&&");
        }

        /// <summary>
        /// Replaces the value that follows a password argument with asterisks.
        /// </summary>
        public static string HidePasswords(string text)
        {
            return (null == text) ? null : Regex.Replace(text, @"(password[=:\s]\s*)(""[^""]*""|\S+)", "$1*****", RegexOptions.IgnoreCase);
        }

        public static string GetMimeType(string fileName)
        {
            return System.Web.MimeMapping.GetMimeMapping(fileName);
        }
    }
}
