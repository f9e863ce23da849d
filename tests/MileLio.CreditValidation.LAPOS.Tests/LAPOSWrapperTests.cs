/*
 * xUnit tests that build LAPOS validators directly from a CreditValidatorConfig, as the host does.
 * They check parameter parsing, code mappings, configuration errors and the terminal commands.
 * Config writes each parameter text to a new temporary file whose path becomes ParametrosWrapper.
 * ValidadorPrueba subclasses LAPOSWrapperIngenico only to reach its protected card-code
 * conversions.
 */
using System.Collections.Generic;
using System.IO;
using MileLio.Commons.CreditValidations;
using MileLio.Commons.Exceptions;
using MileLio.Commons.Exceptions.CreditValidation;
using MileLio.Commons.Interfaces;
using MileLio.Commons.Utils;
using Xunit;

namespace MileLio.CreditValidation.LAPOS.Tests
{
    /// <summary>
    /// Pruebas del validador LAPOS creado como lo crea MileLio. DoQuery usa WPF y no corre bajo Mono.
    /// </summary>
    public class LAPOSWrapperTests
    {
        /// <summary>
        /// Holds a line starting with '#', a blank line, leading spaces and a space inside "COM 3";
        /// the first test expects construction to succeed with all of them.
        /// </summary>
        private const string ParametrosOK = "# Terminal LaPos\n\n   PUERTO = COM 3\n";

        private static IMapeoCodigosSistema Mapeo(MapeCodigosSistemaTipoEntidad entidad, string codigoMileLio, string codigoExterno)
        {
            return new MapeoCodigosSistema { Entidad = entidad, CodigoMileLio = codigoMileLio, CodigoExterno = codigoExterno };
        }

        /// <summary>
        /// Mixes lower case, padding, a blank MileLio code and "(D)" suffixes, so the assertions
        /// can check how the validator normalizes keys.
        /// </summary>
        private static List<IMapeoCodigosSistema> Mapeos()
        {
            return new List<IMapeoCodigosSistema>
            {
                Mapeo(MapeCodigosSistemaTipoEntidad.Moneda, "pes", " 032 "),
                Mapeo(MapeCodigosSistemaTipoEntidad.Moneda, "USD", "840"),
                Mapeo(MapeCodigosSistemaTipoEntidad.Moneda, " ", "978"),
                Mapeo(MapeCodigosSistemaTipoEntidad.TarjetaCredito, "VISA", "VI"),
                Mapeo(MapeCodigosSistemaTipoEntidad.TarjetaCredito, "VISAD", "VI(D)"),
                Mapeo(MapeCodigosSistemaTipoEntidad.TarjetaCredito, "MAESTRO", "ma(d)")
            };
        }

        private static CreditValidatorConfig Config(string parametros, List<IMapeoCodigosSistema> mapeos, string sucursal = "0001")
        {
            var archivo = Path.GetTempFileName();
            File.WriteAllText(archivo, parametros);
            return new CreditValidatorConfig { Sucursal = sucursal, ParametrosWrapper = archivo, ListaMapeos = mapeos, NombreComercio = "Comercio", NroRegistroImpositivo = "30-12345678-9" };
        }

        private class ValidadorPrueba : LAPOSWrapperIngenico
        {
            public ValidadorPrueba(CreditValidatorConfig config)
                : base(config)
            { }

            public string ATarjetaMilelio(string idTarjeta)
            {
                return ConvertToCodTarjetaMilelio(idTarjeta);
            }

            public string DesdeTarjetaMilelio(string codTarjeta)
            {
                return ConvertFromCodTarjetaMilelio(codTarjeta);
            }
        }

        [Fact]
        public void CrearValidador_SaltaComentariosYArmaLosMapeos()
        {
            using (var validador = new LAPOSWrapperVerifone(Config(ParametrosOK, Mapeos())))
            {
                // "pes" is looked up as "PES" and " 032 " comes back trimmed, so keys are
                // uppercased and values trimmed.
                Assert.Equal("032", validador.MapeoMonedasKey["PES"]);
                Assert.Equal("USD", validador.MapeoMonedasValue["840"]);
                // The entry whose MileLio code is blank (" ") leaves no reverse entry for 978.
                Assert.False(validador.MapeoMonedasValue.ContainsKey("978"));
                Assert.Equal("VI(D)", validador.MapeoTarjetasCreditoKey["VISAD"]);
                Assert.Equal("MAESTRO", validador.MapeoTarjetasCreditoValue["MA(D)"]);
            }
        }

        /// <summary>
        /// The three cases are an empty branch code, a port that is not COM plus a number, and an
        /// unknown key, which is reported uppercased as "VELOCIDAD".
        /// </summary>
        [Theory]
        [InlineData("", ParametrosOK, "No está configurado el código de validación T.C. para la Sucursal")]
        [InlineData("0001", "PUERTO=COMX", "Formato de Número de puerto inválido (COMX)")]
        [InlineData("0001", "PUERTO=COM1\nvelocidad = 9600", "No se reconoce la configuración \"VELOCIDAD\"")]
        public void CrearValidador_ConfiguracionInvalida(string sucursal, string parametros, string mensaje)
        {
            var ex = Assert.Throws<BusinessException>(() => new LAPOSWrapperVerifone(Config(parametros, Mapeos(), sucursal)));
            Assert.Contains(mensaje, ex.Message);
        }

        [Theory]
        [InlineData(MapeCodigosSistemaTipoEntidad.TarjetaCredito, "El código VI de la tarjeta VISACREDITO se encuentra repetido con el de VISA.")]
        [InlineData(MapeCodigosSistemaTipoEntidad.Moneda, "El codigo VI de la moneda VISACREDITO ya es utilizado para la moneda VISA")]
        public void CrearValidador_CodigoExternoRepetido(MapeCodigosSistemaTipoEntidad entidad, string mensaje)
        {
            // "VI" and "vi" collide once uppercased. The message names the later MileLio code
            // uppercased as VISACREDITO, and its wording depends on the entity.
            var mapeos = new List<IMapeoCodigosSistema> { Mapeo(entidad, "VISA", "VI"), Mapeo(entidad, "VisaCredito", "vi") };
            var ex = Assert.Throws<BusinessException>(() => new LAPOSWrapperIngenico(Config(ParametrosOK, mapeos)));
            Assert.Equal(mensaje, ex.Message);
            Assert.Equal(ExceptionType.ErrorAccesoInformacion, ex.Tipo);
        }

        [Fact]
        public void GetCreditValidatorBehaviour_ImprimeSoloYNoLeeTarjeta()
        {
            var comportamiento = LAPOSWrapperVerifone.GetCreditValidatorBehaviour(new string[0]);
            Assert.False(comportamiento.AllowReprintAnyTransaction);
            Assert.True(comportamiento.AutomaticSelfPrintTransactions);
            Assert.False(comportamiento.HasOwnGUI);
            Assert.False(comportamiento.ImplementsReadCard);
            Assert.False(comportamiento.RequiresPOSCode);
        }

        [Fact]
        public void DoCloseOfTransactions_DevuelveElResultadoDeLaTerminal()
        {
            using (var validador = new LAPOSWrapperVerifone(Config(ParametrosOK, Mapeos())))
            {
                // The close result is the name of the value that the terminal call returns.
                Assert.Equal("vpiSUCCESS", validador.DoCloseOfTransactions());
            }
        }

        [Fact]
        public void PrintTransaction_ReimprimeEnLaTerminal()
        {
            using (var validador = new LAPOSWrapperIngenico(Config(ParametrosOK, Mapeos())))
            {
                Assert.True(validador.PrintTransaction());
            }
        }

        [Fact]
        public void CodigosDeTarjeta_ElSufijoDebitoSeQuitaAlEnviarYSeBuscaAlRecibir()
        {
            using (var validador = new ValidadorPrueba(Config(ParametrosOK, Mapeos())))
            {
                // " visad " is trimmed and uppercased to VISAD, mapped to "VI(D)", and the suffix
                // is dropped to give "VI".
                Assert.Equal("VI", validador.DesdeTarjetaMilelio(" visad "));
                Assert.Equal("VISA", validador.ATarjetaMilelio("vi"));
                // "MA" has no plain mapping and is found as "MA(D)", so it gives MAESTRO.
                Assert.Equal("MAESTRO", validador.ATarjetaMilelio("MA"));
                // An unmapped card throws TarjetaCreditoNotFoundException in both directions.
                Assert.Throws<TarjetaCreditoNotFoundException>(() => validador.DesdeTarjetaMilelio("AMEX"));
                Assert.Throws<TarjetaCreditoNotFoundException>(() => validador.ATarjetaMilelio("AM"));
            }
        }
    }
}
