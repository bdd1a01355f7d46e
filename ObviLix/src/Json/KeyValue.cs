/*
 * Key paired with an untyped Value, used for FieldOptions items and lead categories.
 */
namespace ObviLix.Json
{
    public class KeyValue
    {
        public string Key { get; set; }
        public object Value { get; set; }
    }
}
