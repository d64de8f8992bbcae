namespace ZenneNor.Public
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ZenneNor.Public.Ajax;
    using ZenneNor.Public.Ajax.Config;
    using ZenneNor.Public.Ajax.Contacts;
    using ZenneNor.Public.Ajax.Folders;
    using ZenneNor.Public.Ajax.MailFilter;
    using ZenneNor.Public.Ajax.User;

    /// <summary>
    /// The server calls the dialogs make, each through its request class and the default
    /// executor. A failed call throws an <see cref="OXException"/>.
    /// </summary>
    public static class HttpAPI
    {
        /// <summary>
        /// id, title, module, subfolders, own_rights
        /// </summary>
        private const string FolderColumns = "1,300,301,304,305";

        public static MailFilterRule[] GetMailFilterRules()
        {
            return GetMailFilterRules(null);
        }

        public static MailFilterRule[] GetMailFilterRules(string flag)
        {
            return new MailFilterListRequest(flag).GetResponse().Rules;
        }

        public static int CreateMailFilterRule(MailFilterRule rule)
        {
            return new MailFilterNewRequest(rule).GetResponse().Id;
        }

        public static void UpdateMailFilterRule(MailFilterRule rule)
        {
            new MailFilterUpdateRequest(rule).GetResponse();
        }

        public static void DeleteMailFilterRule(int id)
        {
            new MailFilterDeleteRequest(id).GetResponse();
        }

        public static void ReorderMailFilterRules(int[] order)
        {
            new MailFilterReorderRequest(order).GetResponse();
        }

        public static MailFilterConfig GetMailFilterConfig()
        {
            return new MailFilterConfigGetRequest().GetResponse().Config;
        }

        /// <summary>
        /// The mail folders below the private root, with their Subfolders filled.
        /// </summary>
        public static Folder[] GetMailFolders()
        {
            // Only the top level below folder "1" is filtered by module. Subfolders are kept
            // whatever their module.
            return GetSubfolders("1").Where(folder => "mail" == folder.Module).ToArray();
        }

        /// <summary>
        /// Fetches depth first, one request per folder that reports subfolders. FolderColumns goes
        /// to both the request and Folder.FromCSV, so each row is read in the order it was asked
        /// for.
        /// </summary>
        private static Folder[] GetSubfolders(string parent)
        {
            // A response without data gives no folders.
            object[][] rows = new SubfolderGetRequest(parent, FolderColumns).GetResponse().Data ?? new object[0][];
            Folder[] folders = rows.Select(row => Folder.FromCSV(FolderColumns, row)).ToArray();
            // A folder that reports no subfolders keeps whatever Subfolders value FromCSV gave it.
            foreach (Folder folder in folders.Where(folder => folder.HasSubfolders))
            {
                folder.Subfolders = GetSubfolders(folder.Id);
            }
            return folders;
        }

        public static Contact GetUser(string id)
        {
            return new UserGetRequest(id).GetResponse().Contact;
        }

        public static void UpdateContact(Contact contact)
        {
            new ContactUpdateRequest(contact).GetResponse();
        }

        public static void UpdateContact(Contact contact, string imagePath)
        {
            new ContactUpdateRequest(contact, imagePath).GetResponse();
        }

        /// <summary>
        /// The server's code stands in the exception's message (PSW-0005 for a wrong old
        /// password).
        /// </summary>
        public static void ChangePassword(string oldPassword, string newPassword)
        {
            new PasswordChangeUpdateRequest(oldPassword, newPassword).GetResponse();
        }

        public static string GetServerVersion()
        {
            // Gives null when the data is not a string.
            return new ConfigGetRequest("serverVersion").GetResponse().Data as string;
        }

        /// <summary>
        /// The user's addresses: email1 to email3 of the user's contact and the user's aliases.
        /// </summary>
        public static string[] GetEMailAddresses()
        {
            string userId = ZenneNor.Configuration.Settings.UserID;
            Contact contact = GetUser(userId);
            List<string> addresses = new List<string> { contact.Email1, contact.Email2, contact.Email3 };
            // The same column list goes to the request and to User.FromCSV, so each row is read in
            // the order it was asked for.
            const string columns = "1,610";
            // All users are fetched, but only the row with the current user's id adds aliases.
            foreach (object[] row in new UserGetAllRequest(columns).GetResponse().UserData ?? new object[0][])
            {
                User user = User.FromCSV(columns, row);
                if (user.Id == userId && null != user.Aliases)
                {
                    addresses.AddRange(user.Aliases);
                }
            }
            return addresses.Where(address => !string.IsNullOrEmpty(address)).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
        }
    }
}
