/*
 * Runs the main window of the application. On load it sets the title, refreshes a registry entry
 * and checks three component versions in the background. Only when that check ends does init
 * choose the first page, based on whether the configuration file exists plain or encrypted. The
 * password obtained there is kept in SenhaArquivoConfiguracao and passed to the default page and
 * to the history-restore steps. Long operations run off the UI thread and swap the content frame
 * for a waiting frame through esperaBloqueante and liberarEsperaBloqueante, invoked on the
 * dispatcher.
 */
using SelsaTro.CasosDeUso;
using SelsaTro.CasosDeUso.ArquivoDeConfiguracao;
using SelsaTro.CasosDeUso.VersoesSoftwares;
using SelsaTro.Views;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Navigation;
using System.IO;
using System.Threading;
using System.Management.Automation;
namespace SelsaTro {
    public partial class MainWindow : Window {
        private ConfiguracoesAtualizador ConfiguracoesAtualizador { get; set; }
        /// <summary>
        /// Stays null when the plain file is used without forced encryption, since only the
        /// password paths set it; that null then reaches the history window and the configuration
        /// scripts.
        /// </summary>
        private string SenhaArquivoConfiguracao { get; set; }
        public MainWindow() {
            this.InitializeComponent();

            this.ConfiguracoesAtualizador = new ConfiguracoesAtualizador();

            this.Closing += (_o, _e) => {
                Application.Current.Shutdown();
            };
        }

        /// <summary>
        /// Builds a fresh default page for the given password and wires its events to this window;
        /// every switch to the default screen comes through here. Most handlers go through
        /// Dispatcher.Invoke so the page may raise them from a worker thread.
        /// </summary>
        TelaPadraoPage obterTelaPadrao(string senha) {
            
            var telaPadraoPage = new TelaPadraoPage(senha);

            telaPadraoPage.OnError += (string mensagemErro) => {
                content.Content = new ErroPage(mensagemErro);
            };

            // A rejected password shows a password page whose answer goes to
            // receberSenhaERedirecionar, which stores the new password and builds another default
            // page.
            telaPadraoPage.OnSenhaInvalida += () => {
                this.Dispatcher.Invoke(() => {
                    var senhaPage = new SenhaPage(true);
                    senhaPage.SenhaInformada += receberSenhaERedirecionar;
                    content.Content = senhaPage;
                });
            };

            telaPadraoPage.OnEsperaBloqueante += () => {
                this.Dispatcher.Invoke(esperaBloqueante);
            };

            telaPadraoPage.OnLiberarEsperaBloqueante += () => {
                this.Dispatcher.Invoke(liberarEsperaBloqueante);
            };

            // The menu bar is hidden on load, so it first appears once a default page initialises,
            // not on the startup password or error pages.
            telaPadraoPage.Initialized += (_sender, _e) => {
                barraMenu.Visibility = System.Windows.Visibility.Visible;
            };
            return telaPadraoPage;
        }

        /// <summary>
        /// Order matters: the frames are reset and the menu is hidden before anything else.
        /// verificarVersoes comes last because it eventually calls init, so no page is chosen until
        /// the version check ends.
        /// </summary>
        void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            content.Visibility = Visibility.Visible;
            aguardeFrame.Content = new AguardePage();
            aguardeFrame.Visibility = Visibility.Collapsed;
            barraMenu.Visibility = System.Windows.Visibility.Hidden;

            this.Title = $"Atualizador de versão Galraro {ObterVersaoAssembly.ObterSomentePrincipalESecundaria()} - Scripts {ObterVersaoScriptsImplantacao.Obter()}";

            AtualizarVersaoAtualizadorNoRegistro.Atualizar();

            verificarVersoes();
        }

        public bool existeArquivoConfiguracaoLimpo() {
            return File.Exists(this.ConfiguracoesAtualizador.enderecoArquivoConfiguracao());
        }

        public bool existeArquivoConfiguracaoCriptografado() {
            return File.Exists(this.ConfiguracoesAtualizador.enderecoArquivoConfiguracaoCriptografado());
        }

        /// <summary>
        /// Hides the content and menu behind the waiting frame so nothing can be clicked during a
        /// long operation. liberarEsperaBloqueante is its exact reverse, and both must run on the
        /// UI thread.
        /// </summary>
        void esperaBloqueante() {
            this.content.Visibility = Visibility.Collapsed;
            this.aguardeFrame.Visibility = Visibility.Visible;
            this.barraMenu.Visibility = System.Windows.Visibility.Hidden;
        }
        void liberarEsperaBloqueante() {
            this.content.Visibility = Visibility.Visible;
            this.aguardeFrame.Visibility = Visibility.Collapsed;
            this.barraMenu.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// The plain file is checked first. Plain with forced encryption asks for a new password
        /// and encrypts; plain alone opens the default page with a null password. Only the
        /// encrypted file asks for its password, and neither shows an error naming the plain path.
        /// With both files present, the plain one wins.
        /// </summary>
        public void init() {

            if(existeArquivoConfiguracaoLimpo()) {
                if (this.ConfiguracoesAtualizador.forcarUsoDeArquivosCriptografados()) {
                    var senhaEConfirmacaoPage = new SenhaEConfirmacaoPage();
                    senhaEConfirmacaoPage.SenhaInformada += (string senha) => {
                        SenhaArquivoConfiguracao = senha;
                        criptografarArquivoConfiguracaoERedirecionar(senha);
                    };
                    content.Content = senhaEConfirmacaoPage;
                } else {
                    content.Content = obterTelaPadrao(null);
                }
            } else {

                if (existeArquivoConfiguracaoCriptografado()) {
                    var senhaPage = new SenhaPage(false);
                    senhaPage.SenhaInformada += (string senha) => {
                        SenhaArquivoConfiguracao = senha;
                        receberSenhaERedirecionar(senha);
                    };
                    content.Content = senhaPage;
                } else {
                    content.Content = new ErroPage($"Arquivo de configuração {this.ConfiguracoesAtualizador.enderecoArquivoConfiguracao()} não encontrado. Execute o instalador para criá-lo");
                }
            }
        }

        /// <summary>
        /// Encryption runs on a BackgroundWorker behind the waiting page. The default page is built
        /// inside DoWork after criptografar returns, so it appears only on success. An exception
        /// instead reaches RunWorkerCompleted as Error, which logs it, informs the user and shuts
        /// down.
        /// </summary>
        public void criptografarArquivoConfiguracaoERedirecionar(string senha) {
            content.Content = new AguardePage();

            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += (s, args) => {
                new CriptografarArquivoConfiguracao()
                    .criptografar(
                        this.ConfiguracoesAtualizador.enderecoArquivoConfiguracao(),
                        this.ConfiguracoesAtualizador.enderecoScriptEncryptUtils(),
                        senha,
                        this.ConfiguracoesAtualizador.enderecoChavePublica(),
                        true
                    );

                Dispatcher.Invoke(() => {
                    return content.Content = obterTelaPadrao(senha);
                });
            };

            backgroundWorker.RunWorkerCompleted += (s, args) => {

                if (args.Error != null) {
                    GravarLog.LogToFile("Falha ao criptografar arquivo de log. " + ObterStackTraceCompleta.Obter(args.Error));
                    MessageBox.Show("Falha ao criptografar arquivo de log. Contacte o suporte", "Erro", MessageBoxButton.OK, MessageBoxImage.Error);

                    Application.Current.Shutdown();

                }

            };

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Target of both password pages: records the password and rebuilds the default page with
        /// it.
        /// </summary>
        public void receberSenhaERedirecionar(string senha) {
            SenhaArquivoConfiguracao = senha;
            content.Content = obterTelaPadrao(senha);
        }

        void content_Navigated(object sender, NavigationEventArgs e) {

        }

        private void MenuItem_Click(object sender, RoutedEventArgs e) {

        }

        /// <summary>
        /// A true dialog result leads to its ReferenciaSelecionada being written into the
        /// configuration on a separate thread.
        /// </summary>
        private void menuHistoricoInstalacoes_Click(object sender, RoutedEventArgs e) {
            var historicoInstalacoesWindow = new HistoricoInstalacoesWindow(this.SenhaArquivoConfiguracao);

            if(historicoInstalacoesWindow.ShowDialog() == true) {
                // Off the UI thread, the waiting screen is raised via the dispatcher and the
                // configuration is loaded with the stored password. Then dadosRelease.referencia
                // is replaced and the data is saved back. Finally a new default page is built so
                // it reflects the saved file.
                new Thread(() => {

                    try {
                        Dispatcher.Invoke(this.esperaBloqueante);

                        var dadosArquivoConfig = new ObterConfiguracoes().obter(
                            this.ConfiguracoesAtualizador.enderecoScriptConfiguracoes(),
                            this.ConfiguracoesAtualizador.enderecoArquivoConfiguracao(),
                            this.SenhaArquivoConfiguracao
                        );

                        ((PSObject)dadosArquivoConfig.Properties["dadosRelease"].Value).Properties["referencia"].Value = historicoInstalacoesWindow.ReferenciaSelecionada;

                        new AlterarConfiguracoes().salvar(
                            this.ConfiguracoesAtualizador.enderecoArquivoConfiguracao(),
                            this.ConfiguracoesAtualizador.enderecoScriptConfiguracoes(),
                            dadosArquivoConfig,
                            this.SenhaArquivoConfiguracao,
                            this.ConfiguracoesAtualizador.enderecoChavePublica(),
                            this.ConfiguracoesAtualizador.forcarUsoDeArquivosCriptografados()
                        );

                        Dispatcher.Invoke(this.liberarEsperaBloqueante);

                        Dispatcher.Invoke(() => {
                            return this.content.Content = this.obterTelaPadrao(this.SenhaArquivoConfiguracao);
                        });

                    } catch(Exception ex) {
                        // If any step throws, the waiting screen is released here.
                        Dispatcher.Invoke(this.liberarEsperaBloqueante);
                        GravarLog.LogToFile("Falha ao restaurar versão\n" + ObterStackTraceCompleta.Obter(ex));
                        MessageBox.Show("Falha ao restaurar versão. Contacte o suporte", "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                }).Start();
            }
        }

        /// <summary>
        /// RunWorkerCompleted comes back on the UI thread because the worker is started from
        /// Window_Loaded. An exception from any of the three checks arrives there as Error.
        /// </summary>
        void verificarVersoes() {
            var bgWorker = new BackgroundWorker();

            bgWorker.DoWork += (s, args) => {
                args.Result = new Dictionary<string, RespostaVerificacaoVersaoSoftware>() {
                    {"instalador", VerificarVersaoInstalador.Verificar() },
                    {"atualizador", VerificarVersaoAtualizador.Verificar() },
                    {"scripts-implantacao", VerificarVersaoScriptsImplantacao.Verificar() }
                };
            };

            bgWorker.RunWorkerCompleted += (s, args) => {

                if (args.Error != null) {
                    GravarLog.LogToFile("Falha ao verificar versões dos softwares. " + ObterStackTraceCompleta.Obter(args.Error));
                    MessageBox.Show("Falha ao verificar versões de softwares. Contacte o suporte", "Erro", MessageBoxButton.OK, MessageBoxImage.Error);

                    Application.Current.Shutdown();

                    // Returning skips init, so no page is loaded while shutting down.
                    return;
                }

                var result = args.Result as Dictionary<string, RespostaVerificacaoVersaoSoftware>;
                
                var linkInstalador = "http://files.updates.example/Web%20Aplicativos/Fenix/Instalador/Instalador-2020-11.zip";
                // The link message box receives a null action when the configuration says to
                // ignore outdated versions, and otherwise one that shuts the application down.
                Action action = ConfiguracoesAtualizador.ignorarFechamentoSeVersaoDesatualizada() ? null : () => {
                    Application.Current.Shutdown();
                };

                // Each reporting branch breaks, so at most one problem is shown. For example, if
                // atualizador is VERSAO_DESATUALIZADA, one message names it and later entries go
                // unchecked. FALHA_FTP only warns, with no shutdown action.
                foreach (var item in result) {

                    if(item.Value == RespostaVerificacaoVersaoSoftware.NAO_FOI_POSSIVEL_DETERMINAR) {
                        new MessageBoxComLink().Show(
                            $"Não foi possível determinar versão instalada do {item.Key}. Baixe e execute o instalador no link abaixo",
                            linkInstalador,
                            null,
                            action
                        );

                        break;
                    } else if(item.Value == RespostaVerificacaoVersaoSoftware.VERSAO_DESATUALIZADA) {
                        new MessageBoxComLink().Show(
                            $"Versão do {item.Key} desatualizada. Baixe e execute o instalador no link abaixo",
                            linkInstalador,
                            null,
                            action
                        );

                        break;
                    } else if (item.Value == RespostaVerificacaoVersaoSoftware.FALHA_FTP) {
                        MessageBox.Show(
                            $"Falha ao verificar versão do {item.Key} no FTP. Verifique sua conexão de internet. Se o problema persistir, contacte o suporte",
                            "Aviso",
                            MessageBoxButton.OK,
                            MessageBoxImage.Warning
                        );

                        break;
                    }

                }

                // Every run that did not return above reaches init, including after a warning.
                this.Dispatcher.Invoke(this.init);

            };

            bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Decrypts the encrypted file into the plain file's path with the typed password, then
        /// shuts down on success. At the next start init checks the plain file first, so that copy
        /// is used, and it is re-encrypted if encryption is forced.
        /// </summary>
        private void acessarArquivoConfiguracao_Click(object sender, RoutedEventArgs e) {
            var caixaDialogoSenha = new CaixaDialogoSenha();

            if (caixaDialogoSenha.ShowDialog() == true) {
                if (new DecriptografarUsandoSenha().decriptografar(this.ConfiguracoesAtualizador.enderecoArquivoConfiguracaoCriptografado(), this.ConfiguracoesAtualizador.enderecoScriptEncryptUtils(),
                    this.ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), caixaDialogoSenha.Senha)) {
                    MessageBox.Show("Arquivo descriptografado em " + this.ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), "Aviso", MessageBoxButton.OK);
                    Application.Current.Shutdown();
                } else {
                    MessageBox.Show("Senha inválida", "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
