/*
 * Wraps a Case as the Data payload of a create request.
 */
namespace ObviLix.Case.Create
{
    public class  CreatingCase : ObviLix.WebDataAPI.Entry
    {
        public Case Data { get; set; }
    }
}
