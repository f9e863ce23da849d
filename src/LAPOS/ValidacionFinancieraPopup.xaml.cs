/*
 * Content of the DoQuery waiting popup, showing the currency and amount, the installments, and an
 * offline notice that SetOnline toggles as the retry loop switches modes.
 */
using System.Windows;
using System.Windows.Controls;
namespace MileLio.CreditValidation.LAPOS
{
    /// <summary>
    /// Interaction logic for ValidacionFinancieraPopup.xaml
    /// </summary>
    public partial class ValidacionFinancieraPopup : UserControl
    {
        public ValidacionFinancieraPopup(string codigoMoneda, decimal monto, int cuotas, bool online)
        {
            InitializeComponent();
            // Custom format 0,0.00, e.g. USD with 1234.5 gives "USD 1,234.50" under a culture that
            // groups with commas.
            txtMonto.Text = string.Format("{0} {1:0,0.00}", codigoMoneda, monto);
            txtCuotas.Text = "" + cuotas;
            SetOnline(online);
        }
        public void SetOnline(bool online)
        {
            txtOffLine.Visibility = online ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            txtOffLine.UpdateLayout();
            this.UpdateLayout();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
