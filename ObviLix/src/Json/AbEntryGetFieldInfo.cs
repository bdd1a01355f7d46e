namespace ObviLix.Json
{
    /// <summary>
    /// Field info of an AbEntry.
    /// </summary>
    internal class AbEntryGetFieldInfo
    {
    }
}
