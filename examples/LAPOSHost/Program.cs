/*
 * Command-line host that loads a LAPOS validator class by name, builds its configuration from the
 * arguments and a mapping file, and runs one command on it. Main reads the class's static
 * behaviour through reflection, creates the validator through its config constructor and
 * dispatches on the seventh argument. Sales, voids and refunds go through Consultar, which opens a
 * WPF window as owner control, then queries and confirms. Exit code 0 means success, 1 a business
 * or validation error printed to stderr, and 2 a usage error; any other exception leaves Main.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using MileLio.Commons.CreditValidations;
using MileLio.Commons.Exceptions;
using MileLio.Commons.Exceptions.CreditValidation;
using MileLio.Commons.Interfaces;
using MileLio.Commons.Utils;
using MileLio.CreditValidation.LAPOS;

namespace LAPOSHost
{
    /// <summary>
    /// Ejemplo que hace la parte de MileLio: carga el validador LAPOS por el nombre de su clase y llama a sus trabajos.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// WPF windows can only be created on an STA thread, and Consultar creates one on this
        /// thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Arguments 0 to 6 are fixed; anything after the command is operation data for
            // Consultar.
            if (args.Length < 7)
            {
                Console.Error.WriteLine("Uso: LAPOSHost <clase> <parametrosWrapper> <mapeos> <sucursal> <nombreComercio> <nroRegistroImpositivo> <comando> [datos]");
                Console.Error.WriteLine("Comandos: comportamiento, cierre, reimprimir, venta|anulacion|devolucion <moneda> <monto> <cuotas> <tarjeta> <nroDocumento> [<ticketOriginal> [<fechaOriginal yyyy-MM-dd>]]");
                return 2;
            }
            try
            {
                // Resolves args[0] inside the namespace and assembly of LAPOSWrapperGeneric, e.g.
                // "LAPOSWrapperVerifone". With throwOnError set, an unknown name throws
                // TypeLoadException, which is not handled as a business error.
                var tipo = typeof(LAPOSWrapperGeneric).Assembly.GetType(typeof(LAPOSWrapperGeneric).Namespace + "." + args[0], true);
                // FlattenHierarchy finds the static method even when a base class declares it; the
                // behaviour is read before any instance exists.
                var comportamiento = (CreditValidatorBehaviour)tipo.GetMethod("GetCreditValidatorBehaviour", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Invoke(null, new object[] { new string[0] });
                var config = new CreditValidatorConfig
                {
                    ParametrosWrapper = args[1],
                    ListaMapeos = LeerMapeos(args[2]),
                    Sucursal = args[3],
                    NombreComercio = args[4],
                    NroRegistroImpositivo = args[5]
                };
                // CreateInstance calls the constructor that takes the config, whose base calls
                // InitComponent, so configuration errors surface here wrapped in
                // TargetInvocationException; the using block releases the component on every exit
                // path.
                using (var validador = (CreditValidator)Activator.CreateInstance(tipo, config))
                {
                    switch (args[6])
                    {
                        case "comportamiento":
                            Console.WriteLine("AllowReprintAnyTransaction = " + comportamiento.AllowReprintAnyTransaction);
                            Console.WriteLine("AutomaticSelfPrintTransactions = " + comportamiento.AutomaticSelfPrintTransactions);
                            Console.WriteLine("HasOwnGUI = " + comportamiento.HasOwnGUI);
                            Console.WriteLine("ImplementsReadCard = " + comportamiento.ImplementsReadCard);
                            Console.WriteLine("RequiresPOSCode = " + comportamiento.RequiresPOSCode);
                            break;
                        case "cierre":
                            Console.WriteLine(validador.DoCloseOfTransactions());
                            break;
                        case "reimprimir":
                            Console.WriteLine(validador.PrintTransaction());
                            break;
                        case "venta":
                        case "anulacion":
                        case "devolucion":
                            Consultar(validador, args[6], args.Skip(7).ToArray());
                            break;
                        default:
                            Console.Error.WriteLine("Comando desconocido: " + args[6]);
                            return 2;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Reflection wraps whatever the invoked code throws; one level is unwrapped so
                // that a BusinessException from the constructor or the behaviour method counts as
                // a user error.
                var error = ex is TargetInvocationException ? ex.InnerException : ex;
                if (error is BusinessException || error is CreditValidationException)
                {
                    Console.Error.WriteLine(error.Message);
                    return 1;
                }
                // Rethrows the caught exception unchanged, wrapper included, not the unwrapped
                // error.
                throw;
            }
        }

        /// <summary>
        /// Each non-blank line is Entidad;CodigoMileLio;CodigoExterno, e.g. "Moneda;USD;840". Only
        /// the entity is trimmed. An unknown entity name or fewer than three fields throws, and
        /// fields after the third are ignored.
        /// </summary>
        static List<IMapeoCodigosSistema> LeerMapeos(string archivo)
        {
            var mapeos = new List<IMapeoCodigosSistema>();
            foreach (var linea in File.ReadAllLines(archivo).Where(l => !StringUtils.IsNullOrWhiteSpace(l)))
            {
                var campos = linea.Split(';');
                mapeos.Add(new MapeoCodigosSistema
                {
                    Entidad = (MapeCodigosSistemaTipoEntidad)Enum.Parse(typeof(MapeCodigosSistemaTipoEntidad), campos[0].Trim()),
                    CodigoMileLio = campos[1],
                    CodigoExterno = campos[2]
                });
            }
            return mapeos;
        }

        /// <summary>
        /// Venta, anulación o devolución: usa WPF, sólo corre en Windows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Consultar(CreditValidator validador, string comando, string[] datos)
        {
            var ventana = new Window { Title = "LAPOSHost", Width = 500, Height = 500 };
            ventana.Show();
            // "venta" maps to Consulta, "anulacion" to Anulacion, and any other command (here only
            // "devolucion") to DevolucionVenta. Monto parses with a dot whatever the culture, e.g.
            // "1234.50". Fewer than five data items throws IndexOutOfRangeException.
            var parametros = new CreditValidatorParams
            {
                MainControl = ventana,
                Operacion = comando == "venta" ? CreditValidatorParams.TipoOperacion.Consulta
                    : comando == "anulacion" ? CreditValidatorParams.TipoOperacion.Anulacion
                    : CreditValidatorParams.TipoOperacion.DevolucionVenta,
                MileLioMonedaCode = datos[0],
                Monto = decimal.Parse(datos[1], CultureInfo.InvariantCulture),
                Cuotas = int.Parse(datos[2]),
                TarjetaCod = datos[3],
                NroDocumento = datos[4],
                NroTicketOriginal = datos.Length > 5 ? datos[5] : null,
                FechaDocOriginal = datos.Length > 6 ? DateTime.ParseExact(datos[6], "yyyy-MM-dd", CultureInfo.InvariantCulture) : DateTime.Today,
                Online = true
            };
            try
            {
                var resultado = validador.DoQuery(parametros);
                Console.WriteLine("Aprobado = {0}, NroTicket = {1}, NroAutorizacion = {2}, Respuesta = {3}", resultado.Aprobado, resultado.NroTicket, resultado.NroAutorizacion, resultado.Respuesta);
                // Confirms with the document number given on the command line, whatever Aprobado
                // holds.
                validador.ConfirmTransaction(parametros.NroDocumento, resultado);
            }
            finally
            {
                // Closes the window even when DoQuery or ConfirmTransaction throws.
                ventana.Close();
            }
        }
    }
}
