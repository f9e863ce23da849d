namespace MileLio.Commons.CreditValidations
{
    /// <summary>
    /// Cómo se comporta un validador: MileLio lo pide antes de crearlo.
    /// </summary>
    public class CreditValidatorBehaviour
    {
        /// <summary>
        /// Every flag defaults to false until the validator sets the ones it supports.
        /// </summary>
        public bool AllowReprintAnyTransaction { get; set; }

        public bool AutomaticSelfPrintTransactions { get; set; }

        public bool HasOwnGUI { get; set; }

        public bool ImplementsReadCard { get; set; }

        public bool RequiresPOSCode { get; set; }
    }
}
