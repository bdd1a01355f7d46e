/*
 * Response subclass that also binds the server's AbEntryGetFieldInfo object.
 */
namespace ObviLix.Json
{
    class AbEntryGetFieldInfoResponse : Response
    {
        public AbEntryGetFieldInfo AbEntryGetFieldInfo { get; set; }
    }
}
