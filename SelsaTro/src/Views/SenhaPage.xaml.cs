/*
 * Page that asks for a single password and raises SenhaInformada with whatever was typed, without
 * checking it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaTro.Views
{
    public partial class SenhaPage : Page
    {

        public event Action<string> SenhaInformada;

        public SenhaPage(bool senhaInvalida = false)
        {
            InitializeComponent();
            // Passing true shows the invalid-password label.
            lblSenhaInvliada.Visibility = senhaInvalida ? Visibility.Visible : Visibility.Hidden;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SenhaInformada.Invoke(txtSenha.Password);
        }
    }
}
