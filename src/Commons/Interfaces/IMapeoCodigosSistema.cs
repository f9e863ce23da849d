using MileLio.Commons.Utils;

namespace MileLio.Commons.Interfaces
{
    /// <summary>
    /// Mapeo entre un código de MileLio y el código externo de un sistema.
    /// </summary>
    public interface IMapeoCodigosSistema
    {
        /// <summary>
        /// Read-only view; MapeoCodigosSistema adds the setters used to fill it.
        /// </summary>
        MapeCodigosSistemaTipoEntidad Entidad { get; }

        string CodigoExterno { get; }

        string CodigoMileLio { get; }
    }
}
