/*
 * Holds the settings for setting up a profile, with a shared static instance filled from fixed
 * values when the class is first used. GetDefaults builds a new instance on each call, so callers
 * can start from the defaults without touching Default. Default is a public, writable field, so
 * any change to it is seen by every reader.
 */
namespace ZenneNor.OXProfileHelper
{
    public class Config
    {
        public static Config Default;

        /// <summary>
        /// UserName and Password are not set here, so they start as null.
        /// </summary>
        public static Config GetDefaults()
        {
                return new Config
                                {
                                        ServerWins      = true,
                                        OverWriteProfile = false,
                                        ServerURL       = "http" + "://",
                                        DefaultProfile  = false,
                                        ProfileName     = "OXtender 2",
                                        ShowUI          = 1,
                                        ParentHandle    = 0,
                                        PickLogonProfile = "1",
                                        ListProfiles     = false,
                                };
        }

        /// <summary>
        /// Runs once before Config is first used, so Default is filled before any code reads it.
        /// </summary>
        static Config()
        {
            Default = GetDefaults();
        }

        public string ProfileName
        {         
            get;
            set;
        }

        public bool DefaultProfile
        {
            get;
            set;
        }

        public bool OverWriteProfile
        {
            get;
            set;
        }

        public string ServerURL
        {
            get;
            set;
        }

        public string UserName
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public bool ServerWins
        {
            get;
            set;
        }

        public int ParentHandle
        {
            get;
            set;
        }

        public int ShowUI
        {
            get;
            set;
        }

        public string PickLogonProfile
        {
            get;
            set;
        }

        public bool ListProfiles
        {
            get;
            set;
        }
    }
}
