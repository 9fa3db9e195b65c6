/*
 * Page showing an error message, written into its label once when constructed.
 */
using System.Windows.Controls;

namespace SelsaTro.Views
{
    /// <summary>
    /// Interaction logic for ErroPage.xaml
    /// </summary>
    public partial class ErroPage : Page
    {
        public ErroPage(string mensagemErro)
        {
            InitializeComponent();
            lblMensagemErro.Content = mensagemErro;
        }
    }
}
