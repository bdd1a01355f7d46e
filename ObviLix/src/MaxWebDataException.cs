using System;

namespace ObviLix
{
    /// <summary>
    /// An error reply (non-zero Code) or failed call of the Web Data service.
    /// </summary>
    public class MaxWebDataException : Exception
    {
        public MaxWebDataException(string message) : base(message)
        {
        }
    }
}
