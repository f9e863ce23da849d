using System;

namespace MileLio.Commons.Exceptions
{
    public enum ExceptionType
    {
        ErrorAccesoInformacion
    }

    /// <summary>
    /// Error de negocio: su mensaje se muestra al usuario.
    /// </summary>
    public class BusinessException : Exception
    {
        /// <summary>
        /// Tipo del error, si se indicó
        /// </summary>
        public ExceptionType? Tipo { get; private set; }

        /// <summary>
        /// The host program prints only the message of this error and exits with code 1.
        /// </summary>
        public BusinessException(string message)
            : base(message)
        { }

        /// <summary>
        /// Repeated external codes in the mappings use ErrorAccesoInformacion.
        /// </summary>
        public BusinessException(string message, ExceptionType tipo)
            : base(message)
        {
            Tipo = tipo;
        }
    }
}
