/*
 * WPF page whose execute button prepares and launches an installation script in the background. On
 * click, it validates and saves the Pix enterprise certificate files and saves the settings. It
 * then hands the script, configuration file and public key paths from ConfiguracoesAtualizador to
 * ExecutarScriptInstalacao on an AbortableBackgroundWorker. Log lines go to a file and to a
 * LogWindow, and the button stays disabled until the script reports completion.
 */
using Microsoft.Win32;
using SelsaTro.CasosDeUso;
using Newtonsoft.Json;
using System;
using System.Management.Automation;
using System.Windows;
using System.Windows.Controls;
using YamlDotNet.Core.Tokens;
using YamlDotNet.Serialization;

namespace SelsaTro.Views
{
    /// <summary>
    /// Interação lógica para TelaPadraoPage.xam
    /// </summary>
    public partial class TelaPadraoPage : Page
    {
        private const int TAMANHO_PADDING_CRIPTOGRAFIA_CERT_PIX = 8192;
        /// <summary>
        /// Kept between clicks so a later click can tell whether a run is still in progress.
        /// </summary>
        private AbortableBackgroundWorker worker;

        public event Action<string> OnError;
        public event Action OnSenhaInvalida;
        public event Action OnEsperaBloqueante;
        public event Action OnLiberarEsperaBloqueante;

        private string SenhaCriptografia { get; set; }
        private PSObject ConfiguracoesInstalacao { get; set; }
        private ConfiguracoesAtualizador ConfiguracoesAtualizador { get; set; }

        private string itauKeyCriptografado { get; set; }
        private string itauCrtCriptografado { get; set; }

        public TelaPadraoPage(string senhaCriptografia)
        {
            InitializeComponent();
            SenhaCriptografia = senhaCriptografia;
            ConfiguracoesAtualizador = new ConfiguracoesAtualizador();
        }

        private void btnExecutar_Click(object sender, RoutedEventArgs e)
        {
            if (!validarConfiguracaoPixEnterprise())
            {
                return;
            }

            this.salvarArquivosCertificadoPixEnterprise();

            // On the first click the worker is null, which counts as not busy.
            if (this.worker?.IsBusy ?? false)
            {
                MessageBox.Show("Existe uma execução em andamento", "Aviso", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            this.btnExecutar.IsEnabled = false;

            IExecutarScriptInstalacao executarScriptInstalacao = new ExecutarScriptInstalacao();

            // Both handlers are raised from the worker thread, so they are marshalled to the UI
            // thread through the Dispatcher.
            executarScriptInstalacao.LogEmitido += log => this.Dispatcher.Invoke(() => GravarLog.LogToFile(log));

            executarScriptInstalacao.Concluido += () => this.Dispatcher.Invoke(() => this.btnExecutar.IsEnabled = true);

            // Runs before the worker is created and started, so whatever it writes is in place
            // before the script executes.
            salvarConfiguracoes();

            this.worker = new AbortableBackgroundWorker();

            this.worker.DoWork += (s, args) => executarScriptInstalacao.executar(ConfiguracoesAtualizador.enderecoScriptInstalacao(), @ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), ConfiguracoesAtualizador.enderecoChavePublica(), senha());

            // There is no return after Shutdown, so the certificate settings are saved whether or
            // not the worker failed.
            this.worker.RunWorkerCompleted += (s, args) => {
                if (args.Error != null)
                {
                    GravarLog.LogToFile($"Erro executar instalação\n{ObterStackTraceCompleta.Obter(args.Error)})");
                    MessageBox.Show("Erro executar instalação. Um log sobre o erro foi gerado. Contacte o suporte.", "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                    Application.Current.Shutdown();
                }

                SalvarConfiguracaoCertificadosPixConfigurados();
            };

            this.worker.RunWorkerAsync();

            LogWindow logWindow = new LogWindow(null);

            // This subscribes after RunWorkerAsync, so log lines emitted before it reach only the
            // file.
            executarScriptInstalacao.LogEmitido += logWindow.logEmitido;

            logWindow.Show();
        }
    }
}
