/*
 * Drives a LAPOS payment terminal over a serial COM port for sales, voids, refunds, batch close
 * and ticket printing, translating MileLio currency and card codes to and from the terminal's
 * codes. The constructor reads the port number from the file named in ParametrosWrapper and builds
 * four lookup dictionaries from ListaMapeos; every later conversion depends on both having run.
 * DoQuery shows a waiting popup, dispatches to RealizarVenta or RealizarAnulacion, and loops on
 * communication errors so the user can retry, switch to offline or cancel. Each device call opens
 * its own VPIDisposableWrapper through CreateInstance and disposes it when done. Each DoQuery call
 * appends an entry to a daily log file.
 */
using System;
using System.Collections.Generic;
using vpiCSharpWrapper;
using System.Windows.Controls;
using MileLio.Commons.Utils;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.IO;
namespace MileLio.CreditValidation.LAPOS
{
    /// <summary>
    /// Credit validator whose device access goes entirely through vpiCSharpWrapper; the Verifone
    /// and Ingenico classes below inherit it unchanged.
    /// </summary>
    public class LAPOSWrapperGeneric : MileLio.Commons.CreditValidations.CreditValidator
    {

        /// <summary>
        /// Serial line settings passed with the port name to every VPIDisposableWrapper in
        /// CreateInstance; they are fixed, and only the port number comes from the configuration
        /// file.
        /// </summary>
        private const ushort velocidad = 19200;
        private const ushort byteSize = 8;
        private const char paridad = 'N';
        private const ushort bitParada = 1;

        /// <summary>
        /// Port number parsed by ReadConfigFile; it stays 0 if the file has no port entry, and
        /// CreateInstance then passes "COM0".
        /// </summary>
        private int comPort;
        /// <summary>
        /// Kept from the constructor; ReadConfigFile, GenerateMapping and the device calls read
        /// ParametrosWrapper, ListaMapeos, Sucursal, NombreComercio and NroRegistroImpositivo from
        /// it.
        /// </summary>
        private Commons.CreditValidations.CreditValidatorConfig configData;


        #region MAPEOS
        /// <summary>
        /// Mapeo de monedas. KEY = Moneda MileLio, VALUE = Moneda Externo
        /// </summary>
        public Dictionary<string, string> MapeoMonedasKey { get; set; }

        /// <summary>
        /// Mapeo de monedas. KEY = Moneda Externo, VALUE = Moneda MileLio
        /// </summary>
        public Dictionary<string, string> MapeoMonedasValue { get; set; }

        /// <summary>
        /// Mapeo de Tarjetas. KEY = Código Tarjeta Externo, VALUE = Código Tarjeta MileLio
        /// </summary>
        public Dictionary<string, string> MapeoTarjetasCreditoValue { get; set; }

        /// <summary>
        /// Mapping of cards. KEY = MileLio card code, VALUE = external code, which may end in
        /// "(D)".
        /// </summary>
        public Dictionary<string, string> MapeoTarjetasCreditoKey { get; set; }
        #endregion

        /// <summary>
        /// Rejects a blank Sucursal before anything else, because it is sent as the merchant code
        /// with every purchase and refund.
        /// </summary>
        public LAPOSWrapperGeneric(Commons.CreditValidations.CreditValidatorConfig config)
            : base(config)
        {
            if (StringUtils.IsNullOrWhiteSpace(config.Sucursal))
            {
                throw new Commons.Exceptions.BusinessException("No está configurado el código de validación T.C. para la Sucursal (Código de Comercio). Comuníquese con el administrador del sistema");
            }

            // Must be stored before the two calls below, which read the file path and the mapping
            // list from it.
            configData = config;
            ReadConfigFile();
            GenerateMapping();
        }

        /// <summary>
        /// Reads KEY=VALUE lines, skipping blank lines and lines starting with "#". The only
        /// accepted keys are PUERTO, COMPORT, COM_PORT and PORT, and any other key throws a
        /// BusinessException, so the file can hold nothing but the port setting.
        /// </summary>
        private void ReadConfigFile()
        {

            string[] lineasConf = File.ReadAllLines(configData.ParametrosWrapper);


            foreach (var linea in lineasConf)
            {
                if (StringUtils.IsNullOrWhiteSpace(linea) == true)
                {
                    continue;
                }
                if (linea.StartsWith("#"))
                {
                    continue;
                }

                // All whitespace is removed before splitting at the first "=", and both sides are
                // upper-cased; for example " Puerto = com3 " yields name PUERTO and value COM3.
                var lineaSinEspacios = StringUtils.RemoveAllWhiteSpace(linea);

                var nombreConfig = lineaSinEspacios.Substring(0, lineaSinEspacios.IndexOf("=")).Trim().ToUpper();
                var valorConfig = lineaSinEspacios.Substring(lineaSinEspacios.IndexOf("=") + 1).Trim().ToUpper();

                switch (nombreConfig)
                {
                    case "PUERTO":
                    case "COMPORT":
                    case "COM_PORT":
                    case "PORT":

                        // Stripping the COM prefix lets both "COM3" and "3" give comPort 3;
                        // continue then moves on to the next line, skipping the throw below.
                        var parseOK = int.TryParse(valorConfig.Replace("COM", ""), out comPort);
                        if (parseOK)
                        {
                            continue;
                        }
                        else
                        {
                            throw new Commons.Exceptions.BusinessException(string.Format("Error en archivo de configuración {0}. Formato de Número de puerto inválido ({1})", configData.ParametrosWrapper, valorConfig));
                        }
                }

                // Reached only for keys the switch does not match.
                throw new Commons.Exceptions.BusinessException(string.Format("Error en archivo de configuración {0}. No se reconoce la configuración \"{1}\"", configData.ParametrosWrapper, nombreConfig));

            }
        }


        /// <summary>
        /// Rebuilds all four dictionaries from ListaMapeos, keeping both directions for cards and
        /// for currencies. Codes are trimmed and upper-cased, entries with a blank MileLio code are
        /// skipped, and a missing external code is stored as an empty string. Two MileLio codes
        /// sharing one external code throw a BusinessException, while a repeated MileLio code makes
        /// Dictionary.Add throw ArgumentException. Entries of any other entity type are ignored.
        /// </summary>
        protected override void GenerateMapping()
        {
            MapeoMonedasKey = new Dictionary<string, string>();
            MapeoMonedasValue = new Dictionary<string, string>();
            MapeoTarjetasCreditoKey = new Dictionary<string, string>();
            MapeoTarjetasCreditoValue = new Dictionary<string, string>();

            foreach (Commons.Interfaces.IMapeoCodigosSistema ms in configData.ListaMapeos)
            {
                //en el caso que no tenga nada el codigo externo, por lo menos va estar vacío
                string codExterno = StringUtils.TrimOrEmpty(ms.CodigoExterno).ToUpper();
                string codMileLio = StringUtils.TrimOrEmpty(ms.CodigoMileLio).ToUpper();

                if (StringUtils.IsNullOrWhiteSpace(codMileLio))
                {
                    continue;
                }

                if (ms.Entidad == Commons.Utils.MapeCodigosSistemaTipoEntidad.TarjetaCredito)
                {
                    MapeoTarjetasCreditoKey.Add(codMileLio.ToUpper(), codExterno);
                    if (MapeoTarjetasCreditoValue.ContainsKey(codExterno))
                    {
                        throw new Commons.Exceptions.BusinessException(StringUtils.FormatString("El código {0} de la tarjeta {1} se encuentra repetido con el de {2}.", codExterno, codMileLio, MapeoTarjetasCreditoValue[codExterno]), Commons.Exceptions.ExceptionType.ErrorAccesoInformacion);

                    }
                    else
                    {
                        MapeoTarjetasCreditoValue.Add(codExterno, codMileLio.ToUpper());
                    }

                }
                else if (ms.Entidad == Commons.Utils.MapeCodigosSistemaTipoEntidad.Moneda)
                {
                    MapeoMonedasKey.Add(codMileLio.ToUpper(), codExterno);

                    if (MapeoMonedasValue.ContainsKey(codExterno))
                    {
                        throw new Commons.Exceptions.BusinessException(StringUtils.FormatString("El codigo {0} de la moneda {1} ya es utilizado para la moneda {2}", codExterno, codMileLio, MapeoMonedasValue[codExterno]), Commons.Exceptions.ExceptionType.ErrorAccesoInformacion);
                    }
                    else
                    {
                        MapeoMonedasValue.Add(codExterno, codMileLio.ToUpper());
                    }

                }
            }
        }

        /// <summary>
        /// Upper-cases the MileLio currency code and returns its external code. An unmapped code
        /// throws CreditValidationException; in DoQuery this happens while the log text is built,
        /// before the terminal is contacted.
        /// </summary>
        private string ConvertFromMonedaMilelio(string MileLioMonedaCode)
        {
            var monedaTrx = MileLioMonedaCode.ToUpper();
            if (MapeoMonedasKey.ContainsKey(monedaTrx))
            {
                return MapeoMonedasKey[monedaTrx];
            }
            else
            {
                throw new Commons.Exceptions.CreditValidation.CreditValidationException("Moneda " + MileLioMonedaCode + " no definida.");
            }
        }

        private string ConvertToCodMonedaMilelio(string moneda)
        {
            moneda = moneda.ToUpper();
            if (MapeoMonedasValue.ContainsKey(moneda))
            {
                return MapeoMonedasValue[moneda];
            }
            throw new Commons.Exceptions.CreditValidation.CreditValidationException("Moneda " + moneda + " no definida.");
        }

        /// <summary>
        /// Maps a terminal card id back to a MileLio code, trying the id as given and then with
        /// "(D)" appended. For example "VI" matches a mapping for "VI" or, failing that, one for
        /// "VI(D)"; if neither exists it throws TarjetaCreditoNotFoundException.
        /// </summary>
        protected string ConvertToCodTarjetaMilelio(string idTarjeta)
        {
            string idTarjetaUpper = idTarjeta.ToUpper();
            if (MapeoTarjetasCreditoValue.ContainsKey(idTarjetaUpper))
            {
                return MapeoTarjetasCreditoValue[idTarjetaUpper];
            }
            else
            {
                idTarjetaUpper = idTarjetaUpper + "(D)";
                if (MapeoTarjetasCreditoValue.ContainsKey(idTarjetaUpper))
                {
                    return MapeoTarjetasCreditoValue[idTarjetaUpper];
                }
            }
            throw new Commons.Exceptions.CreditValidation.TarjetaCreditoNotFoundException("Tarjeta ID:" + idTarjeta + "en TransAct no definida en MileLio");
        }

        /// <summary>
        /// Inverse of the lookup above: trims and upper-cases the MileLio code, finds its external
        /// code and removes the "(D)" marker so the terminal receives the bare id, e.g. "VI(D)"
        /// becomes "VI". A null code becomes empty and is looked up as such.
        /// </summary>
        protected string ConvertFromCodTarjetaMilelio(string codTarjetaMilelio)
        {

            codTarjetaMilelio = StringUtils.TrimOrEmpty(codTarjetaMilelio).ToUpper();
            if (MapeoTarjetasCreditoKey.ContainsKey(codTarjetaMilelio))
            {
                var codigo = MapeoTarjetasCreditoKey[codTarjetaMilelio];
                if (codigo.EndsWith("(D)"))
                {
                    codigo = codigo.Replace("(D)", "");
                }
                return codigo;
            }
            throw new Commons.Exceptions.CreditValidation.TarjetaCreditoNotFoundException("Código de Tarjeta:" + codTarjetaMilelio + " en MileLio no definido en LaPOS.");
        }





        /// <summary>
        /// Nothing is kept between calls, so there is nothing to set up or release here; each
        /// operation opens its own connection through CreateInstance.
        /// </summary>
        protected override void InitComponent(Commons.CreditValidations.CreditValidatorConfig config)
        {

        }

        protected override void ReleaseComponent()
        {


        }

        /// <summary>
        /// Runs a batch close on the terminal and returns the call's result as text.
        /// </summary>
        public override string DoCloseOfTransactions()
        {
            using (VPIDisposableWrapper posWrapper = CreateInstance())
            {
                var result = posWrapper.Instance.BatchCloseWrapper();
                return result.ToString();
            }
        }

        public override Commons.CreditValidations.CreditValidatorResult ReadCard(Commons.CreditValidations.CreditValidatorParams param)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Blocks the calling thread for the whole exchange while the popup shows the amount, the
        /// installments and the offline notice. Purchases (Consulta) go to RealizarVenta, and voids
        /// and refunds go to RealizarAnulacion. The log text is written in finally, so it is
        /// appended even when a conversion or the device call throws, and the popup is closed on
        /// every path.
        /// </summary>
        public override Commons.CreditValidations.CreditValidatorResult DoQuery(Commons.CreditValidations.CreditValidatorParams CreditValidatorParams, bool editable = false)
        {
            string logMsg = ""; //Variable para armar mensajes validando el retorno.

            if (CreditValidatorParams == null)
            {
                throw new ArgumentNullException("CreditValidatorParams");
            }
            if (CreditValidatorParams.MainControl == null)
            {
                throw new ArgumentNullException("CreditValidatorParams.MainControl");
            }

            // Centred over MainControl with a minimum size of 400x400; UpdateLayout lets it render
            // before the blocking device call starts.
            PopupNonTopmost popup = new PopupNonTopmost();
            ValidacionFinancieraPopup viewVF = new ValidacionFinancieraPopup(CreditValidatorParams.MileLioMonedaCode, CreditValidatorParams.Monto, CreditValidatorParams.Cuotas, CreditValidatorParams.Online);
            popup.Child = viewVF;
            popup.PlacementTarget = CreditValidatorParams.MainControl;
            popup.Placement = PlacementMode.Center;
            popup.StaysOpen = true;
            popup.IsTopmost = true;
            popup.PopupAnimation = System.Windows.Controls.Primitives.PopupAnimation.None;
            popup.AllowsTransparency = true;
            popup.IsOpen = true;
            popup.MinHeight = popup.MinWidth = 400;
            popup.Visibility = System.Windows.Visibility.Visible;
            CreditValidatorParams.MainControl.UpdateLayout(); //que actualice los componentes graficos si es que fue llamado desde un evento de otra ventana

            try
            {
                // Rounded only for the log text; the terminal receives the unrounded Monto.
                decimal monto = Math.Round(CreditValidatorParams.Monto, 2);
                // Both converters are called here, so the currency and the card are checked before
                // the terminal is contacted; an unmapped code throws into the catch below.
                logMsg =
                      Environment.NewLine
                    + StringUtils.FormatString("{0:dd/MM/yyyy HH:mm:ss}: DO QUERY:", DateTime.Now)
                    + Environment.NewLine
                    + "\tParametros:"
                    + Environment.NewLine
                    + "\t\tEditable = " + editable
                    + Environment.NewLine
                    + "\t\tOperacion = " + CreditValidatorParams.Operacion
                    + Environment.NewLine
                    + "\t\tMonto = " + monto
                    + Environment.NewLine
                    + "\t\tMoneda = " + ConvertFromMonedaMilelio(CreditValidatorParams.MileLioMonedaCode)
                    + Environment.NewLine
                    + "\t\tNro Doc Original = " + CreditValidatorParams.NroDocOriginal
                    + Environment.NewLine
                    + "\t\tCuotas = " + CreditValidatorParams.Cuotas
                    + Environment.NewLine
                    + "\t\tTarjeta = " + ConvertFromCodTarjetaMilelio(CreditValidatorParams.TarjetaCod);
                var online = CreditValidatorParams.Online;
                Tuple<Commons.CreditValidations.CreditValidatorResult, bool> tuplaResultado = null;
                // Repeats until a pass ends without a communication error or the user cancels.
                // After vpiERR_DOHOST the user may retry in the same mode (Yes), switch the next
                // pass to offline (No) or cancel, which returns the last failed result. For
                // example, an online sale failing with vpiERR_DOHOST followed by Off-Line runs
                // RealizarVenta again with online false, and the popup shows the offline notice.
                var seguir = true;
                while (seguir)
                {
                    viewVF.SetOnline(online);
                    CreditValidatorParams.MainControl.UpdateLayout();//que actualice los componentes graficos si es que fue llamado desde un evento de otra ventana
                    // Cleared so a pass never reuses the result of the previous pass.
                    tuplaResultado = null;
                    switch (CreditValidatorParams.Operacion)
                    {
                        case Commons.CreditValidations.CreditValidatorParams.TipoOperacion.Consulta:
                            tuplaResultado = RealizarVenta(CreditValidatorParams, online);
                            break;

                        case Commons.CreditValidations.CreditValidatorParams.TipoOperacion.Anulacion:
                        case Commons.CreditValidations.CreditValidatorParams.TipoOperacion.DevolucionVenta:
                            tuplaResultado = RealizarAnulacion(CreditValidatorParams, CreditValidatorParams.Operacion, online);
                            break;
                    }//switch
                    // Item2 is true only for vpiERR_DOHOST; any other outcome, approved or
                    // rejected, ends the loop.
                    if (tuplaResultado.Item2 == true) //es un error de comunicacion
                    {
                        var resultReint = MessageHandler.ShowConfirmationMessageCancel(null, "¿Error de comunicación, desea realizar la operación Off-line?", null, "Reintentar On-Line", "Off-Line", "Cancelar");
                        switch (resultReint)
                        {
                            case MessageConfirmationResult.Yes:
                                break;
                            case MessageConfirmationResult.No:
                                online = false;
                                break;
                            case MessageConfirmationResult.Cancel:
                            default:
                                seguir = false;
                                break;
                        }//switch
                    }
                    else //no es error de comunicación o la operacion resultante fue online.
                    {
                        seguir = false;
                    }
                }//while

                logMsg = logMsg + Environment.NewLine + "\tRetorno:";
                return tuplaResultado.Item1;
            }
            catch (Exception ex)
            {
                logMsg = logMsg
                  + Environment.NewLine
                  + "\tERROR: "
                  + ex.Message
                  + Environment.NewLine
                  + "\t\t"
                  + ex.StackTrace;
                // Rethrown unchanged after the message and stack trace are added to the log text.
                throw;
            }
            finally
            {
                LogAction(logMsg);
                if (popup != null)
                {
                    popup.IsOpen = false;
                    popup.Child = null;
                }
            }

        }

        /// <summary>
        /// Sends a purchase with the mapped card code and the merchant data from configData,
        /// passing the online flag through. On vpiSUCCESS the result is filled from the terminal
        /// output and the request; otherwise only Aprobado is set to false and Respuesta holds the
        /// text of the return code. The tuple's bool tells DoQuery whether the failure was
        /// vpiERR_DOHOST.
        /// </summary>
        Tuple<Commons.CreditValidations.CreditValidatorResult, bool> RealizarVenta(Commons.CreditValidations.CreditValidatorParams data, bool online)
        {
            using (VPIDisposableWrapper posWrapper = CreateInstance())
            {
                var resultTuple = posWrapper.Instance.PurchaseWrapper(data.Monto, data.NroDocumento, data.Cuotas, ConvertFromCodTarjetaMilelio(data.TarjetaCod), "1", 0, configData.Sucursal, configData.NombreComercio, configData.NroRegistroImpositivo, online);
                var result = new Commons.CreditValidations.CreditValidatorResult();
                if (resultTuple.Item1 == vpiFunctions.vpiReturn.vpiSUCCESS)
                {
                    result.Aprobado = true;
                    result.NroAutorizacion = resultTuple.Item2.authCode;
                    result.NroTicket = resultTuple.Item2.ticketNumber;
                    result.CodRespuesta = resultTuple.Item2.hostRespCode;
                    result.Lote = resultTuple.Item2.batchNumber;
                    result.TitularTarjeta = resultTuple.Item2.customerName;
                    result.IDTerminal = resultTuple.Item2.terminalID;
                    result.Respuesta = resultTuple.Item2.hostMessage;
                    // An approval obtained offline is marked as a manual authorization.
                    result.AutorizacionManual = !online;
                    result.CodComercio = configData.Sucursal;
                    result.Cuotas = data.Cuotas;
                    result.DevIVATexto = "";
                    result.DocumentoIdentidad = "";
                    result.EsDebito = data.EsDebito;
                    result.MileLioMonedaCode = data.MileLioMonedaCode;
                    result.MileLioTarjetaCode = data.TarjetaCod;
                    result.LecturaManual = false;
                    result.Monto = data.Monto;
                    result.NroTarjeta = resultTuple.Item2.panLast4;
                    result.TarjetaBin = resultTuple.Item2.panFirst6;
                }
                else
                {
                    result.Aprobado = false;
                    result.Respuesta = resultTuple.Item1.ToString();
                }
                return new Tuple<Commons.CreditValidations.CreditValidatorResult, bool>(result, resultTuple.Item1 == vpiFunctions.vpiReturn.vpiERR_DOHOST);
            }
        }
        /// <summary>
        /// A void sends only the original ticket number with the card and merchant data, while a
        /// refund also sends the amount, the document, the installments, the online flag and the
        /// original ticket number and date. Any other operation throws
        /// ErrorDeProgramacionException. The result is built as in RealizarVenta, with
        /// AutorizacionManual taken from online even for voids, which do not pass the flag.
        /// </summary>
        Tuple<Commons.CreditValidations.CreditValidatorResult, bool> RealizarAnulacion(Commons.CreditValidations.CreditValidatorParams data, Commons.CreditValidations.CreditValidatorParams.TipoOperacion tipoOperacion, bool online)
        {
            Tuple<vpiFunctions.vpiReturn, vpiFunctions.vpiTrxOut_t> resultTuple;
            using (VPIDisposableWrapper posWrapper = CreateInstance())
            {
                switch (tipoOperacion)
                {
                    case Commons.CreditValidations.CreditValidatorParams.TipoOperacion.Anulacion:
                        resultTuple = posWrapper.Instance.VoidWrapper(data.NroTicketOriginal, ConvertFromCodTarjetaMilelio(data.TarjetaCod), configData.NombreComercio, configData.NroRegistroImpositivo);
                        break;

                    case Commons.CreditValidations.CreditValidatorParams.TipoOperacion.DevolucionVenta:
                        resultTuple = posWrapper.Instance.RefundWrapper(data.Monto, data.NroDocumento, data.Cuotas, ConvertFromCodTarjetaMilelio(data.TarjetaCod), "1", configData.Sucursal, configData.NombreComercio, configData.NroRegistroImpositivo, online,data.NroTicketOriginal, data.FechaDocOriginal);
                        break;

                    default:
                        throw new Commons.Exceptions.ErrorDeProgramacionException("Mal definido el tipo de operación al RealizarAnulación: " + tipoOperacion);
                }//switch
                var result = new Commons.CreditValidations.CreditValidatorResult();
                if (resultTuple.Item1 == vpiFunctions.vpiReturn.vpiSUCCESS)
                {
                    result.Aprobado = true;
                    result.NroAutorizacion = resultTuple.Item2.authCode;
                    result.NroTicket = resultTuple.Item2.ticketNumber;
                    result.CodRespuesta = resultTuple.Item2.hostRespCode;
                    result.Lote = resultTuple.Item2.batchNumber;
                    result.TitularTarjeta = resultTuple.Item2.customerName;
                    result.IDTerminal = resultTuple.Item2.terminalID;
                    result.Respuesta = resultTuple.Item2.hostMessage;
                    result.AutorizacionManual = !online;
                    result.CodComercio = configData.Sucursal;
                    result.Cuotas = data.Cuotas;
                    result.DevIVATexto = "";
                    result.DocumentoIdentidad = "";
                    result.EsDebito = data.EsDebito;
                    result.MileLioMonedaCode = data.MileLioMonedaCode;
                    result.MileLioTarjetaCode = data.TarjetaCod;
                    result.LecturaManual = false;
                    result.Monto = data.Monto;
                    result.NroTarjeta = resultTuple.Item2.panLast4;
                    result.TarjetaBin = resultTuple.Item2.panFirst6;
                }
                else
                {
                    result.Aprobado = false;
                    result.Respuesta = resultTuple.Item1.ToString();
                }
                return new Tuple<Commons.CreditValidations.CreditValidatorResult, bool>(result, resultTuple.Item1 == vpiFunctions.vpiReturn.vpiERR_DOHOST);
            }
        }

        /// <summary>
        /// Always reports success; nothing further is sent to the terminal.
        /// </summary>
        public override bool ConfirmTransaction(string documentNumber, Commons.CreditValidations.CreditValidatorResult queryResult)
        {
            return true;
        }

        /// <summary>
        /// Asks the terminal to print a ticket; any return other than vpiSUCCESS gives false, and
        /// the caller shows the message.
        /// </summary>
        public override bool PrintTransaction()
        {
            using (VPIDisposableWrapper posWrapper = CreateInstance())
            {
                var result = posWrapper.Instance.PrintTicketWrapper();
                if (result == vpiFunctions.vpiReturn.vpiSUCCESS)
                {
                    return true;
                }
                else
                {
                    //lo va a validar la funcion que llame a esta y mostrar un mensaje
                    return false;
                }
            }
        }

        /// <summary>
        /// Builds a new connection for port "COM" plus comPort, e.g. comPort 3 gives "COM3";
        /// callers wrap it in using so it is disposed after each operation.
        /// </summary>
        VPIDisposableWrapper CreateInstance()
        {
            return new VPIDisposableWrapper("COM" + comPort, velocidad, byteSize, paridad, bitParada);
        }

        /// <summary>
        /// Appends to TC_yyyyMMdd.txt in a LAPOS subfolder of the logs folder, creating the folder
        /// when needed, so each day gets its own file. Entries built in DoQuery begin with a
        /// newline, so no separator is added here.
        /// </summary>
        static void LogAction(string msg)
        {
            var logFolder = ApplicationHelper.GetLogsFolder() + @"\LAPOS";
            if (!Directory.Exists(logFolder))
            {
                Directory.CreateDirectory(logFolder);
            }
            var archi = StringUtils.FormatString("TC_{0:yyyyMMdd}.txt", DateTime.Now);
            File.AppendAllText(logFolder + "\\" + archi, msg);
        }

        /// <summary>
        /// Static description of this validator's capabilities; the parameters are not read.
        /// ImplementsReadCard is false, in line with ReadCard throwing NotImplementedException.
        /// </summary>
        public static MileLio.Commons.CreditValidations.CreditValidatorBehaviour GetCreditValidatorBehaviour(string[] parametros)
        {
            MileLio.Commons.CreditValidations.CreditValidatorBehaviour behaviour = new Commons.CreditValidations.CreditValidatorBehaviour();
            behaviour.AllowReprintAnyTransaction = false;
            behaviour.AutomaticSelfPrintTransactions = true;
            behaviour.HasOwnGUI = false;
            behaviour.ImplementsReadCard = false;
            behaviour.RequiresPOSCode = false;
            return behaviour;
        }
    }

    public class LAPOSWrapperVerifone : LAPOSWrapperGeneric
    {
        public LAPOSWrapperVerifone(MileLio.Commons.CreditValidations.CreditValidatorConfig config)
            : base(config)
        { }
    }

    public class LAPOSWrapperIngenico : LAPOSWrapperGeneric
    {
        public LAPOSWrapperIngenico(MileLio.Commons.CreditValidations.CreditValidatorConfig config)
            : base(config)
        { }
    }
}
