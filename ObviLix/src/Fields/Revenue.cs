/*
 * Amount as double, unlike CurrencyField's decimal, plus display text and currency code.
 */
namespace ObviLix.Fields
{
    public class Revenue
    {

        public double Value { get; set; }

        public string DisplayValue { get; set; }

        public string CurrencyCode { get; set; }
    }
}
