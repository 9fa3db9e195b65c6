/*
 * Modal password prompt: OK copies the typed password into Senha and sets DialogResult true, which
 * closes the window and makes ShowDialog return true.
 */
using System.Windows;

namespace SelsaTro.Views
{
    /// <summary>
    /// Interaction logic for CaixaDialogoSenha.xaml
    /// </summary>
    public partial class CaixaDialogoSenha : Window
    {
        public string Senha { get; set; }

        public CaixaDialogoSenha()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.Senha = this.txtSenha.Password;
            this.DialogResult = true;
        }
    }
}
