/*
 * Declares no members, so an instance carries no data and serializes empty.
 */
namespace ObviLix.Fields.FieldTypes
{
    public class TxDictionary
    {



    }
}
