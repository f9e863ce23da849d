using System;

namespace MileLio.Commons.Exceptions
{
    /// <summary>
    /// Error que sólo puede deberse a un error en el código.
    /// </summary>
    public class ErrorDeProgramacionException : Exception
    {
        /// <summary>
        /// Not caught by the host program, so it propagates instead of giving exit code 1.
        /// </summary>
        public ErrorDeProgramacionException(string message)
            : base(message)
        { }
    }
}
