/*
 * Page that asks for a new password twice and raises SenhaInformada with it only when both fields
 * match. Otherwise it shows an error and stays on the page.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace SelsaTro.Views
{
    public partial class SenhaEConfirmacaoPage : Page
    {
        public event Action<string> SenhaInformada;

        public SenhaEConfirmacaoPage()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (txtSenha.Password != txtConfirmacaoSenha.Password)
            {
                MessageBox.Show("As senhas não coincidem", "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            SenhaInformada.Invoke(txtSenha.Password);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The path shown is the running assembly's directory followed by SelsaTro.exe.config,
            // the file that holds forcarUsoDeArquivosCriptografados.
            textBlockAviso.Text = $"Caso não queira que o arquivo de configuracao seja criptografado altere a configuração forcarUsoDeArquivosCriptografados para false no arquivo {Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\SelsaTro.exe.config";
            textBlockAviso.Text += "\nATENÇÃO: senhas são gravadas neste arquivo e podem ficar expostas";
        }
    }
}
