/*
 * Carries the results of one version check to event handlers. It holds pass flags for the hard and
 * soft OX and USM limits and for the client limit, whether an update exists, the version strings,
 * the download URL and the MD5.
 */
using System;

namespace ZenneNor
{
    public class MyEventArgs : EventArgs
    {
        /// <summary>
        /// In the checker, each flag is set true when its check passed or could not be run, and
        /// false only when a limit was not met.
        /// </summary>
        public bool HardLimitOXPassed { get; set; }
        public bool HardLimitUSMPassed { get; set; }
        public bool SoftLimitOXPassed { get; set; }
        public bool SoftLimitUSMPassed { get; set; }
        public bool OXClientLimitPassed { get; set; }
        public bool UpdateAvailable { get; set; }
        public string UpdateVersion { get; set; }
        public string ActualSYTEVAN2Version { get; set; }
        public string AvailableSYTEVAN2Version { get; set; }
        public string RequiredSYTEVAN2Version { get; set; }
        public string ActualOXVersion { get; set; }
        public string ActualUSMVersion { get; set; }
        public string DownloadURL { get; set; }
        public string MD5 { get; set; }
    }
}
