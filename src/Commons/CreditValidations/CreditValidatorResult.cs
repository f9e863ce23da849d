/*
 * Mutable result of one validator operation, with no logic of its own. The host prints Aprobado,
 * NroTicket, NroAutorizacion and Respuesta from it and passes the whole object back to
 * ConfirmTransaction.
 */
namespace MileLio.Commons.CreditValidations
{
    /// <summary>
    /// Resultado de una operación del validador.
    /// </summary>
    public class CreditValidatorResult
    {
        /// <summary>
        /// The host prints this flag but does not branch on it before confirming.
        /// </summary>
        public bool Aprobado { get; set; }

        public string NroAutorizacion { get; set; }

        public string NroTicket { get; set; }

        public string CodRespuesta { get; set; }

        public string Lote { get; set; }

        public string TitularTarjeta { get; set; }

        public string IDTerminal { get; set; }

        public string Respuesta { get; set; }

        public bool AutorizacionManual { get; set; }

        public string CodComercio { get; set; }

        public int Cuotas { get; set; }

        public string DevIVATexto { get; set; }

        public string DocumentoIdentidad { get; set; }

        public bool EsDebito { get; set; }

        public string MileLioMonedaCode { get; set; }

        public string MileLioTarjetaCode { get; set; }

        public bool LecturaManual { get; set; }

        public decimal Monto { get; set; }

        public string NroTarjeta { get; set; }

        public string TarjetaBin { get; set; }
    }
}
