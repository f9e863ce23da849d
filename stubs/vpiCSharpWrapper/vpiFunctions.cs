// STAND-IN: reemplaza a vpiCSharpWrapper, la librería que maneja la terminal LaPos por el puerto serie.
// No hay terminal ni librería real aquí: aprueba todas las operaciones y completa los datos de salida
// con los de la operación y un número de ticket correlativo. No abre ningún puerto.
using System;

namespace vpiCSharpWrapper
{
    /// <summary>
    /// Conexión con la terminal en un puerto serie.
    /// </summary>
    public class VPIDisposableWrapper : IDisposable
    {
        public vpiFunctions Instance { get; private set; }

        public VPIDisposableWrapper(string port, ushort speed, ushort byteSize, char parity, ushort stopBits)
        {
            Instance = new vpiFunctions(port);
        }

        public void Dispose()
        {
            Instance = null;
        }
    }

    public class vpiFunctions
    {
        public enum vpiReturn
        {
            vpiSUCCESS,
            vpiERR_DOHOST
        }

        public struct vpiTrxOut_t
        {
            public string hostRespCode;
            public string hostMessage;
            public string authCode;
            public string ticketNumber;
            public string batchNumber;
            public string customerName;
            public string panLast4;
            public string panFirst6;
            public string terminalID;
        }

        private static readonly object bloqueo = new object();
        private static int ultimoTicket;
        private static int lote = 1;
        private readonly string puerto;

        public vpiFunctions(string port)
        {
            puerto = port;
        }

        public Tuple<vpiReturn, vpiTrxOut_t> PurchaseWrapper(decimal amount, string invoiceNumber, int instalmentCount, string issuerCode, string planCode, int tip, string merchantCode, string merchantName, string cuit, bool linemode)
        {
            return Aprobar(linemode ? "APROBADA" : "APROBADA OFF-LINE");
        }

        public Tuple<vpiReturn, vpiTrxOut_t> VoidWrapper(string originalTicket, string issuerCode, string merchantName, string cuit)
        {
            return Aprobar("ANULACION APROBADA TICKET " + originalTicket);
        }

        public Tuple<vpiReturn, vpiTrxOut_t> RefundWrapper(decimal amount, string invoiceNumber, int instalmentCount, string issuerCode, string planCode, string merchantCode, string merchantName, string cuit, bool linemode, string originalTicket, DateTime originalDate)
        {
            return Aprobar(string.Format("DEVOLUCION APROBADA TICKET {0} DEL {1:dd/MM/yyyy}", originalTicket, originalDate));
        }

        public vpiReturn BatchCloseWrapper()
        {
            lock (bloqueo)
            {
                lote++;
            }
            return vpiReturn.vpiSUCCESS;
        }

        public vpiReturn PrintTicketWrapper()
        {
            return vpiReturn.vpiSUCCESS;
        }

        private Tuple<vpiReturn, vpiTrxOut_t> Aprobar(string mensaje)
        {
            var salida = new vpiTrxOut_t();
            lock (bloqueo)
            {
                ultimoTicket++;
                salida.ticketNumber = ultimoTicket.ToString();
                salida.authCode = ultimoTicket.ToString("000000");
                salida.batchNumber = lote.ToString();
            }
            salida.hostRespCode = "00";
            salida.hostMessage = mensaje;
            salida.customerName = string.Empty;
            salida.panFirst6 = string.Empty;
            salida.panLast4 = string.Empty;
            salida.terminalID = puerto;
            return Tuple.Create(vpiReturn.vpiSUCCESS, salida);
        }
    }
}
