/*
 * Loads the installation history from the configuration that ObterConfiguracoes reads with the
 * given password, shows it in a grid with the newest entry first, and lets the user pick an entry
 * to restore. The constructor fetches and binds the list at once. A row's restore button stores
 * that row's reference in ReferenciaSelecionada and sets DialogResult to true, so a caller reads
 * the property after ShowDialog returns true.
 */
using SelsaTro.CasosDeUso;
using SelsaTro.CasosDeUso.ArquivoDeConfiguracao;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelsaTro.Views
{
    public partial class HistoricoInstalacoesWindow : Window
    {
        private ConfiguracoesAtualizador ConfiguracoesAtualizador { get; set; }
        private string SenhaCriptografaria { get; set; }
        private ObservableCollection<HistoricoInstalacao> historicosInstalacoesCollection;

        public string ReferenciaSelecionada { get; set; }

        public HistoricoInstalacoesWindow(string senhaCriptografia)
        {
            ConfiguracoesAtualizador = new ConfiguracoesAtualizador();
            SenhaCriptografaria = senhaCriptografia;
            InitializeComponent();
            // This call has to come after InitializeComponent, because the grid that receives the
            // items is created there.
            atualizarHistoricosGridView(obterHistoricosInstalacaoReal());
        }

        private IList<HistoricoInstalacao> obterHistoricosInstalacaoReal()
        {
            var saida = new ObterConfiguracoes().obter(ConfiguracoesAtualizador.enderecoScriptConfiguracoes(), ConfiguracoesAtualizador.enderecoArquivoConfiguracao(),
                SenhaCriptografaria);
            Func<string, HistoricoInstalacao> parseHistoricoInstalacao = (historicoStr) =>
            {
                // Each entry is a string of the form "timestamp::reference". Index 0 is the part
                // before the first "::" and index 1 the part after it, so any further "::"
                // segments are dropped.
                var dataStr = historicoStr.Split(new[] { "::" }, StringSplitOptions.None)[0];
                var referencia = historicoStr.Split(new[] { "::" }, StringSplitOptions.None)[1];
                return new HistoricoInstalacao()
                {
                    Data = DateTime.ParseExact(dataStr, "yyyy-MM-dd-HH-mm", CultureInfo.InvariantCulture),
                    Referencia = referencia
                };
            };
            // The "historicoInstalacoes" property is read as an object array, and each element is
            // cast to string before it is parsed.
            var historicoInstalacoes = ((saida.Properties["historicoInstalacoes"].Value as object[])).Select((historico) =>
                parseHistoricoInstalacao(historico as string)
                ).ToList();
            return historicoInstalacoes;
        }

        private void atualizarHistoricosGridView(IList<HistoricoInstalacao> historicoInstalacoes)
        {
            // Sorting by Data in descending order puts the most recent installation at the top of
            // the grid.
            historicosInstalacoesCollection = new ObservableCollection<HistoricoInstalacao>(historicoInstalacoes.OrderByDescending((h) => h.Data));
            dgHistoricos.ItemsSource = historicosInstalacoesCollection;
        }

        private void btnRestaurarClicked(object sender, RoutedEventArgs args)
        {
            // The clicked button's DataContext is expected to be the HistoricoInstalacao of its
            // row.
            var historicoInstalacao = (sender as Button).DataContext as HistoricoInstalacao;
            this.ReferenciaSelecionada = historicoInstalacao.Referencia;
            this.DialogResult = true;
        }
    }
}
