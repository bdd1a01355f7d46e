/*
 * Builds the address book request body whose three int flags, each set to 1 by DefaultFields, ask
 * the server to return UDBID, Database and DisplayValue.
 */
namespace ObviLix.Json.Request
{
    public class RequestAddressBook
    {
        /// <summary>
        /// Each 1 requests that address book field be returned.
        /// </summary>
        public int UDBID { get; set; }
        public int Database { get; set; }
        public int DisplayValue { get; set; }

        public static RequestAddressBook DefaultFields()
        {
            return new RequestAddressBook
            {
                UDBID = 1,
                Database = 1,
                DisplayValue = 1
            };
        }

    }
}
