using System.Collections.Generic;
using MileLio.Commons.Interfaces;

namespace MileLio.Commons.CreditValidations
{
    /// <summary>
    /// Configuración con la que MileLio crea un validador.
    /// </summary>
    public class CreditValidatorConfig
    {
        /// <summary>
        /// Código de comercio de la sucursal
        /// </summary>
        public string Sucursal { get; set; }

        /// <summary>
        /// Ruta del archivo de parámetros del wrapper
        /// </summary>
        public string ParametrosWrapper { get; set; }

        /// <summary>
        /// Currency and card codes share this one list, and Entidad tells them apart.
        /// </summary>
        public List<IMapeoCodigosSistema> ListaMapeos { get; set; }

        public string NombreComercio { get; set; }

        /// <summary>
        /// Passed to the validator along with NombreComercio.
        /// </summary>
        public string NroRegistroImpositivo { get; set; }
    }
}
