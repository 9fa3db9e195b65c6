/*
 * Fills the controls of TelaPadraoPage from ConfiguracoesInstalacao, a PowerShell object tree
 * whose sections are nested PSObjects read by property name, such as acessos → banco → host. Each
 * leaf is converted with "as", so a value of an unexpected runtime type reads as null; check boxes
 * then fall back to false through "?? false", and text boxes receive the null. Sections reached
 * with plain "." must exist or the method throws, while sections reached with "?." may be absent.
 * A few fields come from page helpers rather than a profile key, some stored passwords are
 * decrypted before display, and OnLiberarEsperaBloqueante is raised only after every control has
 * been set.
 */
using SelsaTro.Util;
using System;
using System.Linq;
using System.Management.Automation;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;

namespace SelsaTro.Views
{
	/// <summary>
	/// Interaction logic for TelaPadraoPage.xaml
	/// </summary>
	public partial class TelaPadraoPage : Page
	{
		/// <summary>
		/// Reads the profile once, from top to bottom, into the form. It returns nothing and writes
		/// only to controls and to locals that feed later controls. Order matters where one value
		/// depends on another: chkConfigurarServidorLinux must be set before the Docker cleanup
		/// box, and usarConexaoWSL must be computed before the help label.
		/// </summary>
		private void CarregarConfiguracoesNaTela()
		{
			//dadosRelease
			txtNomeBranch.Text = (ConfiguracoesInstalacao.Properties["dadosRelease"].Value as PSObject).Properties["referencia"].Value as string;

			//enderecos
			txtEnderecoIpServidorAplicacao.Text = (ConfiguracoesInstalacao.Properties["enderecos"].Value as PSObject).Properties["ipHost"].Value as string;

			//acessos
			txtHostBanco.Text = ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["host"].Value as string;
			// Uses the same path as the host line above. "acessos" and "banco" are read with plain
			// ".", so a profile that lacks either one throws rather than leaving the box empty.
			txtNomeBanco.Text = ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["nomeBanco"].Value as string;
			// The user name is shown as stored; only the password below goes through decryption.
			txtUsuarioBanco.Text = ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["usuario"].Value as string;
			// A missing "senha" gives null, and "?." then skips Pipe, so Descriptografar is never
			// called with null and the PasswordBox receives null. A stored string is decrypted
			// before it is shown.
			txtSenhaBanco.Password = (((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["banco"].Value as PSObject).Properties["senha"].Value as string)
				?.Pipe(CriptografiaSenha.Descriptografar);

			//enderecos
			txtUrlImagens.Text = (ConfiguracoesInstalacao.Properties["enderecos"].Value as PSObject).Properties["urlImagensProdutos"].Value as string;

			//servicos
			txtCaminhoBaseImagens.Text = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["imagensProdutos"].Value as PSObject).Properties["diretorioAbsolutoInstalacao"].Value as string;

			//acessos
			txtUsuarioSistema.Text = ((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["usuarioAdministrador"].Value as PSObject).Properties["usuario"].Value as string;
			// Follows the same pattern as the database password. The administrator password is
			// decrypted only when "senha" holds a string; otherwise decryption is skipped and null
			// is assigned.
			txtSenhaSistema.Password = (((ConfiguracoesInstalacao.Properties["acessos"].Value as PSObject).Properties["usuarioAdministrador"].Value as PSObject).Properties["senha"].Value as string)
				?.Pipe(CriptografiaSenha.Descriptografar);

			// backup seleção
			chkAtivarBackupGalraroWeb.IsChecked = ConfiguracoesInstalacao.Properties["fazerBackupGalraroWeb"].Value as bool? ?? false;

			// performance
			chkAtivarLogsPerformance.IsChecked = (ConfiguracoesInstalacao.Properties["performance"]?.Value as PSObject)?.Properties?["ativarLogs"]?.Value as bool? ?? false;

			// Central de Cadastros
			chkConfigurarCentralDeCadastros.IsChecked = (ConfiguracoesInstalacao.Properties["centralDeCadastros"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool? ?? false;
			// From here on, the centralDeCadastros section is null-tolerant at every level. A
			// missing section or key yields null text and unchecked boxes, never an exception.
			txtVersaoCentralDeCadastros.Text = (ConfiguracoesInstalacao.Properties["centralDeCadastros"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;
			// The host is a plain string. Whether it uses HTTPS is kept separately in the "https"
			// flag on the next line.
			txtHostEnterpriseCentralDeCadastros.Text = (ConfiguracoesInstalacao.Properties["centralDeCadastros"]?.Value as PSObject)?.Properties?["hostEnterprise"]?.Value as string;
			chkHostEnterpriseCentralDeCadastrosUsaHttps.IsChecked = (ConfiguracoesInstalacao.Properties["centralDeCadastros"]?.Value as PSObject)?.Properties?["https"]?.Value as bool? ?? false;
			// The storybook block sits one level deeper, so two PSObject casts are chained. A
			// missing storybook leaves the box false.
			chkConfigurarStorybookCentralDeCadastros.IsChecked = ((ConfiguracoesInstalacao.Properties["centralDeCadastros"]?.Value as PSObject)?.Properties?["storybook"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool? ?? false;
			txtVersaoStorybookCentralDeCadastros.Text = ((ConfiguracoesInstalacao.Properties["centralDeCadastros"]?.Value as PSObject)?.Properties?["storybook"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;
			txtVersaoCentralDeCadastros.Text = (ConfiguracoesInstalacao.Properties["centralDeCadastros"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;


			// FensaRa
			chkConfigurarFensaRa.IsChecked = (ConfiguracoesInstalacao.Properties["fensaRa"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool? ?? false;
			// fensaRa keeps two versions, "versaoSrvcusto" and "versao", and each is shown in its
			// own box. Both are null when the section is absent.
			txtVersaoSrvcustoFensaRa.Text = (ConfiguracoesInstalacao.Properties["fensaRa"]?.Value as PSObject)?.Properties?["versaoSrvcusto"]?.Value as string;
			txtVersaoFensaRa.Text = (ConfiguracoesInstalacao.Properties["fensaRa"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;

			//Enterprise
			chkConfigurarEnterprise.IsChecked = (ConfiguracoesInstalacao.Properties["enterprise"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool? ?? false;
			// The chain is null-tolerant down to "imagem", but "versao" is then read with plain
			// ".". An "imagem" object without a "versao" key therefore throws instead of giving
			// null.
			txtVersaoEnterprise.Text = ((ConfiguracoesInstalacao.Properties["enterprise"]?.Value as PSObject)?.Properties?["imagem"]?.Value
				as PSObject)
				?.Properties["versao"].Value as string;

			// reprocessamento
			chkAtivarReprocesamentoCustoMedioOnline.IsChecked = ((ConfiguracoesInstalacao.Properties["enterprise"]?.Value as PSObject)
				?.Properties["reprocessamentoCustoMedioOnline"]?.Value as PSObject)
					?.Properties["ativar"]?.Value
						as bool? ?? false;
			// Maps the placeholder "NAO_DEFINIDO" to an empty box. A missing section, a missing
			// key or a non-string value also becomes "" through the final "??". For example,
			// "NAO_DEFINIDO" gives "", "02" gives "02", and a profile with no
			// reprocessamentoCustoMedioOnline gives "".
			txtHoraReprocessamentoCustoMedioOnline.Text = (((ConfiguracoesInstalacao.Properties["enterprise"]?.Value as PSObject)
				?.Properties["reprocessamentoCustoMedioOnline"]?.Value as PSObject)
					?.Properties["hora"]?.Value
						as string)
							?.Pipe(s => s == "NAO_DEFINIDO" ? "" : s) ?? "";

			// The minute uses the same mapping as the hour. "30" shows as "30", while
			// "NAO_DEFINIDO" or an absent value shows as an empty box.
			txtMinutoReprocessamentoCustoMedioOnline.Text = (((ConfiguracoesInstalacao.Properties["enterprise"]?.Value as PSObject)
				?.Properties["reprocessamentoCustoMedioOnline"]?.Value as PSObject)
					?.Properties["minuto"]?.Value
						as string)
							?.Pipe(s => s == "NAO_DEFINIDO" ? "" : s) ?? "";

			// Orc Web
			chkConfigurarOrcWeb.IsChecked = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["orcamentoWeb"].Value as PSObject).Properties["configurar"].Value as bool? ?? false;
			// The orcamentoWeb "configurar" line above uses plain "." and needs
			// servicos.orcamentoWeb to exist. This storybook flag instead tolerates every missing
			// level and falls back to false.
			chkConfigurarStorybookVendas.IsChecked = (((ConfiguracoesInstalacao.Properties["servicos"]?.Value as PSObject)?.Properties["orcamentoWeb"]?.Value as PSObject)?.Properties["storybook"]?.Value as PSObject)?.Properties["configurar"]?.Value as bool? ?? false;
			// The trailing "?? """ makes an absent storybook version show as an empty string
			// rather than null.
			txtVersaoStorybookVendas.Text = (((ConfiguracoesInstalacao.Properties["servicos"]?.Value as PSObject)?.Properties["orcamentoWeb"]?.Value as PSObject)?.Properties["storybook"]?.Value as PSObject)?.Properties["versao"]?.Value as string ?? "";

			// Rest
			chkConfigurarRest.IsChecked = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["rest"].Value as PSObject).Properties["configurar"].Value as bool? ?? false;

			// Auth server
			chkConfigurarAuthServer.IsChecked = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["authServer"].Value as PSObject).Properties["configurar"].Value as bool? ?? false;

			// Seguranca web
			chkConfigurarSegurancaWeb.IsChecked = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["segurancaWeb"].Value as PSObject).Properties["configurar"].Value as bool? ?? false;

			// Carrinho de compra
			chkConfigurarCarrinhoDeCompra.IsChecked = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["carrinhoDeCompra"].Value as PSObject).Properties["configurar"].Value as bool? ?? false;

			// Financeiro
			chkConfigurarFinanceiro.IsChecked = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["financeiro"].Value as PSObject).Properties["configurar"].Value as bool? ?? false;

			// Ordem de compra
			chkConfigurarOrdemDeCompra.IsChecked = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["ordemDeCompra"].Value as PSObject).Properties["configurar"].Value as bool? ?? false;

			// Liberar pendencia
			chkConfigurarLiberarPendencia.IsChecked = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["liberarPendencia"].Value as PSObject).Properties["configurar"].Value as bool? ?? false;

			// Web release
			chkBaixarReleaseWeb.IsChecked = (ConfiguracoesInstalacao.Properties["dadosRelease"].Value as PSObject).Properties["clonarRepositorio"].Value as bool? ?? false;

			// Imagens de produtos
			chkConfigurarImagensProdutos.IsChecked = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["imagensProdutos"].Value as PSObject).Properties["configurar"].Value as bool? ?? false;

			// Resource server
			chkConfigurarResourceServer.IsChecked = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["resourceServer"].Value as PSObject).Properties["configurar"].Value as bool? ?? false;

			// Event handler do enterprise
			chkAtivarEventHandlerEnterprise.IsChecked = ((ConfiguracoesInstalacao.Properties["enterprise"]?.Value as PSObject)?.Properties["eventHandler"]?.Value as PSObject)?.Properties["configurar"]?.Value as bool? ?? false;
			// The event handler's Microkafka host is read null-tolerantly, so a missing
			// "enterprise" or "eventHandler" leaves the box null.
			txtHostMicrokafkaEnterpriseEventHandler.Text = ((ConfiguracoesInstalacao.Properties["enterprise"]?.Value as PSObject)?.Properties["eventHandler"]?.Value as PSObject)?.Properties["hostMicrokafka"]?.Value as string;

			// Monitor WMS
			chkConfigurarMonitorWMS.IsChecked = (ConfiguracoesInstalacao.Properties["monitorWMS"]?.Value as PSObject)?.Properties["configurar"]?.Value as bool? ?? false;
			// monitorWMS stores its version under the key "referencia", the same key name that
			// dadosRelease uses for the branch.
			txtVersaoMonitorWMS.Text = (ConfiguracoesInstalacao.Properties["monitorWMS"]?.Value as PSObject)?.Properties["referencia"]?.Value as string;
			// "banco" itself may be missing. Once it exists, each leaf key (host, nome, usuario,
			// senha) is read with plain ".", so a banco object that lacks any of them throws.
			txtHostBancoWMS.Text = ((ConfiguracoesInstalacao.Properties["monitorWMS"]?.Value as PSObject)?.Properties["banco"]?.Value as PSObject)?.Properties["host"].Value as string;
			txtNomeBancoWMS.Text = ((ConfiguracoesInstalacao.Properties["monitorWMS"]?.Value as PSObject)?.Properties["banco"]?.Value as PSObject)?.Properties["nome"].Value as string;
			txtUsuarioBancoWMS.Text = ((ConfiguracoesInstalacao.Properties["monitorWMS"]?.Value as PSObject)?.Properties["banco"]?.Value as PSObject)?.Properties["usuario"].Value as string;
			// The WMS database password is assigned as stored, with no Descriptografar step,
			// unlike the main database password.
			txtSenhaBancoWMS.Password = ((ConfiguracoesInstalacao.Properties["monitorWMS"]?.Value as PSObject)?.Properties["banco"]?.Value as PSObject)?.Properties["senha"].Value as string;
			// The host and port of the WMS REST API come from ObterHostApiWms and ObterPortaApiWms
			// rather than from a direct profile key.
			txtEnderecoHostRestMonitorWMS.Text = ObterHostApiWms();
			txtPortaRestMonitorWMS.Text = ObterPortaApiWms();
			// Follows the same rule as the WMS database block. "apiRest" may be absent, but an
			// apiRest object without "usuario" or "senha" throws.
			txtUsuarioApiRestMonitorWMS.Text = ((ConfiguracoesInstalacao.Properties["monitorWMS"]?.Value as PSObject)?.Properties["apiRest"]?.Value as PSObject)?.Properties["usuario"].Value as string;
			// The API password is assigned as stored, without decryption.
			txtSenhaApiRestMonitorWMS.Password = ((ConfiguracoesInstalacao.Properties["monitorWMS"]?.Value as PSObject)?.Properties["apiRest"]?.Value as PSObject)?.Properties["senha"].Value as string;
			// The Enterprise host for WMS also comes from a helper, ObterHostEnterpriseWms, and is
			// not read from the profile here.
			txtEnderecoHostApiEnterpriseMonitorWMS.Text = ObterHostEnterpriseWms();

			// Microkafka
			chkConfigurarMicroKafka.IsChecked = (ConfiguracoesInstalacao.Properties["microkafka"]?.Value as PSObject)?.Properties["configurar"]?.Value as bool? ?? false;
			// Both Microkafka versions fall back to "" instead of null when the section or the key
			// is missing.
			txtVersaoMicrokafka.Text = (ConfiguracoesInstalacao.Properties["microkafka"]?.Value as PSObject)?.Properties["versaoMicrokafka"]?.Value as string ?? "";
			txtVersaoConfigurarMicrokafka.Text = (ConfiguracoesInstalacao.Properties["microkafka"]?.Value as PSObject)?.Properties["versaoConfigurarMicrokafka"]?.Value as string ?? "";

			// Monitor frete rapido
			chkConfigurarMonitorFreteRapido.IsChecked = (ConfiguracoesInstalacao.Properties["monitorFreteRapido"]?.Value as PSObject)?.Properties["configurar"].Value as bool? ?? false;

			// Certificado
			chkConfigurarSitesComHttps.IsChecked = (ConfiguracoesInstalacao.Properties["certificado"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool? ?? false;

			// Servidor linux
			txtHostSevidorLinux.Text = ((ConfiguracoesInstalacao.Properties["acessos"]?.Value as PSObject)?.Properties["servidorLinux"]?.Value as PSObject)?.Properties["host"]?.Value as string;
			// This is true only when "tipoConexao" is exactly the string "WSL", compared
			// case-sensitively. A missing key or section compares null with "WSL" and gives false.
			// The value is kept in a local because it drives both chkUsarConexaoWSL and the help
			// label further down.
			var usarConexaoWSL = ((ConfiguracoesInstalacao.Properties["acessos"]?.Value as PSObject)?.Properties["servidorLinux"]?.Value as PSObject)?.Properties["tipoConexao"]?.Value as string == "WSL";
			txtUsuarioServidorLinux.Text = ((ConfiguracoesInstalacao.Properties["acessos"]?.Value as PSObject)?.Properties["servidorLinux"]?.Value as PSObject)?.Properties["usuario"]?.Value as string;
			// The Linux server password goes through Descriptografar only when it is a string;
			// null passes through unchanged.
			txtSenhaServidorLinux.Password = (((ConfiguracoesInstalacao.Properties["acessos"]?.Value as PSObject)?.Properties["servidorLinux"]?.Value as PSObject)?.Properties["senha"]?.Value as string)
				?.Pipe(CriptografiaSenha.Descriptografar);
			// Must be set before the Docker cleanup line below, because that line reads
			// chkConfigurarServidorLinux.IsChecked as part of its condition.
			chkConfigurarServidorLinux.IsChecked = ((ConfiguracoesInstalacao.Properties["acessos"]?.Value as PSObject)?.Properties["servidorLinux"]?.Value as PSObject)?.Properties["configurar"]?.Value as bool? ?? false;
			chkUsarConexaoWSL.IsChecked = usarConexaoWSL;
			// Cleanup is shown as on only when the profile enables it and the Linux server box is
			// also checked. Either one being false or missing leaves it off. A profile that has
			// "acessos" but no "servidorLinux" also leaves it off.
			chkConfigurarLimpezaImagensDocker.IsChecked = ((((ConfiguracoesInstalacao.Properties["acessos"]?.Value as PSObject)?.Properties["servidorLinux"]?.Value as PSObject)
				?.Properties["limpezaImagensDocker"]?.Value as PSObject)
					?.Properties["configurar"]?.Value as bool? ?? false)
						&& (chkConfigurarServidorLinux.IsChecked ?? false);

			// Intercompany
			chkConfigurarIntecompany.IsChecked = (ConfiguracoesInstalacao.Properties["intercompany"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool? ?? false;
			// intercompany is read null-tolerantly at every level. Missing keys leave text boxes
			// null and check boxes false.
			txtVersaoIntercompany.Text = (ConfiguracoesInstalacao.Properties["intercompany"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;
			txtHostEnterpriseInterCompany.Text = (ConfiguracoesInstalacao.Properties["intercompany"]?.Value as PSObject)?.Properties?["hostEnterprise"]?.Value as string;
			chkConfigurarStorybookIntercompany.IsChecked = ((ConfiguracoesInstalacao.Properties["intercompany"]?.Value as PSObject)?.Properties?["storybook"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool? ?? false;
			txtVersaoStorybookIntercompany.Text = ((ConfiguracoesInstalacao.Properties["intercompany"]?.Value as PSObject)?.Properties?["storybook"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;
			txtVersaoIntercompany.Text = (ConfiguracoesInstalacao.Properties["intercompany"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;

			// Coleta de precos
			chkConfigurarColetaDePreco.IsChecked = (ConfiguracoesInstalacao.Properties["coletaPrecos"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool? ?? false;
			// The gateway host and port are nested under "gateway". The port is read as a string,
			// so a port stored as a number becomes null here.
			txtHostApiGatewayColetaDePreco.Text = ((ConfiguracoesInstalacao.Properties["coletaPrecos"]?.Value as PSObject)?.Properties["gateway"]?.Value as PSObject)?.Properties["host"]?.Value as string;
			txtPortaApiGatewayColetaDePreco.Text = ((ConfiguracoesInstalacao.Properties["coletaPrecos"]?.Value as PSObject)?.Properties["gateway"]?.Value as PSObject)?.Properties["porta"]?.Value as string;
			// "usuario" and "senha" sit directly in coletaPrecos. The password two lines down is
			// assigned as stored, with no decryption.
			txtUsuarioColetaPreco.Text = (ConfiguracoesInstalacao.Properties["coletaPrecos"]?.Value as PSObject)?.Properties["usuario"]?.Value as string;
			txtSenhaColetaPreco.Password = (ConfiguracoesInstalacao.Properties["coletaPrecos"]?.Value as PSObject)?.Properties["senha"]?.Value as string;
			txtVersaoColetaDePreco.Text = (ConfiguracoesInstalacao.Properties["coletaPrecos"]?.Value as PSObject)?.Properties["versao"]?.Value as string;
			// "agenda" is read with plain "." after "?.", so if coletaPrecos exists, it must exist
			// too; "storybook" may be missing.
			chkConfigurarStorybookColetaDePreco.IsChecked = ((ConfiguracoesInstalacao.Properties["coletaPrecos"]?.Value as PSObject)?.Properties["storybook"]?.Value as PSObject)?.Properties["configurar"]?.Value as bool? ?? false;
			txtVersaoStorybookColetaDePreco.Text = ((ConfiguracoesInstalacao.Properties["coletaPrecos"]?.Value as PSObject)?.Properties["storybook"]?.Value as PSObject)?.Properties["versao"]?.Value as string;
			// A missing or non-boolean "ativar" leaves periodic scheduling unchecked.
			chkAtivarAgendamentoPeriodicoColetaPreco.IsChecked = ((ConfiguracoesInstalacao.Properties["coletaPrecos"]?.Value as PSObject)?.Properties["agenda"].Value as PSObject)?.Properties["ativar"]?.Value as bool? ?? false;
			// The hour is shown as stored. Unlike the reprocessing schedule, no "NAO_DEFINIDO"
			// mapping is applied here.
			txtHoraAgendamentoColetaPreco.Text = ((ConfiguracoesInstalacao.Properties["coletaPrecos"]?.Value as PSObject)?.Properties["agenda"].Value as PSObject)?.Properties["hora"]?.Value as string;

			// Cassini
			chkConfigurarCassini.IsChecked = (ConfiguracoesInstalacao.Properties["cassini"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool? ?? false;

			// Liquidacao automatica de boleto
			var apiKeyTecnoSpeed = ((ConfiguracoesInstalacao.Properties["enterprise"]?.Value as PSObject)?.Properties["tecnospeed"]?.Value as PSObject)?.Properties["apikey"]?.Value as string ?? "";
			// The key itself is never put on screen. When one is stored, the box shows a fixed
			// notice; when the key is empty or missing, the box is left as it was.
			if (!string.IsNullOrEmpty(apiKeyTecnoSpeed))
			{
				txtApiKeyWebHookLiquidacaoBoletoTecnoSpeed.Text = "Api key Ja Configurada";
			}

			// Certificados pix
			if (((ConfiguracoesInstalacao.Properties["enterprise"]?.Value as PSObject)?.Properties["certificadosPix"]?.Value as PSObject)?.Properties["configurado"]?.Value as bool? ?? false)
			{
				// When "configurado" is true, the certificate and key boxes get fixed notices and
				// are disabled, and both add buttons are collapsed. When the flag is false or
				// missing, nothing in this block runs, so these controls keep their current state.
				txtCrtItau.Text = "Certificado Já Configurado";
				txtCrtItau.IsEnabled = false;
				txtKeyItau.Text = "Chave Já Configurada";
				txtKeyItau.IsEnabled = false;
				btnAdiconarCrtItau.Visibility = Visibility.Collapsed;
				btnAdiconarKeyItau.Visibility = Visibility.Collapsed;
			}

			// Uses usarConexaoWSL from earlier. The Linux host help label is shown only for a WSL
			// connection and is collapsed otherwise.
			lblAjudaHostServidorLinux.Visibility = usarConexaoWSL ? Visibility.Visible : Visibility.Collapsed;

			// Monitor frete rapido
			var (apiMonitorFreteRapidoEhHttps, hostFreteRapido, portaFreteRapido) = ObterDadosEnderecoMonitorFreteRapido();
			// The HTTPS flag, host and port arrive together as one tuple from
			// ObterDadosEnderecoMonitorFreteRapido rather than being read as separate keys.
			chkApiMonitorFreteRapidoEhHTTPS.IsChecked = apiMonitorFreteRapidoEhHttps;
			txtHostFreteRapido.Text = hostFreteRapido;
			txtPortaFreteRapido.Text = portaFreteRapido;
			// The cast result is followed by plain ".". If "monitorFreteRapido" or its "imagem" is
			// missing, the null-conditional steps give null and this line throws.
			txtVersaoMonitorFreteRapido.Text = ((ConfiguracoesInstalacao.Properties["monitorFreteRapido"]?.Value as PSObject)?.Properties["imagem"]?.Value as PSObject).Properties["versao"].Value as string;
			txtHostMicrokafkaMonitorFreteRapido.Text = (ConfiguracoesInstalacao.Properties["monitorFreteRapido"]?.Value as PSObject)?.Properties["enderecoHostKafka"]?.Value as string;

			// Load balancer de vendas
			chkConfigurarLBVendas.IsChecked = (ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"]?.Value as PSObject)?.Properties["configurar"]?.Value as bool? ?? false;

			// A local helper that keeps the text before the first dot of a DNS name. For example,
			// "vendas.empresa.com.br" gives "vendas".
			Func<string, string> obterSubdominio = enderecoDns =>
			{
				// A missing DNS entry shows as an empty box instead of null.
				if (enderecoDns == null)
				{
					return "";
				}

				try
				{
					// IndexOf returns -1 when there is no dot, and Substring(0, -1) then throws
					// ArgumentOutOfRangeException, which is caught below. A leading dot gives
					// index 0 and therefore "".
					return enderecoDns.Substring(0, enderecoDns.IndexOf("."));
				}
				catch (ArgumentOutOfRangeException)
				{
					// Covers the no-dot case: "localhost" and "" both end up here and yield "".
					return "";
				}
			};

			// The company domain comes from ObterSubdominioOrcamentoWeb, not from the local
			// obterSubdominio.
			txtLBVendasDominioEmpresa.Text = ObterSubdominioOrcamentoWeb();
			// The three DNS names are read null-tolerantly. A profile without
			// orcamentoWebLoadBalancerAWS gives null for each, and obterSubdominio turns each null
			// into "".
			var enderecoDnsOrcamentoWeb = (ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"]?.Value as PSObject)?.Properties["enderecoDnsOrcamentoWeb"]?.Value as string;
			var enderecoDnsRest = (ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"]?.Value as PSObject)?.Properties["enderecoDnsRest"]?.Value as string;
			var enderecoDnsSegurancaWeb = (ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"]?.Value as PSObject)?.Properties["enderecoDnsSegurancaWeb"]?.Value as string;
			txtLBVendasSubominioVendas.Text = obterSubdominio(enderecoDnsOrcamentoWeb);
			txtLBVendasSubominioRest.Text = obterSubdominio(enderecoDnsRest);
			txtLBVendasSubdominioSegurancaWeb.Text = obterSubdominio(enderecoDnsSegurancaWeb);
			txtLBVendasAWSKey.Text = (ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"]?.Value as PSObject)?.Properties["awsKey"]?.Value as string;
			// The secret is assigned to the PasswordBox as stored, without decryption.
			txtLBVendasAWSSecret.Password = (ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"]?.Value as PSObject)?.Properties["awsSecret"]?.Value as string;
			// Bucket and region sit under "s3Imagens", and both are null when that object is
			// missing.
			txtLBVendasS3NomeBucket.Text = ((ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"]?.Value as PSObject)?.Properties["s3Imagens"]?.Value as PSObject)?.Properties["bucket"]?.Value as string;
			txtLBVendasS3Regiao.Text = ((ConfiguracoesInstalacao.Properties["orcamentoWebLoadBalancerAWS"]?.Value as PSObject)?.Properties["s3Imagens"]?.Value as PSObject)?.Properties["regiao"]?.Value as string;

			// Whatsapp bot
			chkConfigurarWhatsappBot.IsChecked = (ConfiguracoesInstalacao.Properties["whatsappBot"]?.Value as PSObject)?.Properties["configurar"]?.Value as bool? ?? false;
			// This line is null-tolerant, but the lines below for the microkafka host and the
			// apiEnterprise host, user and password use plain ".". A profile without whatsappBot
			// therefore throws at the next line.
			txtVersaoWhatsappBot.Text = (ConfiguracoesInstalacao.Properties["whatsappBot"]?.Value as PSObject)?.Properties["versao"]?.Value as string;
			txtHostMicrokafkaWhatsappBot.Text = ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["microkafka"].Value as PSObject).Properties["host"].Value as string;
			// Only the port is read with "?.", so it never throws; the host, user and password
			// lines below can.
			txtPortaApiEnterpriseWhatsappBot.Text = ((ConfiguracoesInstalacao.Properties["whatsappBot"]?.Value as PSObject)?.Properties["apiEnterprise"]?.Value as PSObject)?.Properties["porta"]?.Value as string;
			txtHostApiEnterpriseWhatsappBot.Text = ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["apiEnterprise"].Value as PSObject).Properties["host"].Value as string;
			txtUsuarioApiEnterpriseWhatsappBot.Text = ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["apiEnterprise"].Value as PSObject).Properties["usuario"].Value as string;
			// The bot's API password is assigned as stored, without decryption.
			txtSenhaApiEnterpriseWhatsappBot.Password = ((ConfiguracoesInstalacao.Properties["whatsappBot"].Value as PSObject).Properties["apiEnterprise"].Value as PSObject).Properties["senha"].Value as string;
			txtDiretorioLogsWhatsappBot.Text = (ConfiguracoesInstalacao.Properties["whatsappBot"]?.Value as PSObject)?.Properties["diretorioLogs"]?.Value as string;
			// The browser and interface are chosen by matching the stored strings against the
			// values of each combo box.
			cmbNavegadorWhatsappBot.SelectedValue = (ConfiguracoesInstalacao.Properties["whatsappBot"]?.Value as PSObject)?.Properties["navegador"]?.Value as string;
			cmbInterfaceWhatsappBot.SelectedValue = (ConfiguracoesInstalacao.Properties["whatsappBot"]?.Value as PSObject)?.Properties["interface"]?.Value as string;

			// Api enterprise do rest
			txtEnderecoIpServidorApiEnterprise.Text = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["rest"].Value as PSObject).Properties["hostEnterprise"].Value as string;
			// Both the REST Enterprise host and port are strings read with plain ".", so
			// servicos.rest must carry "hostEnterprise" and "portaEnterprise".
			txtPortaServidorApiEnterprise.Text = ((ConfiguracoesInstalacao.Properties["servicos"].Value as PSObject).Properties["rest"].Value as PSObject).Properties["portaEnterprise"].Value as string;

			// Logs do cassini
			txtNumeroDiasLogsCassini.Text = ((ConfiguracoesInstalacao.Properties["cassini"].Value as PSObject).Properties["numeroDeDiasDeLogs"].Value as int? ?? 7).ToString();


			// Api gateway e seus gatweways ---

			// Api Gateway
			chkConfigurarApiGateway.IsChecked = (ConfiguracoesInstalacao.Properties["api-gateway"]?.Value as PSObject)?.Properties["configurar"]?.Value as bool?
								  ?? false;

			// Each flag reads its own key on api-gateway null-tolerantly, so a profile without
			// api-gateway leaves every one of these boxes unchecked.
			chkConfigurarApiGatewayParaColetaPreco.IsChecked = (ConfiguracoesInstalacao.Properties["api-gateway"]
					?.Value as PSObject)
					?.Properties?["configurarParaColetaPrecos"]?.Value as bool?
						?? false;

			chkConfigurarApiGatewayParaPesquisaProduto.IsChecked = (ConfiguracoesInstalacao.Properties["api-gateway"]
					?.Value as PSObject)
					?.Properties?["configurarParaPesquisaProduto"]?.Value as bool?
						?? false;

			chkConfigurarApiGatewayParaLiquidacaoAutomaticaBoleto.IsChecked = (ConfiguracoesInstalacao.Properties["api-gateway"]
					?.Value as PSObject)
					?.Properties?["configurarParaLiquidacaoAutomaticaBoleto"]?.Value as bool?
						?? false;

			chkConfigurarApiGatewayParaPixAPrazo.IsChecked = (ConfiguracoesInstalacao.Properties["api-gateway"]
					?.Value as PSObject)
					?.Properties?["configurarParaPixAPrazo"]?.Value as bool?
						?? false;

			// Mtls servidor
			chkConfigurarmTLSApiGateway.IsChecked = ((ConfiguracoesInstalacao.Properties["api-gateway"]
					?.Value as PSObject)
					.Properties["mtls"]?.Value as PSObject)
						?.Properties["configurar"]?.Value as bool?
							?? false;
			// The whole chain is null-tolerant, so a profile without mtls leaves these boxes null.
			// The check box above needs api-gateway; a missing mtls leaves it false.
			txtNomeServidormTLS.Text = ((ConfiguracoesInstalacao.Properties["api-gateway"]
				?.Value as PSObject)
				?.Properties?["mtls"]?.Value as PSObject)
				?.Properties?["nomeServidor"]?.Value as string;
			// The certificate and key paths sit two levels down, under mtls.certificados. Every
			// step uses "?.", so any missing level gives null.
			txtCrtmTLS.Text = (((ConfiguracoesInstalacao.Properties["api-gateway"]
				?.Value as PSObject)
				?.Properties?["mtls"]?.Value as PSObject)
				?.Properties?["certificados"]?.Value as PSObject)
				?.Properties?["enderecoCrt"]?.Value as string;
			// Follows the same path as the certificate line and reads the key "enderecoKey".
			txtKeymTLS.Text = (((ConfiguracoesInstalacao.Properties["api-gateway"]
				?.Value as PSObject)
				?.Properties?["mtls"]?.Value as PSObject)
				?.Properties?["certificados"]?.Value as PSObject)
				?.Properties?["enderecoKey"]?.Value as string;

			// pesquisa de produto
			chkConfigurPesquisaProduto.IsChecked = (ConfiguracoesInstalacao.Properties["pesquisaProduto"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool?
								  ?? false;

			// pesquisaProduto has its own "api-gateway" child, which is separate from the
			// top-level api-gateway section read above.
			txtVersaoPesquisaDeProduto.Text = (ConfiguracoesInstalacao.Properties["pesquisaProduto"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;
			txtHostApiGatewayPesquisaProduto.Text = ((ConfiguracoesInstalacao.Properties["pesquisaProduto"]?.Value as PSObject)?.Properties?["api-gateway"]?.Value as PSObject)?.Properties?["host"]?.Value as string;
			txtPortaApiGatewayPesquisaProduto.Text = ((ConfiguracoesInstalacao.Properties["pesquisaProduto"]?.Value as PSObject)?.Properties?["api-gateway"]?.Value as PSObject)?.Properties?["porta"]?.Value as string;

			chkConfigurarStorybookPesquisaDeProduto.IsChecked = ((ConfiguracoesInstalacao.Properties["pesquisaProduto"]?.Value as PSObject)?.Properties?["storybook"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool?
								  ?? false;
			txtVersaoStorybookPesquisaDeProduto.Text = ((ConfiguracoesInstalacao.Properties["pesquisaProduto"]?.Value as PSObject)?.Properties?["storybook"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;


			// Central de Relatorios
			chkConfigurarCentralDeRelatorios.IsChecked = (ConfiguracoesInstalacao.Properties["centralDeRelatorios"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool? ?? false;
			// centralDeRelatorios is read null-tolerantly throughout. Missing keys leave text null
			// and check boxes false.
			txtVersaoCentralDeRelatorios.Text = (ConfiguracoesInstalacao.Properties["centralDeRelatorios"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;
			chkConfigurarStorybookCentralDeRelatorios.IsChecked = ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"]?.Value as PSObject)?.Properties?["storybook"]?.Value as PSObject)?.Properties?["configurar"]?.Value as bool? ?? false;
			txtVersaoStorybookCentralDeRelatorios.Text = ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"]?.Value as PSObject)?.Properties?["storybook"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;
			// The Enterprise and legacy REST endpoints each store a host and a port as strings
			// under their own child objects.
			txtHostEnterpriseCentralDeRelatorios.Text = ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"]?.Value as PSObject)?.Properties?["enterprise"]?.Value as PSObject)?.Properties?["host"]?.Value as string;
			txtPortaEnterpriseCentralDeRelatorios.Text = ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"]?.Value as PSObject)?.Properties?["enterprise"]?.Value as PSObject)?.Properties?["porta"]?.Value as string;
			txtHostRestLegadoCentralDeRelatorios.Text = ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"]?.Value as PSObject)?.Properties?["rest"]?.Value as PSObject)?.Properties?["host"]?.Value as string;
			txtPortaRestLegadoCentralDeRelatorios.Text = ((ConfiguracoesInstalacao.Properties["centralDeRelatorios"]?.Value as PSObject)?.Properties?["rest"]?.Value as PSObject)?.Properties?["porta"]?.Value as string;

			// lorlaVo
			chkConfigurarLorlaVoApi.IsChecked = (ConfiguracoesInstalacao.Properties["lorlaVo"]?.Value as PSObject)?.Properties?["configurarApi"]?.Value as bool? ?? false;
			txtVersaoLorlaVo.Text = (ConfiguracoesInstalacao.Properties["lorlaVo"]?.Value as PSObject)?.Properties?["versao"]?.Value as string;
			// "tipo" is converted with ToString and lowercased, so the stored value is matched
			// against the combo values in lower case. A missing "tipo" sets null.
			cmbLorlaVo.SelectedValue = (ConfiguracoesInstalacao.Properties["lorlaVo"]?.Value as PSObject)?.Properties["tipo"]?.Value?.ToString()?.ToLower();
			// This box is not read from the profile. It is checked whenever the combo above ended
			// up with a selected value.
			chkConfigurarLorlaVo.IsChecked = cmbLorlaVo.SelectedValue is not null;

			// Finds the api-gateway backend whose "nome" equals the given name exactly.
			// api-gateway and backends are read with plain ".", and backends must be an object[];
			// otherwise "as" yields null and First throws. First also throws when no backend has
			// that name, so both ApiEnterprise and Rest must be present.
			PSObject obterBackend(string nome)
			{
				return ((ConfiguracoesInstalacao.Properties["api-gateway"].Value as PSObject).Properties["backends"].Value as object[])
					.First(x => (x as PSObject).Properties["nome"]?.Value as string == nome) as PSObject;
			};

			var apiEnterprise = obterBackend("ApiEnterprise");
			txtHostApiEnterpriseApiGateway.Text = apiEnterprise.Properties["host"]?.Value as string;
			// The port is shown only when it is stored as an int; for example, 8080 shows as
			// "8080". A port stored as a string or as another numeric type shows as "".
			txtPortaApiEnterpriseApiGateway.Text = apiEnterprise.Properties["porta"]?.Value is int porta ? porta.ToString() : "";

			var apiRest = obterBackend("Rest");
			txtHostRestApiGateway.Text = apiRest.Properties["host"]?.Value as string;
			// Follows the same int-only rule as the ApiEnterprise port. The pattern variables need
			// distinct names (porta, porta2, porta3) because they share the method's scope.
			txtPortaRestApiGateway.Text = apiRest.Properties["porta"]?.Value is int porta2 ? porta2.ToString() : "";

			// The gateway's own port follows the same rule and is read null-tolerantly, even
			// though api-gateway must already exist for obterBackend above.
			txtPortaApiGateway.Text = (ConfiguracoesInstalacao.Properties["api-gateway"]?.Value as PSObject)?.Properties?["porta"]?.Value is int porta3
				? porta3.ToString()
				: "";

			// Tokens
			txtTokenAcessoLogsEnteprise.Password = ((ConfiguracoesInstalacao.Properties["enterprise"]?.Value as PSObject)?.Properties?["tokenAcessoLogs"]?.Value as string)
				.Pipe(token => token == "TOKEN_ACESSO_LOGS" ? "" : token);

			// Raised last, after every control is filled, so an exception in any read above skips
			// it. It is called with Invoke rather than "?.", so a null delegate here throws.
			OnLiberarEsperaBloqueante.Invoke();
		}
	}
}
