/*
 * Internal request flags for a user's Key and DisplayName, both ints; DefaultFields sets each to
 * 1.
 */
namespace ObviLix.Json.Request
{
    internal class RequestUser
    {
        public int Key { get; set; }
        public int DisplayName { get; set; }

        public static RequestUser DefaultFields()
        {
            return new RequestUser
            {
                Key = 1,
                DisplayName = 1
            };
        }
    }
}
