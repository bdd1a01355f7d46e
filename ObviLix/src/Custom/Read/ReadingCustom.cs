/*
 * One entry from a read, with every field as text. Compared with Custom, it adds LastModifyDate
 * and lacks DateTime1 and DateTime2.
 */
using ObviLix.Json;

namespace ObviLix.Custom.Read
{
    public class ReadingCustom : MaxEntity
    {
        public string ApplicationId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string LastModifyDate { get; set; }

        public string Text1 { get; set; }

        public string Text2 { get; set; }

        public string Text3 { get; set; }

        public string Text4 { get; set; }
    }
}
