/*
 * Wraps a Note as update payload; internal because no access modifier is given.
 */
namespace ObviLix.Note.Update
{
    class UpdatingNote : ObviLix.WebDataAPI.Entry
    {
        public Note Data { get; set; }
    }
}
