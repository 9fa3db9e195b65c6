/*
 * Runs the event logic of a WPF page that edits the installer's configuration. The configuration
 * is held as a PowerShell PSObject tree in ConfiguracoesInstalacao. atualizarDados loads it on an
 * abortable background worker in a fixed order: it checks the password, runs the ACPs, upgrades
 * the file version if needed, reads the settings and then marshals to the UI thread to fill the
 * controls. The save handlers check that the Pix certificate pair is complete, write the encrypted
 * certificate files, call salvarConfiguracoes and reload through atualizarDados. Tab selection
 * shows or hides content by the acessos.servidorLinux.configurar flag. The ApiKey handlers change
 * enterprise.tecnospeed.apikey and save at once. Every configuration read and write takes its
 * password from senha().
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Management.Automation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelsaTro.Comum;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace SelsaTro.Views
{
    /// <summary>
    /// Lógica interna para TelaPadraoPage.xaml
    /// </summary>
    public partial class TelaPadraoPage : Page
    {
        /// <summary>
        /// Aborts whatever worker is in this.worker, which is the one atualizarDados created most
        /// recently, because each call to atualizarDados replaces the field. The Execute button is
        /// enabled again without checking whether the worker was still running.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.worker.Abort();
            MessageBox.Show("Cancelado", "Aviso", MessageBoxButton.OK, MessageBoxImage.Warning);

            this.btnExecutar.IsEnabled = true;
        }

        /// <summary>
        /// WPF can raise Loaded more than once, for example when the page is put back into the
        /// visual tree. Each raise starts a fresh load on a new worker.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            this.atualizarDados();
        }
        /// <summary>
        /// This single accessor feeds the password to every validate, read, upgrade, list and save
        /// call on this page, so all of them use the same SenhaCriptografia value.
        /// </summary>
        private string senha()
        {
            return SenhaCriptografia;
        }

        /// <summary>
        /// Reloads the configuration and the screen asynchronously. Both save handlers call it
        /// again after saving, so the controls and ConfiguracoesInstalacao always reflect what was
        /// just written.
        /// </summary>
        private void atualizarDados()
        {
            // The blocking wait is released in two places: on the invalid-password path, and
            // inside the UI dispatch after the controls are filled. If DoWork throws, neither
            // place is reached, and the completion handler shuts the application down instead.
            OnEsperaBloqueante();
            // A new worker is created on every call and stored in the field. This lets
            // btnCancelar_Click abort the current load, not an earlier one.
            this.worker = new AbortableBackgroundWorker();
            this.worker.DoWork += delegate (object e, System.ComponentModel.DoWorkEventArgs args)
            {
                // The password is checked against the configuration script and file before
                // anything else. On failure the handler returns before running the ACPs or reading
                // settings, so ConfiguracoesInstalacao keeps its previous value. The wait is
                // released before OnSenhaInvalida is raised. Both events are raised from the
                // worker thread.
                if (!new CasosDeUso.ArquivoDeConfiguracao.ValidarSenha().validar(ConfiguracoesAtualizador.enderecoScriptConfiguracoes(), ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), this.senha()))
                {
                    OnLiberarEsperaBloqueante();
                    OnSenhaInvalida();
                    return;
                }
                // The ACPs run only after the password is accepted, and before the version check
                // and the settings read.
                new CasosDeUso.ExecutarACPs().Executar();

                CasosDeUso.ArquivoDeConfiguracao.GerenciarVersoes gerenciarVersoes = new CasosDeUso.ArquivoDeConfiguracao.GerenciarVersoes();
                // The configuration file's version is upgraded only when needed, before the
                // settings are read.
                if (gerenciarVersoes.necessitaAtualizarVersao(senha()))
                {
                    gerenciarVersoes.atualizarArquivoConfiguracao(this.senha());
                }
                // The settings are read on the worker thread and stored in the field that the
                // UI-thread handlers below use, such as tab selection, saving and the ApiKey
                // buttons.
                this.ConfiguracoesInstalacao = new CasosDeUso.ArquivoDeConfiguracao.ObterConfiguracoes().obter(ConfiguracoesAtualizador.enderecoScriptConfiguracoes(), ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), senha());
                // Controls belong to the UI thread, so filling them goes through the Dispatcher.
                // Invoke is synchronous, so the worker, and then RunWorkerCompleted, only finish
                // after the screen is filled. carregarMultiplasLinhas must run after
                // CarregarConfiguracoesNaTela, because it decides by the Text values that call has
                // just set.
                this.Dispatcher.Invoke(() =>
                {
                    this.CarregarConfiguracoesNaTela();
                    this.carregarMultiplasLinhas();
                    OnLiberarEsperaBloqueante();
                });
            };
            // Only failures are handled here, because the success path already updated the screen
            // inside DoWork. Any exception from validation, the ACPs, the upgrade or the read is
            // logged with its full stack trace. The user is then told, and the whole application
            // shuts down rather than leaving a half-loaded page.
            this.worker.RunWorkerCompleted += delegate (object e, System.ComponentModel.RunWorkerCompletedEventArgs args)
            {
                if (args.Error != null)
                {
                    CasosDeUso.GravarLog.LogToFile("Erro executar tarefas de inicialização do atualizador\n" + CasosDeUso.ObterStackTraceCompleta.Obter(args.Error) + ")");
                    MessageBox.Show("Erro executar tarefas de inicialização do atualizador. Um log sobre o erro foi gerado. Contacte o suporte.", "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                    Application.Current.Shutdown();
                }
            };
            this.worker.RunWorkerAsync();
        }

        /// <summary>
        /// Text boxes whose loaded value has more than one line accept and show every line.
        /// </summary>
        private void carregarMultiplasLinhas()
        {
            // Uses reflection over the page's non-public instance fields. Controls named with
            // x:Name generate internal fields, and BindingFlags.NonPublic includes those. A null
            // Text yields null from ?.Contains, and "== true" turns that into false. Single-line
            // boxes are left as they are, and boxes already switched to multi-line are not reset
            // on later reloads.
            foreach (var caixa in GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Select(campo => campo.GetValue(this)).OfType<TextBox>().Where(caixa => caixa.Text?.Contains("\n") == true))
            {
                caixa.AcceptsReturn = true;
                caixa.TextWrapping = TextWrapping.Wrap;
            }
        }

        /// <summary>
        /// Restores the plain configuration file from its ".encm" encrypted copy beside it, using a
        /// private key file and that key's password. Cancelling either the file dialog or the
        /// password dialog returns without doing anything. The boolean result of decriptografar
        /// only chooses between the success and error messages. Exceptions from it are not caught
        /// here.
        /// </summary>
        private void btnAcessoGalraro_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (!openFileDialog.ShowDialog().GetValueOrDefault(false))
            {
                return;
            }
            var arquivoDeChavePrivada = openFileDialog.FileName;
            var caixaSenha = new CaixaDialogoSenha();

            if (caixaSenha.ShowDialog().GetValueOrDefault(false))
            {
                var senhaChavePrivada = caixaSenha.Senha;

                if (new CasosDeUso.ArquivoDeConfiguracao.DecriptografarUsandoChavePrivada().decriptografar(ConfiguracoesAtualizador.enderecoArquivoConfiguracao() + ".encm", ConfiguracoesAtualizador.enderecoScriptEncryptUtils(), ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), arquivoDeChavePrivada, senhaChavePrivada))
                {
                    MessageBox.Show("Arquivo decriptografado", "Sucesso", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    MessageBox.Show("Arquivo não pôde ser decriptografado. Verifique a senha.", "Erro", MessageBoxButton.OK, MessageBoxImage.Error);

                }

            }
        }

        /// <summary>
        /// Each "list versions" handler builds its listing synchronously on the UI thread with the
        /// page password and shows it in a new, non-modal LogWindow. Every click opens another
        /// window, and the page stays unresponsive while the listing is being produced.
        /// </summary>
        private void btnListarVersoesEnterprise_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesEnterprise().Listar(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesIntercompany_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesIntercompany()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesStorybookIntercompany_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesStorybookIntercompany()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesWhatsappBot_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesWhatsappBot()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesCentralDeCadastros_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesCentralDeCadastros()._(this.senha()));
            gerarLogErrorLogView.Show();
        }





        private void btnListarVersoesStorybookVendas_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesStorybookVendas()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesStorybookCentralDeCadastros_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesStorybookCentralDecadastros()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesColetaDePreco_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesColetaDePreco()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesStorybookColetaDePreco_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesStorybookColetaDePreco()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesReleaseWeb_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesReleaseWeb()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesMicroKafka_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesMicrokafka()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesConfigurarMicroKafka_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesConfigurarMicrokafka()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesSrvcusto_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesSrvcusto()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesFensaRa_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesFensaRa()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        /// <summary>
        /// This button uses the same ListarVersoesPesquisaProduto class as
        /// btnListarVersoesPesquisaProduto_Click, so both buttons show the same listing.
        /// </summary>
        private void btnListarVersoesStorybookPesquisaDeProduto_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesPesquisaProduto()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesPesquisaProduto_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesPesquisaProduto()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesCentralDeRelatorios_Click(object sender, RoutedEventArgs e)
        {
            // Like the Enterprise handler, this one calls Listar rather than the underscore-named
            // method the other handlers use.
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesCentralDeRelatorios().Listar(this.senha()));
            gerarLogErrorLogView.Show();
        }

        private void btnListarVersoesLorlaVo_Click(object sender, RoutedEventArgs e)
        {
            LogWindow gerarLogErrorLogView = new LogWindow(new CasosDeUso.ListarVersoesLorlaVo()._(this.senha()));
            gerarLogErrorLogView.Show();
        }

        /// <summary>
        /// Walks acessos, then servidorLinux, then configurar in the loaded settings. A missing
        /// level or a non-boolean value gives false. For example, if configurar holds the string
        /// "true", "as bool?" yields null, and "?? false" returns false. The check reads the last
        /// loaded ConfiguracoesInstalacao, not the checkbox currently on screen.
        /// </summary>
        private bool dadosServidorLinuxConfigurados()
        {
            var configurarLinuxPSObject = this.ConfiguracoesInstalacao.Properties["acessos"]?.Value as PSObject;
            if (configurarLinuxPSObject == null)
            {
                return false;
            }

            var linuxPSObject = configurarLinuxPSObject.Properties["servidorLinux"]?.Value as PSObject;
            if (linuxPSObject == null)
            {
                return false;
            }

            return linuxPSObject.Properties["configurar"]?.Value as bool? ?? false;
        }

        /// <summary>
        /// Enforces that the Itau certificate and key come as a pair, checked twice. First it
        /// checks the two path text boxes. Then it checks the two encrypted contents. In each
        /// check, both empty or both filled passes, and exactly one filled fails with the message.
        /// For example, a chosen certificate with an empty key text box fails at the first check.
        /// </summary>
        private bool validarConfiguracaoPixEnterprise()
        {
            if (string.IsNullOrEmpty(txtCrtItau.Text) == false && string.IsNullOrEmpty(txtKeyItau.Text) == true
            || string.IsNullOrEmpty(txtCrtItau.Text) == true && string.IsNullOrEmpty(txtKeyItau.Text) == false)
            {
                MessageBox.Show("Erro na configuração dos certificados Pix do Enterprise. Ambos os arquivos devem ser selecionados.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            if (string.IsNullOrEmpty(itauKeyCriptografado) == false && string.IsNullOrEmpty(itauCrtCriptografado) == true
                || string.IsNullOrEmpty(itauKeyCriptografado) == true && string.IsNullOrEmpty(itauCrtCriptografado) == false)
            {
                MessageBox.Show("Erro na configuração dos certificados Pix do Enterprise. Ambos os arquivos devem ser selecionados.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the files only when both encrypted contents are present, so a lone certificate or
        /// key is never written. The folder path comes from
        /// enterprise.certificadosPix.pastaTemporaria, and the casts there assume each of those
        /// properties exists. The folder is created if missing. Each ".enc" file is deleted first
        /// and then rewritten with the encrypted text.
        /// </summary>
        private void salvarArquivosCertificadoPixEnterprise()
        {
            if (string.IsNullOrEmpty(itauCrtCriptografado) == false && string.IsNullOrEmpty(itauKeyCriptografado) == false)
            {
                var pastaTemporaria = ((this.ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["certificadosPix"].Value as PSObject).Properties["pastaTemporaria"].Value as string;
                if (!Directory.Exists(pastaTemporaria))
                {
                    Directory.CreateDirectory(pastaTemporaria);
                }

                var crtItauArquivo = Path.Combine(pastaTemporaria, Constantes.nomeCertificadoItau + ".enc");
                if (File.Exists(crtItauArquivo) == true)
                {
                    File.Delete(crtItauArquivo);
                }
                File.WriteAllText(crtItauArquivo, itauCrtCriptografado);

                var keyItauArquivo = Path.Combine(pastaTemporaria, Constantes.nomeChaveItau + ".enc");
                if (File.Exists(keyItauArquivo) == true)
                {
                    File.Delete(keyItauArquivo);
                }
                File.WriteAllText(keyItauArquivo, itauKeyCriptografado);
            }
        }

        /// <summary>
        /// When txtKeyItau is empty, deletes the whole pastaTemporaria folder recursively, together
        /// with any ".enc" files in it.
        /// </summary>
        private void excluirArquivosCertificadoPixEnterprise()
        {
            var pastaTemporaria = ((this.ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["certificadosPix"].Value as PSObject).Properties["pastaTemporaria"].Value as string;
            var crtItauArquivo = Path.Combine(pastaTemporaria, Constantes.nomeCertificadoItau + ".enc");
            if (string.IsNullOrEmpty(txtKeyItau.Text) == true || string.IsNullOrEmpty(txtKeyItau.Text) == true)
            {
                if (Directory.Exists(pastaTemporaria))
                {
                    Directory.Delete(pastaTemporaria, true);
                }
            }

        }

        /// <summary>
        /// Same sequence as btnSalvarConfiguracoes_Click. An incomplete certificate pair stops
        /// everything before any file is written. Otherwise the certificate files are written
        /// before salvarConfiguracoes, and atualizarDados then reloads the page from what was
        /// saved.
        /// </summary>
        private void btnSalvarDadosServidorLinux_Click(object sender, RoutedEventArgs e)
        {
            if (validarConfiguracaoPixEnterprise() == false)
            {
                return;
            }

            this.salvarArquivosCertificadoPixEnterprise();
            this.salvarConfiguracoes();
            this.atualizarDados();
        }

        /// <summary>
        /// The validation must come first, because salvarArquivosCertificadoPixEnterprise and
        /// salvarConfiguracoes do not check the pair themselves. The final atualizarDados shows the
        /// blocking wait again while it reloads.
        /// </summary>
        private void btnSalvarConfiguracoes_Click(object sender, RoutedEventArgs e)
        {
            if (validarConfiguracaoPixEnterprise() == false)
            {
                return;
            }

            this.salvarArquivosCertificadoPixEnterprise();
            this.salvarConfiguracoes();
            this.atualizarDados();
        }
        /// <summary>
        /// Shows either a tab's content panel or its "Linux server not configured" warning,
        /// deciding at the moment the tab is selected. The decision uses
        /// dadosServidorLinuxConfigurados, so changing the Linux checkbox only takes effect on tabs
        /// after saving and reloading. Tabs whose Name matches none of the names below are left
        /// unchanged.
        /// </summary>
        private void OnAbaSelecionada(object sender, RoutedEventArgs e)
        {
            TabItem tab = sender as TabItem;

            Action ajustarLayoutAbaApiEnterprise = () =>
            {
                if (this.dadosServidorLinuxConfigurados() == false)
                {
                    this.stackPanelConteudoAbaApiEnterprise.Visibility = Visibility.Collapsed;
                    this.lblAvisoServidorLinuxNaoConfiguradoApiEnterprise.Visibility = Visibility.Visible;
                    return;
                }
                this.stackPanelConteudoAbaApiEnterprise.Visibility = Visibility.Visible;
                this.lblAvisoServidorLinuxNaoConfiguradoApiEnterprise.Visibility = Visibility.Collapsed;
            };

            // Shared by tabCentralDeCadastros and tabServicosIIS. Besides its own panel and label,
            // it also switches the Storybook Vendas panel and its warning panel, so all four
            // controls flip together.
            Action ajustarLayoutAbaCentralDeCadastros = () =>
            {
                if (this.dadosServidorLinuxConfigurados() == false)
                {
                    this.stackPanelConteudoAbaCentralDeCadastros.Visibility = Visibility.Collapsed;
                    this.lblAvisoServidorLinuxNaoConfiguradoCentralDeCadastros.Visibility = Visibility.Visible;
                    this.stackPanelConteudoStorybookVendas.Visibility = Visibility.Collapsed;
                    this.stackPanelAvisoServidorLinuxNaoConfiguradoVendas.Visibility = Visibility.Visible;
                    return;
                }

                this.stackPanelConteudoAbaCentralDeCadastros.Visibility = Visibility.Visible;
                this.lblAvisoServidorLinuxNaoConfiguradoCentralDeCadastros.Visibility = Visibility.Collapsed;
                this.stackPanelConteudoStorybookVendas.Visibility = Visibility.Visible;
                this.stackPanelAvisoServidorLinuxNaoConfiguradoVendas.Visibility = Visibility.Collapsed;
            };



            Action ajustarLayoutAbaMicrokafka = () =>
            {
                if (this.dadosServidorLinuxConfigurados() == false)
                {
                    stackPanelConteudoAbaMicrokafka.Visibility = Visibility.Collapsed;
                    lblAvisoServidorLinuxNaoConfiguradoMicrokafka.Visibility = Visibility.Visible;
                    return;
                }

                stackPanelConteudoAbaMicrokafka.Visibility = Visibility.Visible;
                lblAvisoServidorLinuxNaoConfiguradoMicrokafka.Visibility = Visibility.Collapsed;
            };

            Action ajustarLayoutAbaMonitorFreteRapido = () =>
            {
                if (this.dadosServidorLinuxConfigurados() == false)
                {
                    this.stackPanelConteudoAbaMonitorFreteRapido.Visibility = Visibility.Collapsed;
                    this.lblAvisoServidorLinuxNaoConfiguradoMonitorFreteRapido.Visibility = Visibility.Visible;
                    return;
                }

                this.stackPanelConteudoAbaMonitorFreteRapido.Visibility = Visibility.Visible;
                this.lblAvisoServidorLinuxNaoConfiguradoMonitorFreteRapido.Visibility = Visibility.Collapsed;
            };
            Action ajustarLayoutAbaIntercompany = () =>
            {
                if (this.dadosServidorLinuxConfigurados() == false)
                {
                    stackPanelConteudoAbaIntercompany.Visibility = Visibility.Collapsed;
                    lblAvisoServidorLinuxNaoConfiguradoIntercompany.Visibility = Visibility.Visible;
                    return;
                }

                stackPanelConteudoAbaIntercompany.Visibility = Visibility.Visible;
                lblAvisoServidorLinuxNaoConfiguradoIntercompany.Visibility = Visibility.Collapsed;
            };

            Action ajustarLayoutAbaColetaDePreco = () =>
            {
                if (this.dadosServidorLinuxConfigurados() == false)
                {
                    stackPanelConteudoAbaColetaDePreco.Visibility = Visibility.Collapsed;
                    lblAvisoServidorLinuxNaoConfiguradoColetaPreco.Visibility = Visibility.Visible;
                    return;
                }

                stackPanelConteudoAbaColetaDePreco.Visibility = Visibility.Visible;
                lblAvisoServidorLinuxNaoConfiguradoColetaPreco.Visibility = Visibility.Collapsed;
            };

            Action ajustarLayoutAbaPesquisaProduto = () =>
            {
                if (this.dadosServidorLinuxConfigurados() == false)
                {
                    stackPanelConteudoAbaPesquisaProduto.Visibility = Visibility.Collapsed;
                    lblAvisoServidorLinuxNaoConfiguradoPesquisaProduto.Visibility = Visibility.Visible;
                    return;
                }

                stackPanelConteudoAbaPesquisaProduto.Visibility = Visibility.Visible;
                lblAvisoServidorLinuxNaoConfiguradoPesquisaProduto.Visibility = Visibility.Collapsed;
            };


            Action ajustarLayoutAbaCentralDeRelatorios = () =>
            {
                if (this.dadosServidorLinuxConfigurados() == false)
                {
                    stackPanelConteudoAbaCentralDeRelatorios.Visibility = Visibility.Collapsed;
                    lblAvisoServidorLinuxNaoConfiguradoCentralDeRelatorios.Visibility = Visibility.Visible;
                    return;
                }

                stackPanelConteudoAbaCentralDeRelatorios.Visibility = Visibility.Visible;
                lblAvisoServidorLinuxNaoConfiguradoCentralDeRelatorios.Visibility = Visibility.Collapsed;
            };

            Action ajustarLayoutAbaLorlaVoApi = () =>
            {
                if (this.dadosServidorLinuxConfigurados() == false)
                {
                    stackPanelConteudoAbaLorlaVoApi.Visibility = Visibility.Collapsed;
                    lblAvisoServidorLinuxNaoConfiguradoLorlaVoApi.Visibility = Visibility.Visible;
                    return;
                }

                stackPanelConteudoAbaLorlaVoApi.Visibility = Visibility.Visible;
                lblAvisoServidorLinuxNaoConfiguradoLorlaVoApi.Visibility = Visibility.Collapsed;
            };
            // The tab names are distinct, so although these are separate ifs, at most one layout
            // action runs per selection.
            if (tab.Name == "tabCentralDeRelatorios")
            {
                ajustarLayoutAbaCentralDeRelatorios();
            }
            if (tab.Name == "tabApiEnterprise")
            {
                ajustarLayoutAbaApiEnterprise();
            }
            if (tab.Name == "tabCentralDeCadastros" || tab.Name == "tabServicosIIS")
            {
                ajustarLayoutAbaCentralDeCadastros();
            }
            if (tab.Name == "tabMicrokafka")
            {
                ajustarLayoutAbaMicrokafka();
            }
            if (tab.Name == "tabMonitorFreteRapido")
            {
                ajustarLayoutAbaMonitorFreteRapido();
            }
            if (tab.Name == "tabIntercompany")
            {
                ajustarLayoutAbaIntercompany();
            }
            if (tab.Name == "tabColetaDePreco")
            {
                ajustarLayoutAbaColetaDePreco();
            }
            if (tab.Name == "tabPesquisaProduto")
            {
                ajustarLayoutAbaPesquisaProduto();
            }
            if (tab.Name == "tabLorlaVo")
            {
                ajustarLayoutAbaLorlaVoApi();
            }
        }

        private void chkConfigurarServidorLinux_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Enables every Linux server input together: WSL connection, host, user, password and
        /// Docker image cleanup.
        /// </summary>
        private void chkConfigurarServidorLinux_Checked(object sender, RoutedEventArgs e)
        {
            this.chkUsarConexaoWSL.IsEnabled = true;
            this.txtHostSevidorLinux.IsEnabled = true;
            this.txtUsuarioServidorLinux.IsEnabled = true;
            this.txtSenhaServidorLinux.IsEnabled = true;
            this.chkConfigurarLimpezaImagensDocker.IsEnabled = true;
        }

        /// <summary>
        /// Disables the same inputs and also unchecks Docker image cleanup, so that option is off
        /// whenever the Linux server is not configured. Checking the box again re-enables the
        /// option but does not restore its previous value.
        /// </summary>
        private void chkConfigurarServidorLinux_Unchecked(object sender, RoutedEventArgs e)
        {
            this.chkUsarConexaoWSL.IsEnabled = false;
            this.txtHostSevidorLinux.IsEnabled = false;
            this.txtUsuarioServidorLinux.IsEnabled = false;
            this.txtSenhaServidorLinux.IsEnabled = false;
            this.chkConfigurarLimpezaImagensDocker.IsEnabled = false;
            this.chkConfigurarLimpezaImagensDocker.IsChecked = false;
        }



        private void btnListarVersoesStorybookCentralDeRelatorios_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkConfigurarEnterprise_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void chkConfigurarCassini_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void chkConfigurarCentralDeRelatorios_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Maps the combo value to one of two panels and to two checkboxes that are kept mutually
        /// exclusive. "api" shows the API panel, checks chkConfigurarLorlaVoApi and clears
        /// chkConfigurarWhatsappBot, and "bot" does the reverse. A null or blank value hides both
        /// panels but leaves the checkboxes as they are. Any other value changes nothing.
        /// </summary>
        private void cmbLorlaVo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedValue = cmbLorlaVo.SelectedValue as string;
            if (string.IsNullOrWhiteSpace(selectedValue))
            {
                stackPanelLorlaVoApi.Visibility = Visibility.Collapsed;
                stackPanelLorlaVoBot.Visibility = Visibility.Collapsed;
                return;
            }
            if (selectedValue == "api")
            {
                stackPanelLorlaVoApi.Visibility = Visibility.Visible;
                stackPanelLorlaVoBot.Visibility = Visibility.Collapsed;
                this.chkConfigurarLorlaVoApi.IsChecked = true;
                this.chkConfigurarWhatsappBot.IsChecked = false;
            }
            else if (selectedValue == "bot")
            {
                stackPanelLorlaVoApi.Visibility = Visibility.Collapsed;
                stackPanelLorlaVoBot.Visibility = Visibility.Visible;
                this.chkConfigurarLorlaVoApi.IsChecked = false;
                this.chkConfigurarWhatsappBot.IsChecked = true;
            }
        }

        /// <summary>
        /// Reads IsChecked instead of assuming the box was just checked, so the same logic handles
        /// both states. When checked, it selects the first item if nothing is selected, which
        /// raises SelectionChanged and shows the matching panel. When unchecked, it clears both
        /// sub-options and resets the combo through SelectedValue, SelectedItem and SelectedIndex =
        /// -1, then hides both panels explicitly.
        /// </summary>
        private void chkConfigurarLorlaVo_Checked(object sender, RoutedEventArgs e)
        {
            if (this.chkConfigurarLorlaVo.IsChecked == true)
            {
                this.cmbLorlaVo.IsEnabled = true;
                if (this.cmbLorlaVo.SelectedItem == null)
                {
                    this.cmbLorlaVo.SelectedIndex = 0;
                }
                return;
            }
            else
            {
                this.chkConfigurarLorlaVoApi.IsChecked = false;
                this.chkConfigurarWhatsappBot.IsChecked = false;
                this.cmbLorlaVo.IsEnabled = false;
                this.cmbLorlaVo.ClearValue(Selector.SelectedValueProperty);
                this.cmbLorlaVo.SelectedItem = null;
                this.cmbLorlaVo.SelectedIndex = -1;
                stackPanelLorlaVoApi.Visibility = Visibility.Collapsed;
                stackPanelLorlaVoBot.Visibility = Visibility.Collapsed;
            }
        }

        private void txtEnderecoIpServidorApiEnterprise_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtHostApiGatewayPesquisaProduto_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtPortaApiGatewayPesquisaProduto_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void chkApiGatewayColetaPreco_Checked(object sender, RoutedEventArgs e)
        {


        }

        /// <summary>
        /// Rereads the configuration from disk first, so the save at the end writes over the
        /// current file contents and not an older in-memory copy. If an ApiKey is already set, the
        /// user must confirm overwriting it. The new key is shown in a modal dialog and copied to
        /// the clipboard after that dialog closes. Only its AES-GCM encrypted form is stored, and
        /// the file is saved immediately without the Save button. The plain key is not kept
        /// afterwards, which is why the warning says it appears only once.
        /// </summary>
        private void BtnGerarApiKey_Click(object sender, RoutedEventArgs e)
        {
            this.ConfiguracoesInstalacao = new CasosDeUso.ArquivoDeConfiguracao.ObterConfiguracoes().obter(ConfiguracoesAtualizador.enderecoScriptConfiguracoes(), ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), this.senha());

            if (!string.IsNullOrEmpty((((this.ConfiguracoesInstalacao.Properties["enterprise"]?.Value as PSObject)?.Properties["tecnospeed"].Value as PSObject)?.Properties["apikey"]?.Value) as string))
            {
                if (MessageBox.Show("Uma ApiKey já está configurada. Deseja sobrescrevê-la?", "Confirmação", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            MessageBox.Show("Salve Api Key a ser gerada pois ela será exibida uma única vez", "Aviso", MessageBoxButton.OK, MessageBoxImage.Warning);

            string apiKey = Comum.Sha256Helper.GerarSha256Aleatorio();

            var dialogApiKeyCopiar = new ApiKeyCopiar(apiKey);
            dialogApiKeyCopiar.ShowDialog();
            Clipboard.SetText(apiKey);
            string encryptedbase64 = Comum.AesGcmCrypto.Encrypt(Encoding.UTF8.GetBytes(apiKey), Comum.AppKeys.AesKeyPlugBoletoApiKey);

            CasosDeUso.ArquivoDeConfiguracao.AlterarConfiguracoes alterarConfiguracoes = new CasosDeUso.ArquivoDeConfiguracao.AlterarConfiguracoes();
            ((this.ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["tecnospeed"].Value as PSObject).Properties["apikey"].Value = encryptedbase64;
            // The text box gets a fixed notice instead of the key, so the generated value is not
            // left on screen.
            this.txtApiKeyWebHookLiquidacaoBoletoTecnoSpeed.Text = "Api key Ja Configurada";


            var enderecoScriptConfiguracoes = ConfiguracoesAtualizador.enderecoScriptConfiguracoes();
            alterarConfiguracoes.salvar(ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), enderecoScriptConfiguracoes, ConfiguracoesInstalacao, this.senha(), ConfiguracoesAtualizador.enderecoChavePublica(), ConfiguracoesAtualizador.forcarUsoDeArquivosCriptografados());
        }

        /// <summary>
        /// Acts only when both encrypted contents and both path text boxes are filled. It rereads
        /// the configuration from disk, sets enterprise.certificadosPix.configurado to true and
        /// saves at once. Nothing here ever sets the flag back to false.
        /// </summary>
        private void SalvarConfiguracaoCertificadosPixConfigurados()
        {
            if (string.IsNullOrEmpty(itauCrtCriptografado) == false && string.IsNullOrEmpty(itauKeyCriptografado) == false
                && string.IsNullOrEmpty(txtCrtItau.Text) == false && string.IsNullOrEmpty(txtKeyItau.Text) == false)
            {
                this.ConfiguracoesInstalacao = new CasosDeUso.ArquivoDeConfiguracao.ObterConfiguracoes().obter(ConfiguracoesAtualizador.enderecoScriptConfiguracoes(), ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), this.senha());
                ((this.ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["certificadosPix"].Value as PSObject).Properties["configurado"].Value = true;
                CasosDeUso.ArquivoDeConfiguracao.AlterarConfiguracoes alterarConfiguracoes = new CasosDeUso.ArquivoDeConfiguracao.AlterarConfiguracoes();

                var enderecoScriptConfiguracoes = ConfiguracoesAtualizador.enderecoScriptConfiguracoes();
                alterarConfiguracoes.salvar(ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), enderecoScriptConfiguracoes, ConfiguracoesInstalacao, this.senha(), ConfiguracoesAtualizador.enderecoChavePublica(), ConfiguracoesAtualizador.forcarUsoDeArquivosCriptografados());
            }



        }

        /// <summary>
        /// After confirmation, empties the stored ApiKey and saves immediately, then clears the
        /// notice text box. Unlike BtnGerarApiKey_Click, it does not reread the file first, so it
        /// saves the ConfiguracoesInstalacao held in memory from the last load.
        /// </summary>
        private void BtnExcluirApiKey_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(" Tem certeza que deseja excluir a ApiKey atual ?", "Confirmar Exclusão", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }
            ((this.ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["tecnospeed"].Value as PSObject).Properties["apikey"].Value = "";
            CasosDeUso.ArquivoDeConfiguracao.AlterarConfiguracoes alterarConfiguracoes = new CasosDeUso.ArquivoDeConfiguracao.AlterarConfiguracoes();
            var enderecoScriptConfiguracoes = ConfiguracoesAtualizador.enderecoScriptConfiguracoes();
            alterarConfiguracoes.salvar(ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), enderecoScriptConfiguracoes, ConfiguracoesInstalacao, this.senha(), ConfiguracoesAtualizador.enderecoChavePublica(), ConfiguracoesAtualizador.forcarUsoDeArquivosCriptografados());
            this.txtApiKeyWebHookLiquidacaoBoletoTecnoSpeed.Text = "";



        }

        private void chkConfigurarApiGatewayParaColetaPreco_Copiar_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void chkUsarConexaoWSL_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void chkConfigurarApiGatewayParaPixAPrazo_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void txtHoraReprocessamentoCustoMedioOnline_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtHoraReprocessamentoCustoMedioOnline_TextChanged_1(object sender, TextChangedEventArgs e)
        {

        }

        private void txtCrt_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtHoraReprocessamentoCustoMedioOnline_TextChanged_2(object sender, TextChangedEventArgs e)
        {

        }
        /// <summary>
        /// Returns a buffer of exactly TAMANHO_PADDING_CRIPTOGRAFIA_CERT_PIX bytes: the input is
        /// copied to the start, and the rest stays zero because new byte arrays are zero-filled.
        /// For example, with a size of 8, a 3-byte input gives those 3 bytes followed by 5 zero
        /// bytes. An input of exactly that size is copied unchanged, and a larger one throws with
        /// both sizes in the message. The original length cannot be told from the result alone.
        /// </summary>
        private byte[] AplicarPaddingZero(byte[] data)
        {
            if (data.Length > TAMANHO_PADDING_CRIPTOGRAFIA_CERT_PIX)
            {
                throw new Exception(string.Format("Arquivo maior do que {0} bytes. Tamanho: {1}", TAMANHO_PADDING_CRIPTOGRAFIA_CERT_PIX, data.Length));
            }

            byte[] buffer = new byte[TAMANHO_PADDING_CRIPTOGRAFIA_CERT_PIX];
            Buffer.BlockCopy(data, 0, buffer, 0, data.Length);
            return buffer;
        }
    }
}
