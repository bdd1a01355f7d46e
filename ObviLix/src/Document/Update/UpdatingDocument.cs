/*
 * Wraps a Document as the Data payload of an update request.
 */
namespace ObviLix.Document.Update
{
    public class UpdatingDocument : ObviLix.WebDataAPI.Entry
    {
        public Document Data { get; set; }
    }
}
