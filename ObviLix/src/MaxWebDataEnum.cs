namespace ObviLix
{
    /// <summary>
    /// Enum defining the Valraria Web Data type, which corresponds to the type of
    /// entity being accessed through the web api (or the 'ValrariaWebData' enum 
    /// value converted to an integer.
    /// </summary>
    public enum MaxWebDataEnum
    {
        /// <summary>
        /// Standard Data access
        /// </summary>
        Data = 0
    }

}
