/*
 * Declares reading a whole section as a name-to-value dictionary or reading one value, plus
 * updating and deleting one subsection.
 */
using System.Collections.Generic;


namespace Valraria.Integrator.Config
{
    public interface IConfiguration
    {
        void DeleteConfigurationValue(string section, string subSection);
        Dictionary<string, string> ReadConfigurationSection(string section);
        string ReadConfigurationValue(string section, string subSection);
        void UpdateConfigurationValue(string section, string subSection, string value);
    }
}
