/*
 * Turns the values of this WPF settings page into the saved installation configuration. The one
 * method first calls excluirArquivosCertificadoPixEnterprise, then reads every control once into
 * locals. Text is trimmed, check boxes become bool, and the api-gateway ports are parsed into int?
 * by small try/catch lambdas. Only after that does it reload the configuration into the shared
 * ConfiguracoesInstalacao field and overwrite keys in that nested PSObject tree, including two
 * entries of the api-gateway backends array found by name. The last step hands the tree to
 * AlterarConfiguracoes.salvar, with paths and the public key location taken from
 * ConfiguracoesAtualizador.
 */
using System.IO;
using System.Linq;
using System.Management.Automation.Runspaces;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using SelsaTro.CasosDeUso.ArquivoDeConfiguracao;
using SelsaTro.Util;
using Path = System.IO.Path;

namespace SelsaTro.Views
{
    public partial class TelaPadraoPage : Page
    {
        /// <summary>
        /// Reads every option on the page, reloads the installation configuration, overwrites it
        /// with the form values and saves it. Settings with no control on the page keep the values
        /// they had in the file.
        /// </summary>
        private void salvarConfiguracoes()
        {
            // This runs before any control is read or the configuration loaded, so if it throws,
            // no configuration value has been assigned yet.
            excluirArquivosCertificadoPixEnterprise();
            // The instance is created before the form is read, but nothing uses it until the final
            // salvar call at the end of the method.
            AlterarConfiguracoes alterarConfiguracoes = new AlterarConfiguracoes();
            // The branch name is written to dadosRelease.referencia.
            string nomeBranch = txtNomeBranch.Text.Trim();
            // The user name goes to acessos.banco.usuario as typed. Only the matching password,
            // read next, is passed through CriptografiaSenha.Criptografar before it is stored.
            string usuarioBanco = txtUsuarioBanco.Text.Trim();
            // PasswordBox.Password does not return null, so the null check in the assignment below
            // always passes and an empty password is still passed through
            // CriptografiaSenha.Criptografar. Trim also drops leading and trailing spaces typed as
            // part of the password.
            string senhaBanco = txtSenhaBanco.Password.Trim();
            string urlImagens = txtUrlImagens.Text.Trim();
            // This path goes to servicos.imagensProdutos.diretorioAbsolutoInstalacao. When the box
            // is empty, "c:\\inetpub\\wwwroot\\fotos" is written in its place.
            string caminhoBaseImagens = txtCaminhoBaseImagens.Text.Trim();
            // This is written to acessos.banco.host, alongside the database name, user and
            // encrypted password from the neighbouring boxes.
            string hostBanco = txtHostBanco.Text.Trim();
            // This is written to acessos.banco.nomeBanco. It is a different key from
            // monitorWMS.banco.nome, which gets its value from its own box further down.
            string nomeBanco = txtNomeBanco.Text.Trim();
            // This goes to the top-level enderecos section as ipHost, next to urlImagensProdutos
            // rather than under any service.
            string enderecoIpHost = txtEnderecoIpServidorAplicacao.Text.Trim();
            // This is stored in acessos.usuarioAdministrador.usuario, with the password from the
            // next box encrypted beside it.
            string usuarioSistema = txtUsuarioSistema.Text.Trim();
            // Same rule as the database password: the value is trimmed and encrypted even when
            // empty.
            string senhaSistema = txtSenhaSistema.Password.Trim();
            // GetValueOrDefault maps an indeterminate (null) check box to false, and every flag on
            // this page is read the same way.
            bool logsPerformance = chkAtivarLogsPerformance.IsChecked.GetValueOrDefault();
            // Unlike most flags, this one is written to a top-level key, fazerBackupGalraroWeb,
            // and not to a configurar key inside a section.
            bool realizarBackupGalraroWeb = chkAtivarBackupGalraroWeb.IsChecked.GetValueOrDefault();
            // This becomes centralDeCadastros.configurar. The version, host and https values of
            // that section are saved whatever this flag is.
            bool configurarCentralDeCadastros = chkConfigurarCentralDeCadastros.IsChecked.GetValueOrDefault();
            // This text goes to centralDeCadastros.versao. The save uses the value of this
            // variable as it stands after the read of the same box further down.
            string versaoCentralDeCadastros = txtVersaoCentralDeCadastros.Text.Trim();
            // This flag and the version below are written under centralDeCadastros.storybook, one
            // level deeper than the main version.
            bool configurarStorybookCentralDeCadastros = chkConfigurarStorybookCentralDeCadastros.IsChecked.GetValueOrDefault();
            string versaoStorybookCentralDeCadastros = txtVersaoStorybookCentralDeCadastros.Text.Trim();
            // This becomes fensaRa.configurar. The two version boxes that follow fill the separate
            // keys versaoSrvcusto and versao of that section.
            bool configurarFensaRa = chkConfigurarFensaRa.IsChecked.GetValueOrDefault();
            string versaoSrvcustoFensaRa = txtVersaoSrvcustoFensaRa.Text.Trim();
            string versaoFensaRa = txtVersaoFensaRa.Text.Trim();
            // Besides enterprise.configurar, this flag also switches on
            // enterprise.renderizador.configurar through the OR with
            // configurarCentralDeRelatorios.
            bool configurarEnterprise = chkConfigurarEnterprise.IsChecked.GetValueOrDefault();
            // The version is nested one level down, at enterprise.imagem.versao, not directly
            // under enterprise.
            string versaoEnterprise = txtVersaoEnterprise.Text.Trim();
            // Only servicos.orcamentoWeb.configurar comes from this box. The configurarHttps key
            // of the same service follows chkConfigurarSitesComHttps.
            bool configurarOrcWeb = chkConfigurarOrcWeb.IsChecked.GetValueOrDefault();
            // This becomes servicos.rest.configurar. The hostEnterprise, portaEnterprise and
            // configurarHttps keys of that service come from other controls.
            bool configurarRest = chkConfigurarRest.IsChecked.GetValueOrDefault();
            // Each of these service flags is written to servicos.<name>.configurar and changes no
            // other key of that service.
            bool configurarAuthServer = chkConfigurarAuthServer.IsChecked.GetValueOrDefault();
            bool configurarSegurancaWeb = chkConfigurarSegurancaWeb.IsChecked.GetValueOrDefault();
            bool configurarCarrinhoDeCompra = chkConfigurarCarrinhoDeCompra.IsChecked.GetValueOrDefault();
            bool configurarFinanceiro = chkConfigurarFinanceiro.IsChecked.GetValueOrDefault();
            bool configurarOrdemDeCompra = chkConfigurarOrdemDeCompra.IsChecked.GetValueOrDefault();
            bool configurarLiberarPendencia = chkConfigurarLiberarPendencia.IsChecked.GetValueOrDefault();
            // Despite the name, this flag and the next version are saved under
            // servicos.orcamentoWeb.storybook.
            bool configurarStorybookVendas = chkConfigurarStorybookVendas.IsChecked.GetValueOrDefault();
            string versaoStorybookVendas = txtVersaoStorybookVendas.Text.Trim();
            // This is written to dadosRelease.clonarRepositorio, which sits in the same section as
            // the branch name stored in dadosRelease.referencia.
            bool baixarReleaseWeb = chkBaixarReleaseWeb.IsChecked.GetValueOrDefault();
            // This is saved as servicos.imagensProdutos.configurar. The URL and base path read
            // above are saved whether or not it is checked.
            bool configurarImagensProdutos = chkConfigurarImagensProdutos.IsChecked.GetValueOrDefault();
            // This is written to servicos.resourceServer.configurar. No other resourceServer key
            // is changed by this page.
            bool configurarResourceServer = chkConfigurarResourceServer.IsChecked.GetValueOrDefault();
            // The text of txtApiKeyWebHookLiquidacaoBoletoTecnoSpeed is what ends up in
            // enterprise.neocredit.urlWebhook. No check is made that it is a URL.
            string urlWebhookNeocredit = txtApiKeyWebHookLiquidacaoBoletoTecnoSpeed.Text.Trim();
            // This is written to monitorWMS.configurar. All the WMS database and API values below
            // are written whether or not it is checked.
            bool configurarMonitorWMS = chkConfigurarMonitorWMS.IsChecked.GetValueOrDefault();
            // This value is written to monitorWMS.referencia; that section has no "versao" key.
            string versaoMonitorWMS = txtVersaoMonitorWMS.Text.Trim();
            // This goes to monitorWMS.banco.nome, and the next three boxes fill usuario, senha and
            // host of the same nested object.
            string nomeBancoWMS = txtNomeBancoWMS.Text.Trim();
            string usuarioBancoWMS = txtUsuarioBancoWMS.Text.Trim();
            // Unlike the main database password, this value is stored trimmed but without a call
            // to CriptografiaSenha.Criptografar.
            string senhaBancoWMS = txtSenhaBancoWMS.Password.Trim();
            string hostBancoWMS = txtHostBancoWMS.Text.Trim();
            string enderecoHostRestMonitorWms = txtEnderecoHostRestMonitorWMS.Text.Trim();
            string portaRestMonitorWms = txtPortaRestMonitorWMS.Text.Trim();
            // These credentials fill monitorWMS.apiRest.usuario and senha. The password is written
            // as typed, after trimming.
            string usuarioApiRestMonitorWms = txtUsuarioApiRestMonitorWMS.Text.Trim();
            string senhaApiRestMonitorWms = txtSenhaApiRestMonitorWMS.Password.Trim();
            string enderecoHostApiEnterprise = txtEnderecoHostApiEnterpriseMonitorWMS.Text.Trim();
            // This is saved as microkafka.configurar. The two version boxes that follow fill
            // versaoMicrokafka and versaoConfigurarMicrokafka in that section.
            bool configurarMicrokafka = chkConfigurarMicroKafka.IsChecked.GetValueOrDefault();
            string versaoMicrokafka = txtVersaoMicrokafka.Text.Trim();
            string versaoConfigurarMicrokafka = txtVersaoConfigurarMicrokafka.Text.Trim();
            // This becomes monitorFreteRapido.configurar. The version is nested at
            // monitorFreteRapido.imagem.versao.
            bool configurarMonitorFreteRapido = chkConfigurarMonitorFreteRapido.IsChecked.GetValueOrDefault();
            string versaoMonitorFreteRapido = txtVersaoMonitorFreteRapido.Text.Trim();
            string hostFreteRapido = txtHostFreteRapido.Text.Trim();
            string portaFreteRapido = txtPortaFreteRapido.Text.Trim();
            // This is stored as monitorFreteRapido.enderecoHostKafka, with no scheme or port
            // added.
            string hostMicroKafkaMonitorFreteRapido = txtHostMicrokafkaMonitorFreteRapido.Text.Trim();
            bool apiMonitorFreteRapidoEhHttps = chkApiMonitorFreteRapidoEhHTTPS.IsChecked.GetValueOrDefault();
            // This becomes enterprise.eventHandler.configurar, and the host below goes to
            // enterprise.eventHandler.hostMicrokafka.
            bool configurarEventHandlerEnterprise = chkAtivarEventHandlerEnterprise.IsChecked.GetValueOrDefault();
            string hostMicrokafkaEnterpriseEventHandler = txtHostMicrokafkaEnterpriseEventHandler.Text.Trim();
            // This becomes orcamentoWebLoadBalancerAWS.configurar. The DNS names, AWS credentials
            // and S3 values are saved whatever its state.
            bool configurarLBVendas = chkConfigurarLBVendas.IsChecked.GetValueOrDefault();
            // Each load balancer DNS name is subdomain + "." + this domain, so "vendas" and
            // "example.com" give "vendas.example.com". If either part is empty, the name is stored
            // as an empty string rather than a partial name.
            string LBVendasDominioEmpresa = txtLBVendasDominioEmpresa.Text.Trim();
            // This subdomain produces enderecoDnsOrcamentoWeb, the next one enderecoDnsRest, and
            // the third enderecoDnsSegurancaWeb. All three share the one domain box.
            string LBVendasSubominioVendas = txtLBVendasSubominioVendas.Text.Trim();
            string LBVendasSubominioRest = txtLBVendasSubominioRest.Text.Trim();
            string LBVendasSubdominioSegurancaWeb = txtLBVendasSubdominioSegurancaWeb.Text.Trim();
            // The key is written to awsKey as typed. The secret on the next line comes from a
            // PasswordBox and is stored trimmed but not encrypted.
            string LBVendasAWSKey = txtLBVendasAWSKey.Text.Trim();
            string LBVendasAWSSecret = txtLBVendasAWSSecret.Password.Trim();
            // Bucket and region fill orcamentoWebLoadBalancerAWS.s3Imagens.bucket and regiao.
            string LBVendasS3NomeBucket = txtLBVendasS3NomeBucket.Text.Trim();
            string LBVendasS3Regiao = txtLBVendasS3Regiao.Text.Trim();
            // This one check box drives certificado.configurar and configurarHttps of
            // orcamentoWeb, rest, segurancaWeb and imagensProdutos, so those five flags are always
            // saved with the same value.
            bool configurarSitesComHttps = chkConfigurarSitesComHttps.IsChecked.GetValueOrDefault();
            // This becomes whatsappBot.configurar. The version, hosts, credentials and log
            // directory below are written whatever its state.
            bool configurarWhatsappBot = chkConfigurarWhatsappBot.IsChecked.GetValueOrDefault();
            string versaoWhatsappBot = txtVersaoWhatsappBot.Text.Trim();
            // This host goes to whatsappBot.microkafka.host. The next four boxes fill
            // whatsappBot.apiEnterprise host, porta, usuario and senha.
            string hostMicrokafkaWhatsappBot = txtHostMicrokafkaWhatsappBot.Text.Trim();
            string hostApiEnterpriseWhatsappBot = txtHostApiEnterpriseWhatsappBot.Text.Trim();
            // This port stays a string, as with the other non-gateway ports on this page.
            string portaApiEnterpriseWhatsappBot = txtPortaApiEnterpriseWhatsappBot.Text.Trim();
            string usuarioApiEnterpriseWhatsappBot = txtUsuarioApiEnterpriseWhatsappBot.Text.Trim();
            // The API password is written as typed, after trimming, with no encryption step.
            string senhaApiEnterpriseWhatsappBot = txtSenhaApiEnterpriseWhatsappBot.Password.Trim();
            // This is saved as whatsappBot.diretorioLogs with no check that the directory exists.
            string diretorioLogsWhatsappBot = txtDiretorioLogsWhatsappBot.Text.Trim();
            // This is null when nothing is selected or when the item's Content is not a string,
            // and the null is written as is. The same holds for the interface combo on the next
            // line.
            string navegadorWhatsappBot = (cmbNavegadorWhatsappBot.SelectedItem as ComboBoxItem)?.Content as string;
            string interfaceWhatsappBot = (cmbInterfaceWhatsappBot.SelectedItem as ComboBoxItem)?.Content as string;
            // These two values go to servicos.rest.hostEnterprise and portaEnterprise. They are
            // separate from the "ApiEnterprise" backend host and port of the api-gateway section,
            // which come from their own boxes.
            string enderecoIpServidorApiEnterprise = txtEnderecoIpServidorApiEnterprise.Text.Trim();
            string portaServidorApiEnterprise = txtPortaServidorApiEnterprise.Text.Trim();
            // This host goes to centralDeCadastros.hostEnterprise, and the next box decides
            // centralDeCadastros.https.
            string hostEnterpriseCentralDeCadastros = txtHostEnterpriseCentralDeCadastros.Text.Trim();
            bool usaHttpsCentralDeCadastros = chkHostEnterpriseCentralDeCadastrosUsaHttps.IsChecked.GetValueOrDefault();
            versaoCentralDeCadastros = txtVersaoCentralDeCadastros.Text.Trim();
            // When unchecked, the Linux text boxes are not read at all. host, usuario, senha and
            // tipoConexao get the placeholders "HOST", "USUARIO", "SENHA" and "NAO_DEFINIDO", and
            // Docker image cleanup is saved as false. When checked, the password is encrypted and
            // tipoConexao is "WSL" or "SSH" depending on chkUsarConexaoWSL.
            bool configurarLinux = chkConfigurarServidorLinux.IsChecked.GetValueOrDefault();
            // This becomes intercompany.configurar. The host and version below are saved as
            // intercompany.hostEnterprise and intercompany.versao.
            bool configurarIntercompany = chkConfigurarIntecompany.IsChecked.GetValueOrDefault();
            string hostEnterpriseIntercompany = txtHostEnterpriseInterCompany.Text.Trim();
            string versaoIntercompany = txtVersaoIntercompany.Text.Trim();
            // This flag and the version after it are written under intercompany.storybook.
            bool configurarStorybookIntercompany = chkConfigurarStorybookIntercompany.IsChecked.GetValueOrDefault();
            string versaoStorybookIntercompany = txtVersaoStorybookIntercompany.Text.Trim();
            // This becomes coletaPrecos.configurar. The host below goes to
            // coletaPrecos.gateway.host.
            bool configurarColetaDePreco = chkConfigurarColetaDePreco.IsChecked.GetValueOrDefault();
            string hostColetaDePreco = txtHostApiGatewayColetaDePreco.Text.Trim();
            // This gateway port is saved as the trimmed text without parsing, unlike the int?
            // ports of the api-gateway section.
            string portaColetaDePreco = txtPortaApiGatewayColetaDePreco.Text.Trim();
            // This is api-gateway.mtls.configurar. The server name read from txtNomeServidormTLS
            // at save time goes to mtls.nomeServidor.
            bool configurarmTLSApiGateway = chkConfigurarmTLSApiGateway.IsChecked.GetValueOrDefault();
            // This is saved as api-gateway.configurarParaPixAPrazo, next to the other
            // configurarPara flags of that section.
            bool configurarApiGatewayParaPixAPrazo = chkConfigurarApiGatewayParaPixAPrazo.IsChecked.GetValueOrDefault();
            // Only the text of these boxes is stored, as mtls.certificados.enderecoKey and
            // enderecoCrt. No file is opened or checked here.
            string certificadomTLSKEY = txtKeymTLS.Text.Trim();
            string certificadomTLSCRT = txtCrtmTLS.Text.Trim();
            // The user and the password fill coletaPrecos.usuario and senha directly. The password
            // is not encrypted.
            string usuarioColetaPreco = txtUsuarioColetaPreco.Text.Trim();
            string senhaColetaPreco = txtSenhaColetaPreco.Password.Trim();
            // The version goes to coletaPrecos.versao. The storybook flag and version below go
            // under coletaPrecos.storybook.
            string versaoColetaDePreco = txtVersaoColetaDePreco.Text.Trim();
            bool configurarStorybookColetaDePreco = chkConfigurarStorybookColetaDePreco.IsChecked.GetValueOrDefault();
            string versaoStorybookColetaDePreco = txtVersaoStorybookColetaDePreco.Text.Trim();
            // This is coletaPrecos.agenda.ativar. The hour below is saved as
            // coletaPrecos.agenda.hora whatever this flag is.
            bool ativarAgendamentoPeriodicoColetaPreco = chkAtivarAgendamentoPeriodicoColetaPreco.IsChecked.GetValueOrDefault();
            // The hour is saved exactly as typed, with no format check.
            string horaAgendamentoColetaPreco = txtHoraAgendamentoColetaPreco.Text.Trim();
            // This is api-gateway.configurar. The parsed port below is written beside it as
            // api-gateway.porta.
            bool configurarApiGateway = chkConfigurarApiGateway.IsChecked.GetValueOrDefault();
            // Empty or non-numeric text, or a number beyond int range, becomes null instead of
            // failing the save. For example, "8080" gives 8080, while "" and "80a" give null.
            // Gateway ports are stored as int?, while the ports of the other services on this page
            // are stored as the trimmed strings.
            int? portaApiGateway = txtPortaApiGateway.Text.Trim().Pipe(x => { try { return int.Parse(x); } catch { return (int?) null; }});
            // These three flags and the Pix flag read earlier fill the configurarPara keys of
            // api-gateway independently. No combination is enforced.
            bool configurarApiGatewayParaPesquisaProduto = chkConfigurarApiGatewayParaPesquisaProduto.IsChecked.GetValueOrDefault();
            bool configurarApiGatewayParaColetaPrecos = chkConfigurarApiGatewayParaColetaPreco.IsChecked.GetValueOrDefault();
            bool configurarApiGatewayParaLiquidacaoAutomaticaBoleto = chkConfigurarApiGatewayParaLiquidacaoAutomaticaBoleto.IsChecked.GetValueOrDefault();
            // This host is written to the "host" of the "ApiEnterprise" backend. That happens only
            // after obterBackend finds that entry near the end of the method.
            string hostApiEnterpriseGateway = txtHostApiEnterpriseApiGateway.Text.Trim();
            // Same parsing rule as the gateway port. The result becomes the "porta" of the
            // "ApiEnterprise" backend, and it is null when the box is empty or not a valid int.
            var portaApiEnterpriseGateway = txtPortaApiEnterpriseApiGateway.Text.Trim().Pipe(x =>
            {
                // Parsing is wrapped in try/catch so that bad port text yields null instead of
                // ending the save.
                try
                {
                    // int.Parse follows the current culture and accepts a leading sign, so "-1"
                    // gives -1. The port range is not checked.
                    return int.Parse(x);
                }
                catch
                {
                    // The cast gives the lambda the type int?, so that Pipe returns a nullable
                    // port rather than an int.
                    return (int?) null;
                }
            });
            // Same rule, for the "porta" of the "Rest" backend.
            var portaRestGateway = txtPortaRestApiGateway.Text.Trim().Pipe(x =>
            {
                // Same try/catch shape as for the ApiEnterprise port, so a bad value here also
                // becomes null instead of failing the save.
                try
                {
                    // As above, any text int.Parse accepts is kept, including 0 and negative
                    // numbers.
                    return int.Parse(x);
                }
                catch
                {
                    // The bare catch takes every exception from int.Parse, overflow included, and
                    // maps it to null.
                    return (int?) null;
                }
            });
            // This host is written to the "Rest" backend entry once obterBackend("Rest") has
            // located it.
            string hostRestGateway = txtHostRestApiGateway.Text.Trim();
            // This is pesquisaProduto.configurar. The host and port below go to
            // pesquisaProduto.api-gateway.host and porta.
            bool configurarPesquisaProduto = chkConfigurPesquisaProduto.IsChecked.GetValueOrDefault();
            var hostApiGatewayPesquisaProduto = txtHostApiGatewayPesquisaProduto.Text.Trim();
            // This port stays a string, while api-gateway.porta is stored as int?.
            var portaApiGatewayPesquisaProduto = txtPortaApiGatewayPesquisaProduto.Text.Trim();
            // The version goes to pesquisaProduto.versao. The storybook flag and version after it
            // fill pesquisaProduto.storybook.
            var versaoPesquisaProduto = txtVersaoPesquisaDeProduto.Text.Trim();
            bool configurarStorybookPesquisaProduto = chkConfigurarStorybookPesquisaDeProduto.IsChecked.GetValueOrDefault();
            var versaoStorybookPesquisaProduto = txtVersaoStorybookPesquisaDeProduto.Text.Trim();
            // enterprise.renderizador.configurar is saved as this flag OR configurarEnterprise, so
            // selecting either one turns the renderer on.
            bool configurarCentralDeRelatorios = chkConfigurarCentralDeRelatorios.IsChecked.GetValueOrDefault();
            // The host and port go to centralDeRelatorios.enterprise.host and porta. The next pair
            // fills centralDeRelatorios.rest.host and porta.
            string hostEnterpriseCentralDeRelatorios = txtHostEnterpriseCentralDeRelatorios.Text.Trim();
            string portaEnterpriseCentralDeRelatorios = txtPortaEnterpriseCentralDeRelatorios.Text.Trim();
            string hostRestLegadoCentralDeRelatorios = txtHostRestLegadoCentralDeRelatorios.Text.Trim();
            string portaRestLegadoCentralDeRelatorios = txtPortaRestLegadoCentralDeRelatorios.Text.Trim();
            // This version goes to centralDeRelatorios.versao. The storybook pair below fills
            // centralDeRelatorios.storybook.
            string versaoCentralDeRelatorios = txtVersaoCentralDeRelatorios.Text.Trim();
            bool configurarStorybookCentralDeRelatorios = chkConfigurarStorybookCentralDeRelatorios.IsChecked.GetValueOrDefault();
            string versaoStorybookCentralDeRelatorios = txtVersaoStorybookCentralDeRelatorios.Text.Trim();
            // This becomes cassini.configurar. The day count below is written to
            // cassini.numeroDeDiasDeLogs whatever this flag is.
            var configurarCassini = chkConfigurarCassini.IsChecked.GetValueOrDefault();
            // Invoked at once. Empty or non-numeric text, or an overflow, falls back to 10 days.
            // The parsed value is not range-checked, so "-5" is stored as -5 and "0" as 0.
            var numeroDeDiasLogsCassini = new Func<int>(() =>
            {
                // The try wraps the parse, so a bad day count cannot stop the save.
                try
                {
                    // Pipe hands the trimmed text to int.Parse, so "30" gives 30 and " 15 " gives
                    // 15.
                    return txtNumeroDiasLogsCassini.Text.Trim().Pipe(int.Parse);
                }
                catch (Exception)
                {
                    // catch (Exception) covers both FormatException and OverflowException, so
                    // "abc" and "99999999999" both give 10.
                    return 10;
                }
            })();
            // This reads chkConfigurarLorlaVoApi, and its value is what the save writes to
            // lorlaVo.configurarApi.
            var configurarLorlaVo = chkConfigurarLorlaVoApi.IsChecked.GetValueOrDefault();
            var configurarLorlaVoApi = chkConfigurarLorlaVo.IsChecked.GetValueOrDefault();
            // This text is saved as lorlaVo.versao, next to the tipo taken from the combo box
            // below.
            var versaoLorlaVo = txtVersaoLorlaVo.Text.Trim();
            // The type comes from the item's Tag, not its displayed Content, and is null when
            // nothing is selected. lorlaVo.configurar below comes from whether any item is
            // selected, not from a check box.
            var valorTipoLorlaVo = (cmbLorlaVo.SelectedItem as ComboBoxItem)?.Tag as string;

            // This only takes effect when chkConfigurarServidorLinux is checked; otherwise
            // limpezaImagensDocker.configurar is written as false.
            var configurarLimpezaDeImagensDocker =
                chkConfigurarLimpezaImagensDocker.IsChecked.GetValueOrDefault();
            // An empty token is replaced by the placeholder "TOKEN_ACESSO_LOGS", so
            // enterprise.tokenAcessoLogs is never saved empty.
            var tokenAcessoLogsEnteprise = txtTokenAcessoLogsEnteprise.Password.Trim().Pipe(token => string.IsNullOrEmpty(token) ? "TOKEN_ACESSO_LOGS" : token);
            // The configuration is reloaded here, after every control has been read, and the form
            // values are written over this fresh copy; any key not set below keeps its stored
            // value. Every path below assumes this exact nesting. A missing property makes
            // Properties[...] return null, and a node that is not a PSObject becomes null through
            // "as"; either way the assignment throws NullReferenceException.
            ConfiguracoesInstalacao = new ObterConfiguracoes().obter(ConfiguracoesAtualizador.enderecoScriptConfiguracoes(), ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), senha());

            ((ConfiguracoesInstalacao.Properties["dadosRelease"].Value as PSObject).Properties["referencia"]).Value = nomeBranch;
            ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["host"].Value = hostBanco;
            ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["nomeBanco"].Value = nomeBanco;
            ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["usuario"].Value = usuarioBanco;
            ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["senha"].Value = senhaBanco != null ? senhaBanco.Pipe(CriptografiaSenha.Criptografar) : null;
            ((ConfiguracoesInstalacao.Properties["enderecos"].Value as PSObject).Properties["urlImagensProdutos"]).Value = urlImagens == "" ? "http://localhost/fotos/" : urlImagens;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["imagensProdutos"].Value as PSObject).Properties["diretorioAbsolutoInstalacao"].Value = caminhoBaseImagens == "" ? "c:\\inetpub\\wwwroot\\fotos" : caminhoBaseImagens;
            ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["usuarioAdministrador"].Value as PSObject).Properties["usuario"].Value = usuarioSistema;
            ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["usuarioAdministrador"].Value as PSObject).Properties["senha"].Value = senhaSistema != null ? senhaSistema.Pipe(CriptografiaSenha.Criptografar) : null;
            ((ConfiguracoesInstalacao.Properties["enderecos"].Value as PSObject).Properties["ipHost"]).Value = enderecoIpHost;
            ((ConfiguracoesInstalacao.Properties["fazerBackupGalraroWeb"])).Value =
                realizarBackupGalraroWeb;
            ((ConfiguracoesInstalacao.Properties["performance"].Value as PSObject).Properties["ativarLogs"].Value) = logsPerformance;
            ((ConfiguracoesInstalacao.Properties["centralDeCadastros"].Value as PSObject).Properties["configurar"].Value) = configurarCentralDeCadastros;
            ((ConfiguracoesInstalacao.Properties["centralDeCadastros"].Value as PSObject).Properties["versao"].Value) = versaoCentralDeCadastros;
            ((ConfiguracoesInstalacao.Properties["centralDeCadastros"].Value as PSObject).Properties["hostEnterprise"].Value) = hostEnterpriseCentralDeCadastros;
            ((ConfiguracoesInstalacao.Properties["centralDeCadastros"].Value as PSObject).Properties["https"].Value) = usaHttpsCentralDeCadastros;
            ((ConfiguracoesInstalacao.Properties["centralDeCadastros"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["configurar"].Value = configurarStorybookCentralDeCadastros;
            ((ConfiguracoesInstalacao.Properties["centralDeCadastros"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["versao"].Value = versaoStorybookCentralDeCadastros;
            ((ConfiguracoesInstalacao.Properties["fensaRa"].Value as PSObject).Properties["configurar"].Value) = configurarFensaRa;
            ((ConfiguracoesInstalacao.Properties["fensaRa"].Value as PSObject).Properties["versaoSrvcusto"].Value) = versaoSrvcustoFensaRa;
            ((ConfiguracoesInstalacao.Properties["fensaRa"].Value as PSObject).Properties["versao"].Value) = versaoFensaRa;
            ((ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["configurar"].Value) = configurarEnterprise;
            ((ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["imagem"].Value as PSObject).Properties["versao"].Value = versaoEnterprise;
            ((ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["reprocessamentoCustoMedioOnline"].Value as PSObject).Properties["ativar"].Value = chkAtivarReprocesamentoCustoMedioOnline.IsChecked.GetValueOrDefault();
            ((ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["reprocessamentoCustoMedioOnline"].Value as PSObject).Properties["hora"].Value = txtHoraReprocessamentoCustoMedioOnline.Text.Trim();
            ((ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["reprocessamentoCustoMedioOnline"].Value as PSObject).Properties["minuto"].Value = txtMinutoReprocessamentoCustoMedioOnline.Text.Trim();
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["orcamentoWeb"].Value as PSObject).Properties["configurar"].Value = configurarOrcWeb;
            (((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["orcamentoWeb"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["configurar"].Value = configurarStorybookVendas;
            (((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["orcamentoWeb"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["versao"].Value = versaoStorybookVendas;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["rest"].Value as PSObject).Properties["configurar"].Value = configurarRest;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["authServer"].Value as PSObject).Properties["configurar"].Value = configurarAuthServer;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["segurancaWeb"].Value as PSObject).Properties["configurar"].Value = configurarSegurancaWeb;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["carrinhoDeCompra"].Value as PSObject).Properties["configurar"].Value = configurarCarrinhoDeCompra;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["financeiro"].Value as PSObject).Properties["configurar"].Value = configurarFinanceiro;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["ordemDeCompra"].Value as PSObject).Properties["configurar"].Value = configurarOrdemDeCompra;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["liberarPendencia"].Value as PSObject).Properties["configurar"].Value = configurarLiberarPendencia;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["imagensProdutos"].Value as PSObject).Properties["configurar"].Value = configurarImagensProdutos;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["resourceServer"].Value as PSObject).Properties["configurar"].Value = configurarResourceServer;
            ((ConfiguracoesInstalacao.Properties["dadosRelease"]).Value as PSObject).Properties["clonarRepositorio"].Value = baixarReleaseWeb == true;
            ((ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["neocredit"].Value as PSObject).Properties["urlWebhook"].Value = urlWebhookNeocredit;
            ((ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["eventHandler"].Value as PSObject).Properties["configurar"].Value = configurarEventHandlerEnterprise;
            ((ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["eventHandler"].Value as PSObject).Properties["hostMicrokafka"].Value = hostMicrokafkaEnterpriseEventHandler;
            ((ConfiguracoesInstalacao.Properties["monitorWMS"].Value as PSObject).Properties["configurar"].Value) = configurarMonitorWMS;
            ((ConfiguracoesInstalacao.Properties["monitorWMS"].Value as PSObject).Properties["referencia"].Value) = versaoMonitorWMS;
            ((ConfiguracoesInstalacao.Properties["monitorWMS"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["usuario"].Value = usuarioBancoWMS;
            ((ConfiguracoesInstalacao.Properties["monitorWMS"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["senha"].Value = senhaBancoWMS;
            ((ConfiguracoesInstalacao.Properties["monitorWMS"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["nome"].Value = nomeBancoWMS;
            ((ConfiguracoesInstalacao.Properties["monitorWMS"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["host"].Value = hostBancoWMS;
            ((ConfiguracoesInstalacao.Properties["monitorWMS"].Value as PSObject).Properties["apiRest"].Value as PSObject).Properties["endereco"].Value = "http://" + enderecoHostRestMonitorWms + ":" + portaRestMonitorWms + "/api/";
            ((ConfiguracoesInstalacao.Properties["monitorWMS"].Value as PSObject).Properties["apiRest"].Value as PSObject).Properties["usuario"].Value = usuarioApiRestMonitorWms;
            ((ConfiguracoesInstalacao.Properties["monitorWMS"].Value as PSObject).Properties["apiRest"].Value as PSObject).Properties["senha"].Value = senhaApiRestMonitorWms;
            ((ConfiguracoesInstalacao.Properties["monitorWMS"].Value as PSObject).Properties["apiEnterprise"].Value as PSObject).Properties["endereco"].Value = "http://" + enderecoHostApiEnterprise + ":9988/api/";
            ((ConfiguracoesInstalacao.Properties["monitorFreteRapido"].Value as PSObject).Properties["configurar"].Value) = configurarMonitorFreteRapido;
            ((ConfiguracoesInstalacao.Properties["monitorFreteRapido"].Value as PSObject).Properties["imagem"].Value as PSObject).Properties["versao"].Value = versaoMonitorFreteRapido;
            ((ConfiguracoesInstalacao.Properties["monitorFreteRapido"].Value as PSObject).Properties["enderecoApi"].Value) = (apiMonitorFreteRapidoEhHttps ? "https://" : "http://") + hostFreteRapido + ":" + portaFreteRapido;
            ((ConfiguracoesInstalacao.Properties["monitorFreteRapido"].Value as PSObject).Properties["enderecoHostKafka"].Value) = hostMicroKafkaMonitorFreteRapido;
            ((ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"].Value as PSObject).Properties["configurar"].Value) = configurarLBVendas;
            ((ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"].Value as PSObject).Properties["enderecoDnsOrcamentoWeb"].Value) =
                string.IsNullOrEmpty(LBVendasSubominioVendas) || string.IsNullOrEmpty(LBVendasDominioEmpresa) ? "" : LBVendasSubominioVendas + "." + LBVendasDominioEmpresa;
            ((ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"].Value as PSObject).Properties["enderecoDnsRest"].Value) =
                string.IsNullOrEmpty(LBVendasSubominioRest) || string.IsNullOrEmpty(LBVendasDominioEmpresa) ? "" : LBVendasSubominioRest + "." + LBVendasDominioEmpresa;
            ((ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"].Value as PSObject).Properties["enderecoDnsSegurancaWeb"].Value) =
                string.IsNullOrEmpty(LBVendasSubdominioSegurancaWeb) || string.IsNullOrEmpty(LBVendasDominioEmpresa) ? "" : LBVendasSubdominioSegurancaWeb + "." + LBVendasDominioEmpresa;
            ((ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"].Value as PSObject).Properties["awsKey"].Value) = LBVendasAWSKey;
            ((ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"].Value as PSObject).Properties["awsSecret"].Value) = LBVendasAWSSecret;
            ((ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"].Value as PSObject).Properties["s3Imagens"].Value as PSObject).Properties["bucket"].Value = LBVendasS3NomeBucket;
            ((ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"].Value as PSObject).Properties["s3Imagens"].Value as PSObject).Properties["regiao"].Value = LBVendasS3Regiao;
            ((ConfiguracoesInstalacao.Properties["microkafka"].Value as PSObject).Properties["configurar"].Value) = configurarMicrokafka;
            ((ConfiguracoesInstalacao.Properties["microkafka"].Value as PSObject).Properties["versaoMicrokafka"].Value) = versaoMicrokafka ?? "";
            ((ConfiguracoesInstalacao.Properties["microkafka"].Value as PSObject).Properties["versaoConfigurarMicrokafka"].Value) = versaoConfigurarMicrokafka ?? "";
            ((ConfiguracoesInstalacao.Properties["certificado"].Value as PSObject).Properties["configurar"].Value) = configurarSitesComHttps;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["orcamentoWeb"].Value as PSObject).Properties["configurarHttps"].Value = configurarSitesComHttps;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["rest"].Value as PSObject).Properties["configurarHttps"].Value = configurarSitesComHttps;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["segurancaWeb"].Value as PSObject).Properties["configurarHttps"].Value = configurarSitesComHttps;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["imagensProdutos"].Value as PSObject).Properties["configurarHttps"].Value = configurarSitesComHttps;
            ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["configurar"].Value) = configurarWhatsappBot;
            ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["versao"].Value) = versaoWhatsappBot;
            ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["microkafka"].Value as PSObject).Properties["host"].Value = hostMicrokafkaWhatsappBot;
            ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["apiEnterprise"].Value as PSObject).Properties["host"].Value = hostApiEnterpriseWhatsappBot;
            ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["apiEnterprise"].Value as PSObject).Properties["porta"].Value = portaApiEnterpriseWhatsappBot;
            ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["apiEnterprise"].Value as PSObject).Properties["usuario"].Value = usuarioApiEnterpriseWhatsappBot;
            ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["apiEnterprise"].Value as PSObject).Properties["senha"].Value = senhaApiEnterpriseWhatsappBot;
            ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["diretorioLogs"].Value) = diretorioLogsWhatsappBot;
            ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["navegador"].Value) = navegadorWhatsappBot;
            ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["interface"].Value) = interfaceWhatsappBot;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["rest"].Value as PSObject).Properties["hostEnterprise"].Value = enderecoIpServidorApiEnterprise;
            ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["rest"].Value as PSObject).Properties["portaEnterprise"].Value = portaServidorApiEnterprise;
            ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["servidorLinux"].Value as PSObject).Properties["configurar"].Value = configurarLinux;
            ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["servidorLinux"].Value as PSObject).Properties["host"].Value = !configurarLinux ? "HOST" : txtHostSevidorLinux.Text.Trim();
            ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["servidorLinux"].Value as PSObject).Properties["usuario"].Value = !configurarLinux ? "USUARIO" : txtUsuarioServidorLinux.Text.Trim();
            ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["servidorLinux"].Value as PSObject).Properties["senha"].Value = !configurarLinux ? "SENHA" : txtSenhaServidorLinux.Password.Trim().Pipe(CriptografiaSenha.Criptografar);
            ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["servidorLinux"].Value as PSObject).Properties["tipoConexao"].Value = !configurarLinux ? "NAO_DEFINIDO" : (chkUsarConexaoWSL.IsChecked.GetValueOrDefault() ? "WSL" : "SSH");
            (((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["servidorLinux"].Value as PSObject).Properties["limpezaImagensDocker"].Value as PSObject).Properties["configurar"].Value = !configurarLinux ? false : configurarLimpezaDeImagensDocker;
            ((ConfiguracoesInstalacao.Properties["cassini"].Value as PSObject).Properties["numeroDeDiasDeLogs"]).Value = numeroDeDiasLogsCassini;
            (ConfiguracoesInstalacao.Properties["intercompany"].Value as PSObject).Properties["configurar"].Value = configurarIntercompany;
            (ConfiguracoesInstalacao.Properties["intercompany"].Value as PSObject).Properties["versao"].Value = versaoIntercompany;
            (ConfiguracoesInstalacao.Properties["intercompany"].Value as PSObject).Properties["hostEnterprise"].Value = hostEnterpriseIntercompany;
            ((ConfiguracoesInstalacao.Properties["intercompany"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["configurar"].Value = configurarStorybookIntercompany;
            ((ConfiguracoesInstalacao.Properties["intercompany"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["versao"].Value = versaoStorybookIntercompany;
            (ConfiguracoesInstalacao.Properties["coletaPrecos"].Value as PSObject).Properties["configurar"].Value = configurarColetaDePreco;
            ((ConfiguracoesInstalacao.Properties["coletaPrecos"].Value as PSObject).Properties["gateway"].Value as PSObject).Properties["host"].Value = hostColetaDePreco;
            ((ConfiguracoesInstalacao.Properties["coletaPrecos"].Value as PSObject).Properties["gateway"].Value as PSObject).Properties["porta"].Value = portaColetaDePreco;
            ((ConfiguracoesInstalacao.Properties["coletaPrecos"].Value as PSObject).Properties["usuario"].Value) = usuarioColetaPreco;
            ((ConfiguracoesInstalacao.Properties["coletaPrecos"].Value as PSObject).Properties["senha"].Value) = senhaColetaPreco;
            (ConfiguracoesInstalacao.Properties["coletaPrecos"].Value as PSObject).Properties["versao"].Value = versaoColetaDePreco;
            ((ConfiguracoesInstalacao.Properties["coletaPrecos"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["configurar"].Value = configurarStorybookColetaDePreco;
            ((ConfiguracoesInstalacao.Properties["coletaPrecos"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["versao"].Value = versaoStorybookColetaDePreco;
            ((ConfiguracoesInstalacao.Properties["coletaPrecos"].Value as PSObject).Properties["agenda"].Value as PSObject).Properties["ativar"].Value = ativarAgendamentoPeriodicoColetaPreco;
            ((ConfiguracoesInstalacao.Properties["coletaPrecos"].Value as PSObject).Properties["agenda"].Value as PSObject).Properties["hora"].Value = horaAgendamentoColetaPreco;
            (ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["configurar"].Value = configurarApiGateway;
            (ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["porta"].Value = portaApiGateway;
            (ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["configurarParaPesquisaProduto"].Value = configurarApiGatewayParaPesquisaProduto;
            (ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["configurarParaColetaPrecos"].Value = configurarApiGatewayParaColetaPrecos;
            (ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["configurarParaLiquidacaoAutomaticaBoleto"].Value = configurarApiGatewayParaLiquidacaoAutomaticaBoleto;
            (ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["configurarParaPixAPrazo"].Value = configurarApiGatewayParaPixAPrazo;
            ((ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["mtls"].Value as PSObject).Properties["configurar"].Value = configurarmTLSApiGateway;
            ((ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["mtls"].Value as PSObject).Properties["nomeServidor"].Value = txtNomeServidormTLS.Text.Trim();
            (((ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["mtls"].Value as PSObject).Properties["certificados"].Value as PSObject).Properties["enderecoCrt"].Value = certificadomTLSCRT;
            (((ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["mtls"].Value as PSObject).Properties["certificados"].Value as PSObject).Properties["enderecoKey"].Value = certificadomTLSKEY;

            // Looks up an "api-gateway" backend by exact, case-sensitive name. The "backends"
            // value must hold an object[] of PSObjects. First throws InvalidOperationException
            // when no entry has that name, so the loaded file must contain both "ApiEnterprise"
            // and "Rest" backends or the save stops before salvar runs.
            Func<string, PSObject> obterBackend = nome => (((ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["backends"].Value as object[]).First(x =>
                (((x as PSObject).Properties["nome"].Value as string) == nome)) as PSObject);
            (ConfiguracoesInstalacao.Properties["pesquisaProduto"].Value as PSObject).Properties["configurar"].Value = configurarPesquisaProduto;
            (ConfiguracoesInstalacao.Properties["pesquisaProduto"].Value as PSObject).Properties["versao"].Value = versaoPesquisaProduto;
            ((ConfiguracoesInstalacao.Properties["pesquisaProduto"].Value as PSObject).Properties["api-gateway"].Value as PSObject).Properties["host"].Value = hostApiGatewayPesquisaProduto;
            ((ConfiguracoesInstalacao.Properties["pesquisaProduto"].Value as PSObject).Properties["api-gateway"].Value as PSObject).Properties["porta"].Value = portaApiGatewayPesquisaProduto;
            ((ConfiguracoesInstalacao.Properties["pesquisaProduto"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["configurar"].Value = configurarStorybookPesquisaProduto;
            ((ConfiguracoesInstalacao.Properties["pesquisaProduto"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["versao"].Value = versaoStorybookPesquisaProduto;
            ((ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["tokenAcessoLogs"].Value) = tokenAcessoLogsEnteprise;
            (ConfiguracoesInstalacao.Properties["centralDeRelatorios"].Value as PSObject).Properties["configurar"].Value = configurarCentralDeRelatorios;
            ((ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["renderizador"].Value as PSObject).Properties["configurar"].Value = configurarCentralDeRelatorios || configurarEnterprise;
            (ConfiguracoesInstalacao.Properties["centralDeRelatorios"].Value as PSObject).Properties["versao"].Value = versaoCentralDeRelatorios;
            ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["configurar"].Value = configurarStorybookCentralDeRelatorios;
            ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"].Value as PSObject).Properties["storybook"].Value as PSObject).Properties["versao"].Value = versaoStorybookCentralDeRelatorios;
            ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"].Value as PSObject).Properties["enterprise"].Value as PSObject).Properties["host"].Value = hostEnterpriseCentralDeRelatorios;
            ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"].Value as PSObject).Properties["enterprise"].Value as PSObject).Properties["porta"].Value = portaEnterpriseCentralDeRelatorios;
            ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"].Value as PSObject).Properties["rest"].Value as PSObject).Properties["host"].Value = hostRestLegadoCentralDeRelatorios;
            ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"].Value as PSObject).Properties["rest"].Value as PSObject).Properties["porta"].Value = portaRestLegadoCentralDeRelatorios;
            (ConfiguracoesInstalacao.Properties["cassini"].Value as PSObject).Properties["configurar"].Value = configurarCassini;
            (ConfiguracoesInstalacao.Properties["lorlaVo"].Value as PSObject).Properties["configurarApi"].Value = configurarLorlaVo;
            (ConfiguracoesInstalacao.Properties["lorlaVo"].Value as PSObject).Properties["configurar"].Value = (cmbLorlaVo.SelectedItem != null);
            (ConfiguracoesInstalacao.Properties["lorlaVo"].Value as PSObject).Properties["versao"].Value = versaoLorlaVo;
            (ConfiguracoesInstalacao.Properties["lorlaVo"].Value as PSObject).Properties["tipo"].Value = valorTipoLorlaVo;
            // This only ever clears the flag. When both certificate boxes have text, configurado
            // keeps whatever value the file had. The test uses the untrimmed Text, so a box
            // holding only spaces counts as filled.
            if (string.IsNullOrEmpty(txtCrtItau.Text) || string.IsNullOrEmpty(txtKeyItau.Text))
            {
                ((ConfiguracoesInstalacao.Properties["enterprise"].Value as PSObject).Properties["certificadosPix"].Value as PSObject).Properties["configurado"].Value = false;
            }
            // The PSObject returned is the element inside the loaded configuration, not a copy, so
            // setting its properties changes what gets saved. A port that failed to parse is
            // written as null.
            var obterApiEnterprise = obterBackend("ApiEnterprise");
            (obterApiEnterprise.Properties["host"].Value) = hostApiEnterpriseGateway;
            (obterApiEnterprise.Properties["porta"].Value) = portaApiEnterpriseGateway;
            // Same in-place update for the "Rest" backend, with the same null rule for its port.
            var obterRest = obterBackend("Rest");
            (obterRest.Properties["host"].Value) = hostRestGateway;
            (obterRest.Properties["porta"].Value) = portaRestGateway;

            // None of the assignments above reach the file; only this call writes it, with the
            // same senha() used for the load. An exception anywhere earlier leaves the stored
            // configuration as it was.
            alterarConfiguracoes.salvar(ConfiguracoesAtualizador.enderecoArquivoConfiguracao(), ConfiguracoesAtualizador.enderecoScriptConfiguracoes(), ConfiguracoesInstalacao, senha(), ConfiguracoesAtualizador.enderecoChavePublica(), ConfiguracoesAtualizador.forcarUsoDeArquivosCriptografados());
        }

    }
}
