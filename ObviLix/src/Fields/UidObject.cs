/*
 * Fields.Key plus DisplayName as a plain string, with no JSON attributes.
 */
namespace ObviLix.Fields
{
    public class UidObject
    {
        public Key Key { get; set; }

        public string DisplayName { get; set; }
    }
}
