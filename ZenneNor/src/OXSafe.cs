/*
 * Stores one user's server URL and password in the current user's registry, under a subkey named
 * after that user below a fixed path. Each value is encrypted with OXDPAPI, and the resulting
 * string is saved as ASCII bytes; the ServerURL and Password properties decrypt it on read. The
 * parameterless constructor picks the first existing user subkey. NewUser deletes every user
 * subkey before creating its own, so after that call the safe holds one user. All members share
 * the open key field, which is replaced whenever the user changes.
 */
using System;
using System.Text;
using System.Security;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Runtime.InteropServices; // Required for [DllImport]

namespace ZenneNor
{
    public class OXSafe
    {

        private const string keyName = @"Software\OX\Safe\";

        /// <summary>
        /// Writable handle to the user's subkey; while it is null, the value getters return null
        /// and the setters do nothing.
        /// </summary>
        private RegistryKey key = null;

        private string userName;

        public OXSafe()
        {
            if (Registry.CurrentUser.OpenSubKey(keyName) != null)
            {
                if (Registry.CurrentUser.OpenSubKey(keyName).GetSubKeyNames().Length > 0)
                {
                    // Only the first subkey name is used; if several users exist, the choice
                    // follows the order GetSubKeyNames returns them in.
                    string subKey = Registry.CurrentUser.OpenSubKey(keyName).GetSubKeyNames()[0];
                    if (!String.IsNullOrEmpty(subKey))
                    {
                        userName = subKey;
                        // Opened writable so that the property setters can store values.
                        key = Registry.CurrentUser.OpenSubKey(String.Format("{0}{1}",keyName,userName),true);                       
                    }
                }
            }
        }

        public OXSafe(string UserName)
        {
            userName = UserName;
            key = Registry.CurrentUser.OpenSubKey(String.Format("{0}{1}", keyName, userName), true);
        }

        ~OXSafe()
        {
            if (key != null) key.Close();
        }

        private void clearSafe()
        {
            if (key != null) key.Close();            
            // Reopens the base path as writable so each user subkey can be deleted, then closes
            // it; callers must assign key again before using it.
            key = Registry.CurrentUser.OpenSubKey(keyName,true);
            if (key != null)
            {
                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    key.DeleteSubKey(subKeyName);
                }
            }
            userName = null;
            if (key != null) key.Close();
        }

        public bool UserAvailable()
        {
            // Both values are decrypted here, and a user counts as available only when neither one
            // is null or empty.
            return (!String.IsNullOrEmpty(Password) && !String.IsNullOrEmpty(ServerURL));
        }        

        public void NewUser(string User,string PW,string URL)
        {            
            clearSafe();
            if (key != null) key.Close();
            // CreateSubKey creates the key if it is missing and returns it opened for writing.
            key = Registry.CurrentUser.CreateSubKey(String.Format("{0}{1}", keyName, User));
            if (key != null)
            {
                if (!String.IsNullOrEmpty(URL))
                {
                    // An empty URL or password is not stored, so the matching getter returns null
                    // afterward.
                    key.SetValue("ServerURL", ConvertToBinary(OXDPAPI.Encrypt(URL)));
                }
                if (!String.IsNullOrEmpty(PW))
                {
                    key.SetValue("Password", ConvertToBinary(OXDPAPI.Encrypt(PW)));
                }
            }
        }

        public string ServerURL
        {
            get
            {
                if (key != null)
                {
                    byte[] stored = key.GetValue("ServerURL") as byte[];
                    if (stored != null) return OXDPAPI.Decrypt(ConvertToString(stored));
                }
                return null;
            }
            set
            {
                if ((key != null) && (!String.IsNullOrEmpty(value)))
                {
                    key.SetValue("ServerURL", ConvertToBinary(OXDPAPI.Encrypt(value)));                    
                }
            }
        }

        public string Username
        {
            get
            {
                return userName;
            }
            set
            {
                if ((key != null) && (!String.IsNullOrEmpty(value)))
                {
                    key.Close();
                    // The handle is closed first, then the subkey is copied to the new name and
                    // the old one deleted; the new subkey becomes the open key.
                    OXRegistryUtils.RenameSubKey(Registry.CurrentUser.CreateSubKey(keyName), userName, value);
                    userName = value;
                    key  = Registry.CurrentUser.CreateSubKey(String.Format("{0}{1}", keyName, userName));
                }
            }
        }

        public string Password
        {
            get
            {
                if (key != null)
                {
                    byte[] stored = key.GetValue("Password") as byte[];
                    if (stored != null) return OXDPAPI.Decrypt(ConvertToString(stored));
                }
                return null;
            }
            set
            {
                if ((key != null) && (!String.IsNullOrEmpty(value)))
                {
                    key.SetValue("Password", ConvertToBinary(OXDPAPI.Encrypt(value)));
                }
            }
        }

        private byte[] ConvertToBinary(string str)
        {
            // ASCII is used for both writing and reading, so the OXDPAPI output must be ASCII text
            // for the round trip to be lossless.
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetBytes(str);
        }

        private string ConvertToString(byte[] arr)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetString(arr);
        }


    }
}
