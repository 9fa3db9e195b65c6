/*
 * Handles the page's certificate and key controls. For the Itau pair, a file picked in a dialog is
 * read as text, turned into UTF-8 bytes, passed through AplicarPaddingZero and then through
 * AesGcmCrypto.Encrypt with its own AppKeys key, and the result is held in a field of the partial
 * class. The mTLS certificate and key only keep the chosen path in their text boxes, and a
 * checkbox enables or disables those boxes along with the server name. The delete handlers reset
 * the text, stored bytes, enabled state and add button, and each Itau delete handler also resets
 * the other item when that item shows its configured marker.
 */
using System.Text;
using SelsaTro.Comum;
using System.IO;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;


namespace SelsaTro.Views
{
    /// <summary>
    /// Interaction logic for TelaPadraoPage.xaml
    /// </summary>

    public partial class TelaPadraoPage : System.Windows.Controls.Page
    {
        /// <summary>
        /// The text box holds only the path; the processed key bytes go to itauKeyCriptografado.
        /// </summary>
        private void SelecionarKeyItau_Click(object sender, RoutedEventArgs e)
        {
       

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Arquivo KEY (*.key)|*.key";

            if (dialog.ShowDialog() == true)
            {
                txtKeyItau.Text = dialog?.FileName;
            }

            // If the dialog is cancelled the box keeps its earlier text, so a previously chosen
            // path is read and processed again; an empty box skips all of this.
            if (!string.IsNullOrEmpty(txtKeyItau.Text))
            {
                string textoKey;
                try
                {
                    textoKey = System.IO.File.ReadAllText(txtKeyItau.Text);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("Não foi possível ler o arquivo da chave: " + ex.Message);
                    // Returning here leaves itauKeyCriptografado as it was from any earlier
                    // selection.
                    return;
                }
                byte[] textoComByte = Encoding.UTF8.GetBytes(textoKey);
                byte[] textoComPadding = AplicarPaddingZero(textoComByte);
                // Uses AesKeyItauKey, while the certificate handler uses AesKeyItauCrt, so the two
                // files are processed under different keys.
                itauKeyCriptografado = AesGcmCrypto.Encrypt(textoComPadding, AppKeys.AesKeyItauKey);

            
            }

        }

        /// <summary>
        /// Same flow as SelecionarKeyItau_Click, but the result is stored in itauCrtCriptografado.
        /// </summary>
        private void SelecionarCrtItau_Click(object sender, RoutedEventArgs e)
        {

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Certificado CRT (*.crt)|*.crt";

            if (dialog.ShowDialog() == true)
            {
                txtCrtItau.Text = dialog?.FileName;
            }

            if (!string.IsNullOrEmpty(txtCrtItau.Text))
            {

                string textoCrt;
                try
                {
                    textoCrt = System.IO.File.ReadAllText(txtCrtItau.Text);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("Não foi possível ler o arquivo do certificado: " + ex.Message);
                    return;
                }
                byte[] textoComByte = Encoding.UTF8.GetBytes(textoCrt);
                byte[] textoComPadding = AplicarPaddingZero(textoComByte);
                itauCrtCriptografado = AesGcmCrypto.Encrypt(textoComPadding, AppKeys.AesKeyItauCrt);

            }
        }

        private void ExcluirCrtItau_Click(object sender, RoutedEventArgs e)
        {
            // This marker text means the pair was already configured; clearing the certificate
            // then also clears the key, re-enables its box and shows its add button.
            if (txtCrtItau.Text == "Certificado Já Configurado")
            {
                txtKeyItau.Text = "";
                itauKeyCriptografado = null;
                txtKeyItau.IsEnabled = true;
                btnAdiconarKeyItau.Visibility = Visibility.Visible;
            }

            txtCrtItau.Text = "";
            itauCrtCriptografado = null;
            txtCrtItau.IsEnabled = true;
            btnAdiconarCrtItau.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Only records the path; unlike the Itau handlers, no file is read here.
        /// </summary>
        private void SelecionarCrtmTLS_Click(object sender, RoutedEventArgs e)
        {

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Certificado CRT (*.crt)|*.crt|Certificado PEM (*.pem)|*.pem";

            if (dialog.ShowDialog() == true)
            {
                txtCrtmTLS.Text = dialog?.FileName;
            }
        }

        private void ExcluirCrtmTLS_Click(object sender, RoutedEventArgs e)
        {
            txtCrtmTLS.Text = "";
        }

        private void SelecionarKeymTLS_Click(object sender, RoutedEventArgs e)
        {

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Arquivo KEY (*.key)|*.key|Arquivo PEM (*.pem)|*.pem";

            if (dialog.ShowDialog() == true)
            {
                txtKeymTLS.Text = dialog?.FileName;
            }
        }

        private void ExcluirKeymTLS_Click(object sender, RoutedEventArgs e)
        {
            txtKeymTLS.Text = "";
        }

        /// <summary>
        /// Checked and Unchecked toggle the same three boxes, so their enabled state follows the
        /// checkbox.
        /// </summary>
        private void chkConfigurarmtlsApiGateway_Checked(object sender, RoutedEventArgs e)
        {
            txtNomeServidormTLS.IsEnabled = true;
            txtCrtmTLS.IsEnabled = true;
            txtKeymTLS.IsEnabled = true;
        }

        private void chkConfigurarmtlsApiGateway_Unchecked(object sender, RoutedEventArgs e)
        {
            txtNomeServidormTLS.IsEnabled = false;
            txtCrtmTLS.IsEnabled = false;
            txtKeymTLS.IsEnabled = false;
        }

        private void ExcluirKeyItau_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of ExcluirCrtItau_Click: when the key shows its configured marker, the
            // certificate is reset as well.
            if (txtKeyItau.Text == "Chave Já Configurada")
            {
                txtCrtItau.Text = "";
                itauCrtCriptografado = null;
                txtCrtItau.IsEnabled = true;
                btnAdiconarCrtItau.Visibility = Visibility.Visible;
            }

            txtKeyItau.Text = "";
            itauKeyCriptografado = null;
            txtKeyItau.IsEnabled = true;
            btnAdiconarKeyItau.Visibility = Visibility.Visible;

        }

        /// <summary>
        /// These handlers have empty bodies and do nothing when their events are raised.
        /// </summary>
        private void txtKey_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtCrt_TextChanged_1(object sender, TextChangedEventArgs e)
        {

        }

        private void chkLimpezaImagensDocker_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void txt_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
    }
}
