/*
 * Wraps an array of ObviLix.Json.KeyValue entries in a single Items property.
 */
namespace ObviLix.Fields
{
    public class Category
    {
        public Json.KeyValue[] Items { get; set; }
    }
}
