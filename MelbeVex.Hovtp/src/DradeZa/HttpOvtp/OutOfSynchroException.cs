using System;

namespace DradeZa.HttpOvtp
{
    /// <summary>
    /// The server answered 450 (Out of Synchro): it expected another serial number.
    /// </summary>
    public class OutOfSynchroException : Exception
    {
        public OutOfSynchroException(string message)
            : base(message)
        {
        }
    }
}
