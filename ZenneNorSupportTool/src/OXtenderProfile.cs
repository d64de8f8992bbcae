using ProfMan;

namespace ZenneNor.SupportTool
{
    /// <summary>
    /// A profile with the settings of its sync service (SYTENOR_SVC); they stay null when the
    /// profile has no such service.
    /// </summary>
    public class OXtenderProfile
    {
        public IProfile Profile { get; private set; }
        public string ServerURL { get; private set; }
        public string Username { get; private set; }
        public string Password { get; private set; }
        public bool ServerWins { get; private set; }

        public OXtenderProfile(IProfile profile)
        {
            int serviceIndex;
            Profile = profile;
            Service service = ProfileHelper.GetSYTENORService(profile, out serviceIndex) as Service;
            if (null == service)
            {
                return;
            }
            // PR_ASERV_SERVER, PR_ASERV_USER, PR_ASERV_PASSWORD, PR_ASERV_SERVERWINS
            ServerURL = service.GetProperty(0x6600001E) as string;
            Username = service.GetProperty(0x6601001F) as string;
            Password = service.GetProperty(0x67F0001F) as string;
            ServerWins = true.Equals(service.GetProperty(0x6605000B));
        }
    }
}
