/*
 * Copies or renames a registry subkey by rebuilding it under the same parent. CopyKey creates the
 * destination key and opens the source for reading. RecurseCopyKey then copies every value with
 * its kind and descends depth-first into each subkey. RenameSubKey copies first and then deletes
 * the original tree.
 */
using Microsoft.Win32;

namespace ZenneNor
{
    public static class OXRegistryUtils
    {
        public static bool RenameSubKey(RegistryKey parentKey,string subKeyName, string newSubKeyName)
        {
            CopyKey(parentKey, subKeyName, newSubKeyName);
            // The delete runs only after the copy has returned, so an exception thrown during the
            // copy leaves the original key in place.
            parentKey.DeleteSubKeyTree(subKeyName);
            return true;
        }

        public static bool CopyKey(RegistryKey parentKey, string keyNameToCopy, string newKeyName)
        {
            //Create new key
            RegistryKey destinationKey = parentKey.CreateSubKey(newKeyName);

            //Open the sourceKey we are copying from
            RegistryKey sourceKey = parentKey.OpenSubKey(keyNameToCopy);

            // If keyNameToCopy does not exist, sourceKey is null and the recursion throws, after
            // the destination key has already been created.
            RecurseCopyKey(sourceKey, destinationKey);

            return true;
        }

        private static void RecurseCopyKey(RegistryKey sourceKey, RegistryKey destinationKey)
        {
            //copy all the values
            foreach (string valueName in sourceKey.GetValueNames())
            {
                object objValue = sourceKey.GetValue(valueName);
                // Passing the value kind keeps the stored type, so a DWORD is not rewritten as a
                // string.
                RegistryValueKind valKind = sourceKey.GetValueKind(valueName);
                destinationKey.SetValue(valueName, objValue, valKind);
            }

            //For Each subKey
            //Create a new subkey in destinationKey
            //Call myself
            foreach (string sourceSubKeyName in sourceKey.GetSubKeyNames())
            {
                RegistryKey sourceSubKey = sourceKey.OpenSubKey(sourceSubKeyName);
                RegistryKey destSubKey = destinationKey.CreateSubKey(sourceSubKeyName);
                RecurseCopyKey(sourceSubKey, destSubKey);
            }
        }
    }
    
}
