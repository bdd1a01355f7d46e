/*
 * Plain pair of a string Key and a Description, no logic.
 */
namespace ObviLix.Fields
{
    public class SalesProcess
    {
        public string Key { get; set; }

        public string Description { get; set; }
    }
}
