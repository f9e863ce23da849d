using System;
using System.Windows;

namespace MileLio.Commons.CreditValidations
{
    /// <summary>
    /// Datos de una operación que MileLio pide al validador.
    /// </summary>
    public class CreditValidatorParams
    {
        /// <summary>
        /// A sale is requested as Consulta; the host program maps "venta" to it.
        /// </summary>
        public enum TipoOperacion
        {
            Consulta,
            Anulacion,
            DevolucionVenta
        }

        /// <summary>
        /// Control de la ventana que llama, sobre el que se muestra el popup
        /// </summary>
        public UIElement MainControl { get; set; }

        public TipoOperacion Operacion { get; set; }

        public decimal Monto { get; set; }

        public string MileLioMonedaCode { get; set; }

        public int Cuotas { get; set; }

        public bool Online { get; set; }

        public string TarjetaCod { get; set; }

        public bool EsDebito { get; set; }

        public string NroDocumento { get; set; }

        public string NroDocOriginal { get; set; }

        /// <summary>
        /// Null when the host program gets no original ticket.
        /// </summary>
        public string NroTicketOriginal { get; set; }

        /// <summary>
        /// Not nullable: when unset it is DateTime.MinValue, not today.
        /// </summary>
        public DateTime FechaDocOriginal { get; set; }
    }
}
