/*
 * Plain holder pairing a Key from this namespace with company, last and full names.
 */
namespace ObviLix.Fields
{
    public class AbEntryObject
    {
        public Key Key { get; set; }

        public string CompanyName { get; set; }

        public string LastName { get; set; }

        public string FullName { get; set; }
    }
}
