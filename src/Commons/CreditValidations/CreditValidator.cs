using System;

namespace MileLio.Commons.CreditValidations
{
    /// <summary>
    /// Base de los validadores de tarjetas de crédito que MileLio carga como plug-in.
    /// </summary>
    public abstract class CreditValidator : IDisposable
    {
        /// <summary>
        /// InitComponent runs inside the base constructor, before any derived constructor body, so
        /// overrides cannot rely on state set in that body.
        /// </summary>
        protected CreditValidator(CreditValidatorConfig config)
        {
            InitComponent(config);
        }

        protected abstract void InitComponent(CreditValidatorConfig config);

        protected abstract void ReleaseComponent();

        /// <summary>
        /// Arma los mapeos de códigos entre MileLio y el validador. Lo llama cada validador cuando ya tiene su configuración.
        /// </summary>
        protected abstract void GenerateMapping();

        public abstract string DoCloseOfTransactions();

        public abstract CreditValidatorResult ReadCard(CreditValidatorParams param);

        public abstract CreditValidatorResult DoQuery(CreditValidatorParams CreditValidatorParams, bool editable = false);

        public abstract bool ConfirmTransaction(string documentNumber, CreditValidatorResult queryResult);

        public abstract bool PrintTransaction();

        /// <summary>
        /// Each call runs ReleaseComponent again; nothing here records that it already ran.
        /// </summary>
        public void Dispose()
        {
            ReleaseComponent();
        }
    }
}
