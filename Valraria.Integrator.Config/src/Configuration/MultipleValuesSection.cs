/*
 * Declares a config section whose Values child holds a collection of Value elements, returned
 * through Values as a ValueElementCollection.
 */
using System.Configuration;

namespace Valraria.Integrator.Config.Configuration
{
    // <MultiValueSection> <Values>....</Values></MultiValueSection>
    public class MultipleValuesSection : ConfigurationSection
    {
        [ConfigurationProperty("Values")]
        [ConfigurationCollection(typeof(ValueElement), AddItemName = "Value")]
        public ValueElementCollection Values
        {
            get { return (ValueElementCollection)base["Values"]; }
        }
    }
}
