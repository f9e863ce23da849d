using System;

namespace MileLio.Commons.Exceptions.CreditValidation
{
    /// <summary>
    /// Error de un validador de tarjetas de crédito.
    /// </summary>
    public class CreditValidationException : Exception
    {
        /// <summary>
        /// The host program catches this and its subclasses, prints the message and exits with code
        /// 1.
        /// </summary>
        public CreditValidationException(string message)
            : base(message)
        { }
    }

    /// <summary>
    /// La tarjeta no está mapeada entre MileLio y el validador.
    /// </summary>
    public class TarjetaCreditoNotFoundException : CreditValidationException
    {
        /// <summary>
        /// Thrown both when sending and when receiving an unmapped card code.
        /// </summary>
        public TarjetaCreditoNotFoundException(string message)
            : base(message)
        { }
    }
}
