/*
 * Key paired with a DisplayValue typed object, so any JSON value fits.
 */
namespace ObviLix.Json
{
    public class KeyDisplayValue
    {
        public string Key { get; set; }
        public object DisplayValue { get; set; }
    }
}
