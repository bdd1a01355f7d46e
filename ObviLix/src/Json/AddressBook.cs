/*
 * Plain address book record that is bound from JSON inside AddressBookData.
 */
namespace ObviLix.Json
{
    public class AddressBook
    {
        public string UDBID { get; set; }

        public string Database { get; set; }

        public string DisplayValue { get; set; }
    }
}
