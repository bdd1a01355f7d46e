/*
 * Reads, updates or deletes values in a named hosted configuration section and returns the
 * section's contents as a string dictionary. Each public call builds a fresh HostedConfiguration
 * from the VendorId and AppKey app settings, so no state is kept between calls. Update and Delete
 * write first and then reread the whole section. Any exception raised inside a call, including
 * while building the configuration, is returned as a one-entry dictionary keyed "Exception" with
 * the message instead of being thrown.
 */
using Valraria.Integrator.Config;
using System;
using System.Collections.Generic;
using System.Configuration;

namespace PortalConfig
{
    public class PortalConfigHelper
    {

        //
        // Summary:
        //     Read a configuration section.
        //
        // Parameters:
        //   section:
        //     Example: Portal
        //
        // Returns:
        //     valraria:portal configuration section
        public Dictionary<string, string> Read(string section)
        {
            Dictionary<string, string> dictionary = null;
            try
            {
                HostedConfiguration hostedConfiguration = this.GetHostedConfiguration();
                // On failure the caller gets {"Exception": message}, so a result holding only that
                // key signals an error rather than section data.
                dictionary = hostedConfiguration.ReadConfigurationSection(section);
            }
            catch (Exception e)
            {
                dictionary = new Dictionary<string, string>
                {
                    {
                        "Exception",
                        e.Message
                    }
                };
            }

            return dictionary;
        }

        //
        // Summary:
        //     Update the configuration value for a portal plugin.
        //
        // Parameters:
        //   section:
        //     Example: Portal
        //
        //   subSection:
        //     Example: valraria:portal/http_handler
        //
        //   value:
        //     Example: <param name="foo" value="bar" />
        //
        // Returns:
        //     value
        public Dictionary<string, string> Update(string section, string subSection, string value)
        {
            Dictionary<string, string> dictionary = null;
            try
            {
                HostedConfiguration hostedConfiguration = this.GetHostedConfiguration();
                // If this write throws, the section is not reread and only the exception entry
                // comes back.
                hostedConfiguration.UpdateConfigurationValue(section, subSection, value);

                // Returns the whole section after the change, not just the updated value, so the
                // caller can confirm the write.
                dictionary = hostedConfiguration.ReadConfigurationSection(section);
            }
            catch (Exception e)
            {
                dictionary = new Dictionary<string, string>
                {
                    {
                        "Exception",
                        e.Message
                    }
                };
            }

            return dictionary;
        }

        public Dictionary<string, string> Delete(string section, string subSection, string value)
        {
            Dictionary<string, string> dictionary = null;
            try
            {
                HostedConfiguration hostedConfiguration = this.GetHostedConfiguration();
                // Removes the entry named by subSection; the reread below then reflects the
                // section without it.
                hostedConfiguration.DeleteConfigurationValue(section, subSection);

                dictionary = hostedConfiguration.ReadConfigurationSection(section);
            }
            catch (Exception e)
            {
                dictionary = new Dictionary<string, string>
                {
                    {
                        "Exception",
                        e.Message
                    }
                };
            }

            return dictionary;
        }

        //
        // Summary:
        //     Return the configuration for an AppKey
        //
        // Returns:
        //     HostedConfiguration
        private HostedConfiguration GetHostedConfiguration()
        {
            // A missing app setting yields null here, and the constructor receives it unchanged;
            // anything it throws is caught by the calling method's try block.
            string vendorId = ConfigurationManager.AppSettings["VendorId"];
            string appKey = ConfigurationManager.AppSettings["AppKey"];
            return new HostedConfiguration(vendorId, appKey);
        }
    }
}
