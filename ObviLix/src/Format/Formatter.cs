/*
 * Date format and midnight-UTC suffix for building ISO 8601 timestamps.
 */
namespace ObviLix.Format
{
    public class Formatter
    {
        /// <summary>
        /// A date formatted with this, followed by UTCTime, gives a midnight UTC timestamp string.
        /// </summary>
        public const string UTCDateFormat = "yyyy-MM-dd";
        public const string UTCTime = "T00:00:00Z";
    }
}
