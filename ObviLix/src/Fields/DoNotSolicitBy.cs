/*
 * Same shape as Category: one Items array of ObviLix.Json.KeyValue.
 */
namespace ObviLix.Fields
{
    public class DoNotSolicitBy
    {
        public ObviLix.Json.KeyValue[] Items { get; set; }
    }
}
