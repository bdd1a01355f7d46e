/*
 * Builds the collection behind the Values element: each child is created as a ValueElement and
 * identified only by its Database attribute value.
 */
using System.Configuration;

namespace Valraria.Integrator.Config.Configuration
{
    // <Values> <Value .../><Value .../>...</Values>
    public class ValueElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ValueElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ValueElement)element).Database;
        }
    }
}
