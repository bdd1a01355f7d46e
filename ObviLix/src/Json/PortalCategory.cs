/*
 * Portal category that pairs an integer Key with its DisplayName.
 */
namespace ObviLix.Json
{
    public class PortalCategory
    {
        public int Key { get; set; }
        public string DisplayName { get; set; }
    }
}
