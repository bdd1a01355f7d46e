/*
 * Offers section and subsection configuration on top of the app config Databases section, where
 * each Value becomes a section named by its Database with one subsection mapping UID to Password.
 * Every call rebuilds that list from the app config through GetSectionList and
 * ConvertMVSToSections. Reads answer from that list. Update and delete change it and then
 * serialize the whole list as XML to sectionsFile, which the reads never consult.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Valraria.Integrator.Config.Configuration;


namespace Valraria.Integrator.Config
{
    public class HostedConfiguration :
        IConfiguration
    {
        /// <summary>
        /// Both arguments are ignored, so sectionsFile keeps its default name.
        /// </summary>
        public HostedConfiguration(string VendorId, string AppKey)
        {
        }
        public HostedConfiguration(string VendorId, string AppKey, string sectionsFile)
        {
            this.sectionsFile = sectionsFile;
        }

        /// <summary>
        /// A missing section or subsection leaves the list unchanged, but the file is still
        /// rewritten.
        /// </summary>
        public void DeleteConfigurationValue(string section, string subSection)
        {
            var sections = this.GetSectionList();

            var sect = sections.FirstOrDefault(x => x.Name == section);

            if (sect != null)
            {
                sect.SubSections = sect.SubSections.Where(a => a.Name != subSection).ToList();
            }

            // Overwrites the whole file with every configured section, less the deleted subsection.
            using (TextWriter sw = new StreamWriter(sectionsFile))
            {
                XmlSerializer xmlWriter = new XmlSerializer(typeof(List<Section>));
                xmlWriter.Serialize(sw, sections);
            }
        }

        public Dictionary<string, string> ReadConfigurationSection(string section)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            var sections = this.GetSectionList();

            var sect = sections.FirstOrDefault(x => x.Name == section);

            // An unknown section gives an empty dictionary rather than an error.
            if (sect == null) return d;
            else
            {
                foreach (var item in sect.SubSections)
                {
                    d.Add(item.Name, item.Value);
                }
                return d;
            }

        }

        public string ReadConfigurationValue(string section, string subSection)
        {
            var dict = this.ReadConfigurationSection(section);
            // Throws KeyNotFoundException when the subsection is absent, including when the
            // section itself is unknown.
            return dict[subSection];
        }

        public void UpdateConfigurationValue(string section, string subSection, string value)
        {
            var sections = this.GetSectionList();

            var sect = sections.FirstOrDefault(x => x.Name == section);

            // An unknown section is created empty; a known one is removed and re-added after
            // editing, so it moves to the end of the list.
            if (sect == null)
            {
                sect = new Section();
                sect.Name = section;
                sect.SubSections = new List<SubSection>();
            }
            else
            {
                sections.Remove(sect);
            }


            var subSect = new SubSection();
            subSect.Name = subSection;
            subSect.Value = value;

            // Drops any subsection with the same name before appending the new one, so that name
            // appears once, at the end.
            var newSubSect = sect.SubSections.Where(a => a.Name != subSection).ToList();
            sect.SubSections = newSubSect;
            sect.SubSections.Add(subSect);


            // StreamWriter creates or truncates the file, so it holds exactly the current list.
            using (TextWriter sw = new StreamWriter(sectionsFile))
            {
                sections.Add(sect);
                XmlSerializer xmlWriter = new XmlSerializer(typeof(List<Section>));
                xmlWriter.Serialize(sw, sections);
            }

        }

        private List<Section> GetSectionList()
        {
            try
            {
                // GetSection returns null when no Databases section is declared, and the
                // conversion then throws NullReferenceException.
                var databases = (MultipleValuesSection)ConfigurationManager.GetSection("Databases");
                return this.ConvertMVSToSections(databases);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public List<Section> ConvertMVSToSections(MultipleValuesSection ao_mvs)
        {
            var sections = new List<Section>();
            var values = ao_mvs.Values.Cast<ValueElement>().ToList();
            if (values.Count > 0)
            {
                foreach (var item in values)
                {
                    // For Database="Sales", UID="app" and Password="p1", this yields section Sales
                    // with one subsection named app whose Value is p1.
                    var section = new Section()
                    {
                        Name = item.Database
                    };
                    SubSection subsect = new SubSection()
                    {
                        Name = item.UID,
                        Value = item.Password
                    };

                    section.SubSections = new List<SubSection>();
                    section.SubSections.Add(subsect);

                    sections.Add(section);
                }
            }

            return sections;
        }

        string sectionsFile = "Sections.xml";

        /// <summary>
        /// Public, with settable properties, so XmlSerializer can write instances.
        /// </summary>
        public class SubSection
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        public class Section
        {
            public string Name { get; set; }
            public List<SubSection> SubSections { get; set; }
        }
    }
}
