/*
 * Carries update details as public string fields with no logic; as a struct, each assignment
 * copies every field.
 */
namespace MeldaTo
{
    public struct MeldaToInformation
    {
        public string Username;
        public string Password;
        public string DownloadUrl;
        public string ActualVersion;
        public string AvailableVersion;
        public string ProfileName;
        public string ProductName;
        public string MD5;
    }
}
