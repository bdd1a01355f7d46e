/*
 * Read and write access values of a note as returned, kept as strings.
 */
namespace ObviLix.Note.Read
{
    public class SecAccess
    {
        /// <summary>
        /// The members are lowercase because a member cannot share its name with a nested type in
        /// the same class.
        /// </summary>
        public Read read { get; set; }
        public Write write { get; set; }
        public class Read
        {
            public string DisplayValue { get; set; }
        }
        public class Write
        {
            public string DisplayValue { get; set; }
        }
    }
}
