namespace ObviLix.Json.Request
{
    /// <summary>
    /// Scope is used by the Read (and other) methods is used to determine which fields of the entry is returned and
    /// can also be used to specify options for other methods. Using Scope directly will select ALL the possible
    /// fields, use it where specifc field options are needed.
    /// </summary>
    public class Scope
    {
    }
}
