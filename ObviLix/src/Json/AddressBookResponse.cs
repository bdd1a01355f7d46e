/*
 * Response subclass that binds the server's Data object to AddressBookData.
 */
namespace ObviLix.Json
{
    public class AddressBookResponse : Response
    {
        public AddressBookData Data { get; set; }
    }
}
