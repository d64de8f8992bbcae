using System;
using System.Reflection;

namespace ZenneNor.Configuration
{
    /// <summary>
    /// Where a Config property is kept: machine, user or mail profile; a property without it is
    /// ignored by the store.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ConfigScopeAttribute : Attribute
    {
        public ConfigScopeAttribute(ConfigScope scope)
        {
            this.Scope = scope;
        }

        public ConfigScope Scope { get; private set; }

        public static ConfigScope GetConfigScope(PropertyInfo property)
        {
            ConfigScopeAttribute attribute = property.GetCustomAttribute<ConfigScopeAttribute>();
            return (null == attribute) ? ConfigScope.Ignore : attribute.Scope;
        }
    }
}
