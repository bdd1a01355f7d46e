/*
 * Exposes one Value element's Database, UID and Password attributes as strings; each is required,
 * so loading a Value that lacks any of them raises a configuration error.
 */
using System.Configuration;

namespace Valraria.Integrator.Config.Configuration
{
    // <Value Database="..." UID="..." Password="..." />
    public class ValueElement : ConfigurationElement
    {
        [ConfigurationProperty("Database", IsKey = true, IsRequired = true)]
        public string Database
        {
            get { return (string)base["Database"]; }
        }

        [ConfigurationProperty("UID", IsKey = true, IsRequired = true)]
        public string UID
        {
            get { return (string)base["UID"]; }
        }

        [ConfigurationProperty("Password", IsKey = true, IsRequired = true)]
        public string Password
        {
            get { return (string)base["Password"]; }
        }
    }
}
