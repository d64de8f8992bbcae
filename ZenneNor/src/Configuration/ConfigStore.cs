/*
 * Defines where configuration can live and a store that loads, saves or deletes a Config, either
 * for a named profile or without one.
 */
using Microsoft.Win32;

namespace ZenneNor.Configuration
{
    public enum ConfigScope
    {
        /// <summary>
        /// Ignore is zero, so it is the default of an unset ConfigScope.
        /// </summary>
        Ignore = 0,
        Machine = 1,
        User = 2,
        Profile = 3
    }

    public interface IConfigStore
    {
        Config Load(string profileName);
        Config Load(string profileName, out bool hasProfileSpecifics);
        Config Load();

        void Save(Config config, string profileName);

        void Delete(string profileName);
    }
}
