/*
 * Encrypts and decrypts strings with Rijndael, using a key and IV derived from a password. The
 * public EncryptString turns text into UTF-16 bytes, derives the key and IV from one
 * PasswordDeriveBytes instance, encrypts through a CryptoStream into memory and returns Base64.
 * DecryptString reverses each of those steps. A round trip works only when both sides use the same
 * password and salt and read the key and IV in the same order.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace ZenneNor
{
    public class OXCrypt
    {
        private static byte[] EncryptString(byte[] clearText, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();

            Rijndael alg = Rijndael.Create();

            alg.Key = Key;

            alg.IV = IV;

            CryptoStream cs = new
            CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);

            cs.Write(clearText, 0, clearText.Length);

            // Closing the CryptoStream flushes the final padded block into the memory stream, so
            // ms must be read only after this.
            cs.Close();

            byte[] encryptedData = ms.ToArray();

            return encryptedData;
        }




        public static string EncryptString(string clearText, string Password)
        {
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
            // Successive GetBytes calls return different bytes, so the key has to be read before
            // the IV, both here and in DecryptString, or the derived pair will not match.
            byte[] encryptedData = EncryptString(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            return Convert.ToBase64String(encryptedData);
        }



        private static byte[] DecryptString(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();

            Rijndael alg = Rijndael.Create();

            alg.Key = Key;

            alg.IV = IV;

            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);

            cs.Write(cipherData, 0, cipherData.Length);

            // Close flushes the last block; with a wrong password or corrupted data, removing the
            // padding typically fails here with a CryptographicException.
            cs.Close();

            byte[] decryptedData = ms.ToArray();

            return decryptedData;
        }



        /// <summary>

        /// Returns the decrypted version of the inputted Base64-encoded string, using the password

        /// </summary>

        /// <param name="cipherText">Encrypted and Base64-encoded string</param>

        /// <param name="Password">Encryption password</param>

        /// <returns>Decrypted string or empty string if the input is empty</returns>

        public static string DecryptString(string cipherText, string Password)
        {
            // Null or empty input returns an empty string without deriving anything; any other
            // input must be valid Base64, or FromBase64String throws.
            if (!String.IsNullOrEmpty(cipherText))
            {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);

                PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });

                byte[] decryptedData = DecryptString(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));

                return System.Text.Encoding.Unicode.GetString(decryptedData);
            }
            else
            {
                return String.Empty;
            }
        }

    }
    
}
