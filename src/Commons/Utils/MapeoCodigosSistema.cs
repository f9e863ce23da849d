/*
 * Settable mapping of one MileLio code to an external code, tagged as a currency or a credit card
 * entity.
 */
using MileLio.Commons.Interfaces;

namespace MileLio.Commons.Utils
{
    public enum MapeCodigosSistemaTipoEntidad
    {
        Moneda,
        TarjetaCredito
    }

    public class MapeoCodigosSistema : IMapeoCodigosSistema
    {
        public MapeCodigosSistemaTipoEntidad Entidad { get; set; }

        public string CodigoExterno { get; set; }

        public string CodigoMileLio { get; set; }
    }
}
