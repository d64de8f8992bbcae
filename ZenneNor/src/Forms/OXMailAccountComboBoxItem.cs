using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZenneNor.Public.Ajax.Mail_Account;
using ZenneNor.Public;

namespace ZenneNor.Forms
{
    /// <summary>
    /// Holds a display text and an id; ToString returns Text, so a combo box lists the text while
    /// Value carries the id.
    /// </summary>
    public class OXMailAccountComboBoxItem
    {
        private string text;
        private string id;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public string Value
        {
            get { return id; }
            set { id = value; }
        }

        public OXMailAccountComboBoxItem(string text, string id)
        {
            this.text = text;
            this.id = id;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public static class OXMailAccountTools
    {
        /// <summary>
        /// The same column list goes into the request and into FromCSV for each row, so the two
        /// must stay in step.
        /// </summary>
        private const string columns = "1001, 1006";

        public static List<MailAccount> GetMailAccounts()
        {
            List<MailAccount> accounts = new List<MailAccount>();
            MailAccountGetAllRequest request = new MailAccountGetAllRequest(columns);
            MailAccountGetAllResponse response = request.GetResponse();
            // A null response, a response with errors, or an empty Data array all throw instead of
            // yielding an empty list, so callers must be ready for an exception when no accounts
            // exist.
            if (response != null && !response.HasErrors && response.Data.Length > 0)
            {
                // Each entry is one row of values, turned into a MailAccount using the column
                // list.
                foreach (object[] entry in response.Data)
                {
                    accounts.Add(
                        OXCommonObject<MailAccount>.FromCSV(columns, entry)
                        );
                }                
            }
            else
            {
                throw new ApplicationException("No data found in mailaccount response");
            }
            return accounts;
        }
    }
}
