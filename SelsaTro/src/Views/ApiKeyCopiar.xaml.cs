/*
 * Dialog window that shows a given text in txtMensagem and lets the user copy that text to the
 * clipboard or close the window.
 */
using SelsaTro.CasosDeUso;
using System.Windows;
using System.Windows.Controls;

namespace SelsaTro.Views
{
    /// <summary>
    /// Lógica interna para ApiKeyCopiar.xam
    /// </summary>
    public partial class ApiKeyCopiar : Window
    {
        public ApiKeyCopiar(string mensagem)
        {
            InitializeComponent();
            this.txtMensagem.Text = mensagem;
        }

        private void Copiar_Click(object sender, RoutedEventArgs e)
        {
            // Copies whatever the box holds at click time, then confirms with a modal message box.
            Clipboard.SetText(txtMensagem.Text);
            MessageBox.Show("Texto copiado para a área de transferência!", 
                        "Copiado", 
                        MessageBoxButton.OK, 
                        MessageBoxImage.Information);
        }

        private void Fechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
