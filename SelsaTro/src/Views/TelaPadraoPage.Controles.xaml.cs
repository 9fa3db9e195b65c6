/*
 * Declares the page's named controls and builds them in code. InitializeComponent creates each one
 * through Criar, names it after its field and attaches the page's handlers, so those handlers and
 * Page_Loaded can rely on every field being non-null. It sets no parent, content, layout or
 * binding on any control. The controls fall into groups by service. Each group usually has a
 * configure checkbox, a version box with a list-versions button, and a Linux-server warning label
 * or panel. Some checkboxes are wired for only one of Checked and Unchecked, so turning them the
 * other way runs no code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SelsaTro.Views
{
    public partial class TelaPadraoPage : Page
    {
        /// <summary>
        /// These fields are internal, so other code in the assembly can read and change them. Each
        /// one is assigned exactly once, in InitializeComponent.
        /// </summary>
        internal TextBox txtUsuarioSistema;
        /// <summary>
        /// A PasswordBox holds its value in Password, not Text. Code that reads or fills settings
        /// must therefore handle it and every PasswordBox below apart from the TextBox fields.
        /// </summary>
        internal PasswordBox txtSenhaSistema;
        internal TextBox txtHostBanco;
        internal TextBox txtNomeBanco;
        internal TextBox txtUsuarioBanco;
        internal PasswordBox txtSenhaBanco;
        internal TextBox txtUrlImagens;
        internal TextBox txtCaminhoBaseImagens;
        /// <summary>
        /// InitializeComponent attaches no event to this checkbox or to most of the checkboxes that
        /// follow, so changing them runs no code until something reads IsChecked.
        /// </summary>
        internal CheckBox chkAtivarBackupGalraroWeb;
        internal CheckBox chkBaixarReleaseWeb;
        /// <summary>
        /// Every TabItem field routes Selector.SelectedEvent to the same OnAbaSelecionada handler.
        /// That event is routed, so it can also bubble up from selectable items placed inside the
        /// tab, such as ComboBox entries. The handler should therefore check the event source
        /// before acting on it.
        /// </summary>
        internal TabItem tabServicosIIS;
        internal TextBox txtNomeBranch;
        internal TextBox txtEnderecoIpServidorAplicacao;
        /// <summary>
        /// Click goes to btnListarVersoesReleaseWeb_Click. The field name repeats ListarVersoes but
        /// the handler name does not, so trace it by the handler name.
        /// </summary>
        internal Button btnListarVersoesListarVersoesReleaseWeb;
        internal TextBox txtEnderecoIpServidorApiEnterprise;
        internal TextBox txtPortaServidorApiEnterprise;
        internal CheckBox chkAtivarLogsPerformance;
        internal CheckBox chkConfigurarOrcWeb;
        internal CheckBox chkConfigurarRest;
        internal CheckBox chkConfigurarAuthServer;
        internal CheckBox chkConfigurarSegurancaWeb;
        internal CheckBox chkConfigurarCarrinhoDeCompra;
        internal CheckBox chkConfigurarFinanceiro;
        internal CheckBox chkConfigurarOrdemDeCompra;
        internal CheckBox chkConfigurarLiberarPendencia;
        internal CheckBox chkConfigurarImagensProdutos;
        internal CheckBox chkConfigurarResourceServer;
        /// <summary>
        /// Created empty. chkConfigurarSitesComHttps is a separate field and is not made this
        /// group's content here.
        /// </summary>
        internal GroupBox gbHTTPS;
        internal CheckBox chkConfigurarSitesComHttps;
        internal GroupBox gbStoryBookVendas;
        /// <summary>
        /// Like every panel here it gets no children in InitializeComponent, so nothing in this
        /// code links it to the checkbox and version box that follow.
        /// </summary>
        internal StackPanel stackPanelConteudoStorybookVendas;
        internal CheckBox chkConfigurarStorybookVendas;
        internal TextBox txtVersaoStorybookVendas;
        internal Button btnListarVersoesStorybookVendas;
        /// <summary>
        /// The Vendas warning is a StackPanel, while the other groups use a Label. Code that shows
        /// or hides these warnings has to handle both types, for example through Visibility on
        /// UIElement.
        /// </summary>
        internal StackPanel stackPanelAvisoServidorLinuxNaoConfiguradoVendas;
        /// <summary>
        /// AddHandler is called without handledEventsToo. If a handler closer to the source marks
        /// Selector.SelectedEvent handled, OnAbaSelecionada does not run for that tab.
        /// </summary>
        internal TabItem tabCentralDeCadastros;
        internal StackPanel stackPanelConteudoAbaCentralDeCadastros;
        internal CheckBox chkConfigurarCentralDeCadastros;
        internal TextBox txtVersaoCentralDeCadastros;
        internal TextBox txtHostEnterpriseCentralDeCadastros;
        internal Button btnListarVersoesCentralDeCadastros;
        internal CheckBox chkHostEnterpriseCentralDeCadastrosUsaHttps;
        internal CheckBox chkConfigurarStorybookCentralDeCadastros;
        internal TextBox txtVersaoStorybookCentralDeCadastros;
        internal Button btnListarVersoesStorybookCentralDeCadastros;
        internal Label lblAvisoServidorLinuxNaoConfiguradoCentralDeCadastros;
        /// <summary>
        /// The Monitor WMS controls have no TabItem or content panel field. They are created
        /// between the Central de Cadastros and Microkafka groups.
        /// </summary>
        internal CheckBox chkConfigurarMonitorWMS;
        internal TextBox txtVersaoMonitorWMS;
        internal TextBox txtHostBancoWMS;
        internal TextBox txtNomeBancoWMS;
        internal TextBox txtUsuarioBancoWMS;
        internal PasswordBox txtSenhaBancoWMS;
        internal TextBox txtEnderecoHostRestMonitorWMS;
        /// <summary>
        /// Ports are kept as free text. Nothing in this code limits them to digits or to a range.
        /// </summary>
        internal TextBox txtPortaRestMonitorWMS;
        internal TextBox txtUsuarioApiRestMonitorWMS;
        internal PasswordBox txtSenhaApiRestMonitorWMS;
        internal TextBox txtEnderecoHostApiEnterpriseMonitorWMS;
        internal TabItem tabMicrokafka;
        internal StackPanel stackPanelConteudoAbaMicrokafka;
        internal CheckBox chkConfigurarMicroKafka;
        internal TextBox txtVersaoMicrokafka;
        internal Button btnListarVersoesMicroKafka;
        /// <summary>
        /// A second version box in the Microkafka group. It has its own list button and
        /// btnListarVersoesConfigurarMicroKafka_Click, separate from txtVersaoMicrokafka.
        /// </summary>
        internal TextBox txtVersaoConfigurarMicrokafka;
        internal Button btnListarVersoesConfigurarMicroKafka;
        internal Label lblAvisoServidorLinuxNaoConfiguradoMicrokafka;
        internal TabItem tabMonitorFreteRapido;
        internal StackPanel stackPanelConteudoAbaMonitorFreteRapido;
        internal CheckBox chkConfigurarMonitorFreteRapido;
        internal TextBox txtVersaoMonitorFreteRapido;
        internal TextBox txtHostFreteRapido;
        internal CheckBox chkApiMonitorFreteRapidoEhHTTPS;
        internal TextBox txtPortaFreteRapido;
        internal TextBox txtHostMicrokafkaMonitorFreteRapido;
        internal Label lblAvisoServidorLinuxNaoConfiguradoMonitorFreteRapido;
        /// <summary>
        /// The LBVendas controls have no TabItem field and none of them gets a handler.
        /// </summary>
        internal CheckBox chkConfigurarLBVendas;
        internal TextBox txtLBVendasDominioEmpresa;
        internal TextBox txtLBVendasSubominioVendas;
        internal TextBox txtLBVendasSubominioRest;
        internal TextBox txtLBVendasSubdominioSegurancaWeb;
        internal TextBox txtLBVendasAWSKey;
        /// <summary>
        /// The secret is a PasswordBox while its key, txtLBVendasAWSKey, is a plain TextBox.
        /// </summary>
        internal PasswordBox txtLBVendasAWSSecret;
        internal TextBox txtLBVendasS3NomeBucket;
        internal TextBox txtLBVendasS3Regiao;
        internal TabItem tabApiEnterprise;
        internal StackPanel stackPanelConteudoAbaApiEnterprise;
        /// <summary>
        /// Only Checked is wired, so unchecking this box, whether by the user or by code, runs no
        /// handler.
        /// </summary>
        internal CheckBox chkConfigurarEnterprise;
        internal TextBox txtVersaoEnterprise;
        internal Button btnListarVersoesEnterprise;
        internal PasswordBox txtTokenAcessoLogsEnteprise;
        internal CheckBox chkAtivarEventHandlerEnterprise;
        internal TextBox txtHostMicrokafkaEnterpriseEventHandler;
        internal TextBox txtApiKeyWebHookLiquidacaoBoletoTecnoSpeed;
        /// <summary>
        /// Click goes to BtnGerarApiKey_Click, spelled with an upper-case B unlike most handlers.
        /// C# names are case-sensitive, so a lower-case reference would not compile.
        /// </summary>
        internal Button btnGerarApiKey;
        internal Button btnExcluirApiKey;
        internal CheckBox chkAtivarReprocesamentoCustoMedioOnline;
        /// <summary>
        /// Only the hour box gets a TextChanged handler; txtMinutoReprocessamentoCustoMedioOnline
        /// gets none. TextChanged also fires when Text is set from code.
        /// </summary>
        internal TextBox txtHoraReprocessamentoCustoMedioOnline;
        internal TextBox txtMinutoReprocessamentoCustoMedioOnline;
        /// <summary>
        /// This box and txtCrtmTLS share txtCrt_TextChanged_1, so the handler serves both the Itau
        /// certificate and the mTLS certificate.
        /// </summary>
        internal TextBox txtCrtItau;
        /// <summary>
        /// The Itau and mTLS pairs each have their own select and delete Click handlers, even
        /// though their text boxes share TextChanged handlers.
        /// </summary>
        internal Button btnAdiconarCrtItau;
        internal Button btnExcluirCrtItau;
        /// <summary>
        /// This box and txtKeymTLS share txtKey_TextChanged, so the handler serves both the Itau
        /// key and the mTLS key.
        /// </summary>
        internal TextBox txtKeyItau;
        internal Button btnAdiconarKeyItau;
        internal Button btnExcluirKeyItau;
        internal Label lblAvisoServidorLinuxNaoConfiguradoApiEnterprise;
        internal TabItem tabLorlaVo;
        /// <summary>
        /// Checked and Unchecked both go to chkConfigurarLorlaVo_Checked. The handler has to read
        /// IsChecked to know which change occurred.
        /// </summary>
        internal CheckBox chkConfigurarLorlaVo;
        internal StackPanel stackPanelEscolhaLorlaVo;
        /// <summary>
        /// SelectionChanged goes to cmbLorlaVo_SelectionChanged. InitializeComponent adds no items,
        /// so SelectedItem stays null until items are supplied.
        /// </summary>
        internal ComboBox cmbLorlaVo;
        internal StackPanel stackPanelLorlaVoApi;
        /// <summary>
        /// A separate empty panel from stackPanelLorlaVoApi; this code does not nest one in the
        /// other.
        /// </summary>
        internal StackPanel stackPanelConteudoAbaLorlaVoApi;
        internal CheckBox chkConfigurarLorlaVoApi;
        internal TextBox txtVersaoLorlaVo;
        /// <summary>
        /// Click is routed to btnListarVersoesLorlaVo_Click.
        /// </summary>
        internal Button btnListarVersoesDraroDor;
        internal Label lblAvisoServidorLinuxNaoConfiguradoLorlaVoApi;
        internal StackPanel stackPanelLorlaVoBot;
        internal CheckBox chkConfigurarWhatsappBot;
        internal TextBox txtVersaoWhatsappBot;
        internal Button btnListarVersoesWhatsappBot;
        internal TextBox txtHostMicrokafkaWhatsappBot;
        internal TextBox txtHostApiEnterpriseWhatsappBot;
        internal TextBox txtPortaApiEnterpriseWhatsappBot;
        internal TextBox txtUsuarioApiEnterpriseWhatsappBot;
        internal PasswordBox txtSenhaApiEnterpriseWhatsappBot;
        /// <summary>
        /// Unlike cmbLorlaVo, this combo box and cmbInterfaceWhatsappBot get no SelectionChanged
        /// handler.
        /// </summary>
        internal ComboBox cmbNavegadorWhatsappBot;
        internal ComboBox cmbInterfaceWhatsappBot;
        internal TextBox txtDiretorioLogsWhatsappBot;
        /// <summary>
        /// Three handlers are wired here. Click fires only on user interaction, while Checked and
        /// Unchecked also fire when IsChecked is set from code, for example while loading saved
        /// settings. Logic that must run only for user actions belongs in the Click handler.
        /// </summary>
        internal CheckBox chkConfigurarServidorLinux;
        /// <summary>
        /// Only Checked goes to chkUsarConexaoWSL_Checked. Clearing the box runs nothing, so
        /// whatever that handler changes is not undone here.
        /// </summary>
        internal CheckBox chkUsarConexaoWSL;
        internal TextBox txtHostSevidorLinux;
        internal Label lblAjudaHostServidorLinux;
        internal TextBox txtUsuarioServidorLinux;
        internal PasswordBox txtSenhaServidorLinux;
        /// <summary>
        /// Saves the Linux server connection data separately from btnSalvarConfiguracoes.
        /// </summary>
        internal Button btnSalvarDadosServidorLinux;
        /// <summary>
        /// Checked goes to chkLimpezaImagensDocker_Checked, whose name leaves out Configurar. No
        /// Unchecked handler is attached.
        /// </summary>
        internal CheckBox chkConfigurarLimpezaImagensDocker;
        /// <summary>
        /// The FensaRa group has two version boxes, each with its own list button:
        /// txtVersaoSrvcustoFensaRa with btnListarVersoesSrvcusto_Copiar, and txtVersaoFensaRa with
        /// btnListarVersoesFensaRa.
        /// </summary>
        internal CheckBox chkConfigurarFensaRa;
        internal TextBox txtVersaoSrvcustoFensaRa;
        /// <summary>
        /// Click is routed to btnListarVersoesSrvcusto_Click, not to a handler named after this
        /// field.
        /// </summary>
        internal Button btnListarVersoesSrvcusto_Copiar;
        internal TextBox txtVersaoFensaRa;
        internal Button btnListarVersoesFensaRa;
        /// <summary>
        /// A day count kept as free text. Nothing in this code limits it to a number.
        /// </summary>
        internal TextBox txtNumeroDiasLogsCassini;
        /// <summary>
        /// Only Checked goes to chkConfigurarCassini_Checked, so unchecking it runs no code.
        /// </summary>
        internal CheckBox chkConfigurarCassini;
        internal TabItem tabPesquisaProduto;
        internal StackPanel stackPanelConteudoAbaPesquisaProduto;
        internal CheckBox chkConfigurPesquisaProduto;
        internal TextBox txtVersaoPesquisaDeProduto;
        internal Button btnListarVersoesPesquisaProduto;
        /// <summary>
        /// Host and port here each have a TextChanged handler, which also fires when Text is set
        /// from code, for example while settings load. The Coleta de Preco gateway host and port
        /// boxes get none.
        /// </summary>
        internal TextBox txtHostApiGatewayPesquisaProduto;
        internal TextBox txtPortaApiGatewayPesquisaProduto;
        internal CheckBox chkConfigurarStorybookPesquisaDeProduto;
        internal TextBox txtVersaoStorybookPesquisaDeProduto;
        internal Button btnListarVersoesStorybookPesquisaDeProduto;
        internal Label lblAvisoServidorLinuxNaoConfiguradoPesquisaProduto;
        internal TabItem tabIntercompany;
        internal StackPanel stackPanelConteudoAbaIntercompany;
        /// <summary>
        /// No handler is attached; the field keeps the spelling Intecompany.
        /// </summary>
        internal CheckBox chkConfigurarIntecompany;
        internal TextBox txtVersaoIntercompany;
        internal TextBox txtHostEnterpriseInterCompany;
        internal Button btnListarVersoesIntercompany;
        internal CheckBox chkConfigurarStorybookIntercompany;
        internal TextBox txtVersaoStorybookIntercompany;
        /// <summary>
        /// Click goes to btnListarVersoesStorybookIntercompany_Click. The field spells InterCompany
        /// and the handler spells Intercompany.
        /// </summary>
        internal Button btnListarVersoesStorybookInterCompany;
        internal Label lblAvisoServidorLinuxNaoConfiguradoIntercompany;
        /// <summary>
        /// The API Gateway controls have a panel but no TabItem field, so InitializeComponent
        /// attaches no OnAbaSelecionada for them.
        /// </summary>
        internal StackPanel stackPanelApiGateway;
        internal CheckBox chkConfigurarApiGateway;
        internal TextBox txtPortaApiGateway;
        internal TextBox txtHostApiEnterpriseApiGateway;
        internal TextBox txtPortaApiEnterpriseApiGateway;
        internal TextBox txtHostRestApiGateway;
        internal TextBox txtPortaRestApiGateway;
        /// <summary>
        /// Of the four gateway-target checkboxes, this one and the price-collection one get no
        /// handler. The boleto and Pix ones get Checked only.
        /// </summary>
        internal CheckBox chkConfigurarApiGatewayParaPesquisaProduto;
        internal CheckBox chkConfigurarApiGatewayParaColetaPreco;
        /// <summary>
        /// Checked goes to chkConfigurarApiGatewayParaColetaPreco_Copiar_Checked, a handler
        /// separate from the one for the price-collection checkbox.
        /// </summary>
        internal CheckBox chkConfigurarApiGatewayParaLiquidacaoAutomaticaBoleto;
        internal CheckBox chkConfigurarApiGatewayParaPixAPrazo;
        /// <summary>
        /// Checked and Unchecked have separate handlers, so state set in one must be undone in the
        /// other.
        /// </summary>
        internal CheckBox chkConfigurarmTLSApiGateway;
        /// <summary>
        /// The server name box gets no handler; only the certificate and key boxes that follow are
        /// wired.
        /// </summary>
        internal TextBox txtNomeServidormTLS;
        internal TextBox txtCrtmTLS;
        internal Button btnAdiconarCrtmTLS;
        internal Button btnExcluirCrtmTLS;
        internal TextBox txtKeymTLS;
        internal Button btnAdiconarKeymTLS;
        internal Button btnExcluirKeymTLS;
        internal TabItem tabColetaDePreco;
        internal StackPanel stackPanelConteudoAbaColetaDePreco;
        internal CheckBox chkConfigurarColetaDePreco;
        internal TextBox txtVersaoColetaDePreco;
        internal Button btnListarVersoesColetaDePreco;
        internal TextBox txtUsuarioColetaPreco;
        internal PasswordBox txtSenhaColetaPreco;
        internal TextBox txtHostApiGatewayColetaDePreco;
        internal TextBox txtPortaApiGatewayColetaDePreco;
        internal CheckBox chkConfigurarStorybookColetaDePreco;
        internal TextBox txtVersaoStorybookColetaDePreco;
        internal Button btnListarVersoesStorybookColetaDePreco;
        /// <summary>
        /// Neither this checkbox nor txtHoraAgendamentoColetaPreco gets a handler, whereas the cost
        /// reprocessing hour box does.
        /// </summary>
        internal CheckBox chkAtivarAgendamentoPeriodicoColetaPreco;
        internal TextBox txtHoraAgendamentoColetaPreco;
        internal Label lblAvisoServidorLinuxNaoConfiguradoColetaPreco;
        internal TabItem tabCentralDeRelatorios;
        internal StackPanel stackPanelConteudoAbaCentralDeRelatorios;
        /// <summary>
        /// Only Checked is wired. Apart from the list-version buttons, this is the only control in
        /// the Central de Relatorios group that has a handler.
        /// </summary>
        internal CheckBox chkConfigurarCentralDeRelatorios;
        internal TextBox txtVersaoCentralDeRelatorios;
        internal Button btnListarVersoesCentralDeRelatorios;
        internal TextBox txtHostEnterpriseCentralDeRelatorios;
        internal TextBox txtPortaEnterpriseCentralDeRelatorios;
        internal TextBox txtHostRestLegadoCentralDeRelatorios;
        internal TextBox txtPortaRestLegadoCentralDeRelatorios;
        internal CheckBox chkConfigurarStorybookCentralDeRelatorios;
        internal TextBox txtVersaoStorybookCentralDeRelatorios;
        internal Button btnListarVersoesStorybookCentralDeRelatorios;
        internal Label lblAvisoServidorLinuxNaoConfiguradoCentralDeRelatorios;
        /// <summary>
        /// Execute, cancel and save are created last, after every field their handlers may read has
        /// been assigned.
        /// </summary>
        internal Button btnExecutar;
        /// <summary>
        /// Each of these three buttons gets one Click handler named after it and no other event.
        /// </summary>
        internal Button btnCancelar;
        internal Button btnSalvarConfiguracoes;

        /// <summary>
        /// Creates an empty control of type T whose Name is nome. T needs a public parameterless
        /// constructor. The new control has no parent, and the caller decides where, or whether, it
        /// is placed.
        /// </summary>
        private static T Criar<T>(string nome) where T : FrameworkElement, new()
        {
            // Only Name is set. Content, bindings and layout are not touched here, so anything
            // else the control needs must be assigned by the caller.
            return new T { Name = nome };
        }

        /// <summary>
        /// Builds the page's controls in code rather than loading markup. Each control gets a Name
        /// equal to its field name through nameof, so renaming a field also renames the control.
        /// Loaded is subscribed first, but Page_Loaded only runs once the page is loaded, which is
        /// after every field below has been assigned. Several handlers are shared by more than one
        /// control, so those handlers must work out their source from the sender or from the
        /// checkbox state rather than assume one control.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += Page_Loaded;

            txtUsuarioSistema = Criar<TextBox>(nameof(txtUsuarioSistema));
            txtSenhaSistema = Criar<PasswordBox>(nameof(txtSenhaSistema));
            txtHostBanco = Criar<TextBox>(nameof(txtHostBanco));
            txtNomeBanco = Criar<TextBox>(nameof(txtNomeBanco));
            txtUsuarioBanco = Criar<TextBox>(nameof(txtUsuarioBanco));
            txtSenhaBanco = Criar<PasswordBox>(nameof(txtSenhaBanco));
            txtUrlImagens = Criar<TextBox>(nameof(txtUrlImagens));
            txtCaminhoBaseImagens = Criar<TextBox>(nameof(txtCaminhoBaseImagens));
            chkAtivarBackupGalraroWeb = Criar<CheckBox>(nameof(chkAtivarBackupGalraroWeb));
            chkBaixarReleaseWeb = Criar<CheckBox>(nameof(chkBaixarReleaseWeb));

            tabServicosIIS = Criar<TabItem>(nameof(tabServicosIIS));
            tabServicosIIS.AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnAbaSelecionada));
            txtNomeBranch = Criar<TextBox>(nameof(txtNomeBranch));
            txtEnderecoIpServidorAplicacao = Criar<TextBox>(nameof(txtEnderecoIpServidorAplicacao));
            btnListarVersoesListarVersoesReleaseWeb = Criar<Button>(nameof(btnListarVersoesListarVersoesReleaseWeb));
            btnListarVersoesListarVersoesReleaseWeb.Click += btnListarVersoesReleaseWeb_Click;
            txtEnderecoIpServidorApiEnterprise = Criar<TextBox>(nameof(txtEnderecoIpServidorApiEnterprise));
            txtPortaServidorApiEnterprise = Criar<TextBox>(nameof(txtPortaServidorApiEnterprise));
            chkAtivarLogsPerformance = Criar<CheckBox>(nameof(chkAtivarLogsPerformance));
            chkConfigurarOrcWeb = Criar<CheckBox>(nameof(chkConfigurarOrcWeb));
            chkConfigurarRest = Criar<CheckBox>(nameof(chkConfigurarRest));
            chkConfigurarAuthServer = Criar<CheckBox>(nameof(chkConfigurarAuthServer));
            chkConfigurarSegurancaWeb = Criar<CheckBox>(nameof(chkConfigurarSegurancaWeb));
            chkConfigurarCarrinhoDeCompra = Criar<CheckBox>(nameof(chkConfigurarCarrinhoDeCompra));
            chkConfigurarFinanceiro = Criar<CheckBox>(nameof(chkConfigurarFinanceiro));
            chkConfigurarOrdemDeCompra = Criar<CheckBox>(nameof(chkConfigurarOrdemDeCompra));
            chkConfigurarLiberarPendencia = Criar<CheckBox>(nameof(chkConfigurarLiberarPendencia));
            chkConfigurarImagensProdutos = Criar<CheckBox>(nameof(chkConfigurarImagensProdutos));
            chkConfigurarResourceServer = Criar<CheckBox>(nameof(chkConfigurarResourceServer));
            gbHTTPS = Criar<GroupBox>(nameof(gbHTTPS));
            chkConfigurarSitesComHttps = Criar<CheckBox>(nameof(chkConfigurarSitesComHttps));
            gbStoryBookVendas = Criar<GroupBox>(nameof(gbStoryBookVendas));
            stackPanelConteudoStorybookVendas = Criar<StackPanel>(nameof(stackPanelConteudoStorybookVendas));
            chkConfigurarStorybookVendas = Criar<CheckBox>(nameof(chkConfigurarStorybookVendas));
            txtVersaoStorybookVendas = Criar<TextBox>(nameof(txtVersaoStorybookVendas));
            btnListarVersoesStorybookVendas = Criar<Button>(nameof(btnListarVersoesStorybookVendas));
            btnListarVersoesStorybookVendas.Click += btnListarVersoesStorybookVendas_Click;
            stackPanelAvisoServidorLinuxNaoConfiguradoVendas = Criar<StackPanel>(nameof(stackPanelAvisoServidorLinuxNaoConfiguradoVendas));

            tabCentralDeCadastros = Criar<TabItem>(nameof(tabCentralDeCadastros));
            tabCentralDeCadastros.AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnAbaSelecionada));
            stackPanelConteudoAbaCentralDeCadastros = Criar<StackPanel>(nameof(stackPanelConteudoAbaCentralDeCadastros));
            chkConfigurarCentralDeCadastros = Criar<CheckBox>(nameof(chkConfigurarCentralDeCadastros));
            txtVersaoCentralDeCadastros = Criar<TextBox>(nameof(txtVersaoCentralDeCadastros));
            txtHostEnterpriseCentralDeCadastros = Criar<TextBox>(nameof(txtHostEnterpriseCentralDeCadastros));
            btnListarVersoesCentralDeCadastros = Criar<Button>(nameof(btnListarVersoesCentralDeCadastros));
            btnListarVersoesCentralDeCadastros.Click += btnListarVersoesCentralDeCadastros_Click;
            chkHostEnterpriseCentralDeCadastrosUsaHttps = Criar<CheckBox>(nameof(chkHostEnterpriseCentralDeCadastrosUsaHttps));
            chkConfigurarStorybookCentralDeCadastros = Criar<CheckBox>(nameof(chkConfigurarStorybookCentralDeCadastros));
            txtVersaoStorybookCentralDeCadastros = Criar<TextBox>(nameof(txtVersaoStorybookCentralDeCadastros));
            btnListarVersoesStorybookCentralDeCadastros = Criar<Button>(nameof(btnListarVersoesStorybookCentralDeCadastros));
            btnListarVersoesStorybookCentralDeCadastros.Click += btnListarVersoesStorybookCentralDeCadastros_Click;
            lblAvisoServidorLinuxNaoConfiguradoCentralDeCadastros = Criar<Label>(nameof(lblAvisoServidorLinuxNaoConfiguradoCentralDeCadastros));

            chkConfigurarMonitorWMS = Criar<CheckBox>(nameof(chkConfigurarMonitorWMS));
            txtVersaoMonitorWMS = Criar<TextBox>(nameof(txtVersaoMonitorWMS));
            txtHostBancoWMS = Criar<TextBox>(nameof(txtHostBancoWMS));
            txtNomeBancoWMS = Criar<TextBox>(nameof(txtNomeBancoWMS));
            txtUsuarioBancoWMS = Criar<TextBox>(nameof(txtUsuarioBancoWMS));
            txtSenhaBancoWMS = Criar<PasswordBox>(nameof(txtSenhaBancoWMS));
            txtEnderecoHostRestMonitorWMS = Criar<TextBox>(nameof(txtEnderecoHostRestMonitorWMS));
            txtPortaRestMonitorWMS = Criar<TextBox>(nameof(txtPortaRestMonitorWMS));
            txtUsuarioApiRestMonitorWMS = Criar<TextBox>(nameof(txtUsuarioApiRestMonitorWMS));
            txtSenhaApiRestMonitorWMS = Criar<PasswordBox>(nameof(txtSenhaApiRestMonitorWMS));
            txtEnderecoHostApiEnterpriseMonitorWMS = Criar<TextBox>(nameof(txtEnderecoHostApiEnterpriseMonitorWMS));

            tabMicrokafka = Criar<TabItem>(nameof(tabMicrokafka));
            tabMicrokafka.AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnAbaSelecionada));
            stackPanelConteudoAbaMicrokafka = Criar<StackPanel>(nameof(stackPanelConteudoAbaMicrokafka));
            chkConfigurarMicroKafka = Criar<CheckBox>(nameof(chkConfigurarMicroKafka));
            txtVersaoMicrokafka = Criar<TextBox>(nameof(txtVersaoMicrokafka));
            btnListarVersoesMicroKafka = Criar<Button>(nameof(btnListarVersoesMicroKafka));
            btnListarVersoesMicroKafka.Click += btnListarVersoesMicroKafka_Click;
            txtVersaoConfigurarMicrokafka = Criar<TextBox>(nameof(txtVersaoConfigurarMicrokafka));
            btnListarVersoesConfigurarMicroKafka = Criar<Button>(nameof(btnListarVersoesConfigurarMicroKafka));
            btnListarVersoesConfigurarMicroKafka.Click += btnListarVersoesConfigurarMicroKafka_Click;
            lblAvisoServidorLinuxNaoConfiguradoMicrokafka = Criar<Label>(nameof(lblAvisoServidorLinuxNaoConfiguradoMicrokafka));

            tabMonitorFreteRapido = Criar<TabItem>(nameof(tabMonitorFreteRapido));
            tabMonitorFreteRapido.AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnAbaSelecionada));
            stackPanelConteudoAbaMonitorFreteRapido = Criar<StackPanel>(nameof(stackPanelConteudoAbaMonitorFreteRapido));
            chkConfigurarMonitorFreteRapido = Criar<CheckBox>(nameof(chkConfigurarMonitorFreteRapido));
            txtVersaoMonitorFreteRapido = Criar<TextBox>(nameof(txtVersaoMonitorFreteRapido));
            txtHostFreteRapido = Criar<TextBox>(nameof(txtHostFreteRapido));
            chkApiMonitorFreteRapidoEhHTTPS = Criar<CheckBox>(nameof(chkApiMonitorFreteRapidoEhHTTPS));
            txtPortaFreteRapido = Criar<TextBox>(nameof(txtPortaFreteRapido));
            txtHostMicrokafkaMonitorFreteRapido = Criar<TextBox>(nameof(txtHostMicrokafkaMonitorFreteRapido));
            lblAvisoServidorLinuxNaoConfiguradoMonitorFreteRapido = Criar<Label>(nameof(lblAvisoServidorLinuxNaoConfiguradoMonitorFreteRapido));

            chkConfigurarLBVendas = Criar<CheckBox>(nameof(chkConfigurarLBVendas));
            txtLBVendasDominioEmpresa = Criar<TextBox>(nameof(txtLBVendasDominioEmpresa));
            txtLBVendasSubominioVendas = Criar<TextBox>(nameof(txtLBVendasSubominioVendas));
            txtLBVendasSubominioRest = Criar<TextBox>(nameof(txtLBVendasSubominioRest));
            txtLBVendasSubdominioSegurancaWeb = Criar<TextBox>(nameof(txtLBVendasSubdominioSegurancaWeb));
            txtLBVendasAWSKey = Criar<TextBox>(nameof(txtLBVendasAWSKey));
            txtLBVendasAWSSecret = Criar<PasswordBox>(nameof(txtLBVendasAWSSecret));
            txtLBVendasS3NomeBucket = Criar<TextBox>(nameof(txtLBVendasS3NomeBucket));
            txtLBVendasS3Regiao = Criar<TextBox>(nameof(txtLBVendasS3Regiao));

            tabApiEnterprise = Criar<TabItem>(nameof(tabApiEnterprise));
            tabApiEnterprise.AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnAbaSelecionada));
            stackPanelConteudoAbaApiEnterprise = Criar<StackPanel>(nameof(stackPanelConteudoAbaApiEnterprise));
            chkConfigurarEnterprise = Criar<CheckBox>(nameof(chkConfigurarEnterprise));
            chkConfigurarEnterprise.Checked += chkConfigurarEnterprise_Checked;
            txtVersaoEnterprise = Criar<TextBox>(nameof(txtVersaoEnterprise));
            btnListarVersoesEnterprise = Criar<Button>(nameof(btnListarVersoesEnterprise));
            btnListarVersoesEnterprise.Click += btnListarVersoesEnterprise_Click;
            txtTokenAcessoLogsEnteprise = Criar<PasswordBox>(nameof(txtTokenAcessoLogsEnteprise));
            chkAtivarEventHandlerEnterprise = Criar<CheckBox>(nameof(chkAtivarEventHandlerEnterprise));
            txtHostMicrokafkaEnterpriseEventHandler = Criar<TextBox>(nameof(txtHostMicrokafkaEnterpriseEventHandler));
            txtApiKeyWebHookLiquidacaoBoletoTecnoSpeed = Criar<TextBox>(nameof(txtApiKeyWebHookLiquidacaoBoletoTecnoSpeed));
            btnGerarApiKey = Criar<Button>(nameof(btnGerarApiKey));
            btnGerarApiKey.Click += BtnGerarApiKey_Click;
            btnExcluirApiKey = Criar<Button>(nameof(btnExcluirApiKey));
            btnExcluirApiKey.Click += BtnExcluirApiKey_Click;
            chkAtivarReprocesamentoCustoMedioOnline = Criar<CheckBox>(nameof(chkAtivarReprocesamentoCustoMedioOnline));
            txtHoraReprocessamentoCustoMedioOnline = Criar<TextBox>(nameof(txtHoraReprocessamentoCustoMedioOnline));
            txtHoraReprocessamentoCustoMedioOnline.TextChanged += txtHoraReprocessamentoCustoMedioOnline_TextChanged_2;
            txtMinutoReprocessamentoCustoMedioOnline = Criar<TextBox>(nameof(txtMinutoReprocessamentoCustoMedioOnline));
            txtCrtItau = Criar<TextBox>(nameof(txtCrtItau));
            txtCrtItau.TextChanged += txtCrt_TextChanged_1;
            btnAdiconarCrtItau = Criar<Button>(nameof(btnAdiconarCrtItau));
            btnAdiconarCrtItau.Click += SelecionarCrtItau_Click;
            btnExcluirCrtItau = Criar<Button>(nameof(btnExcluirCrtItau));
            btnExcluirCrtItau.Click += ExcluirCrtItau_Click;
            txtKeyItau = Criar<TextBox>(nameof(txtKeyItau));
            txtKeyItau.TextChanged += txtKey_TextChanged;
            btnAdiconarKeyItau = Criar<Button>(nameof(btnAdiconarKeyItau));
            btnAdiconarKeyItau.Click += SelecionarKeyItau_Click;
            btnExcluirKeyItau = Criar<Button>(nameof(btnExcluirKeyItau));
            btnExcluirKeyItau.Click += ExcluirKeyItau_Click;
            lblAvisoServidorLinuxNaoConfiguradoApiEnterprise = Criar<Label>(nameof(lblAvisoServidorLinuxNaoConfiguradoApiEnterprise));

            tabLorlaVo = Criar<TabItem>(nameof(tabLorlaVo));
            tabLorlaVo.AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnAbaSelecionada));
            chkConfigurarLorlaVo = Criar<CheckBox>(nameof(chkConfigurarLorlaVo));
            chkConfigurarLorlaVo.Checked += chkConfigurarLorlaVo_Checked;
            chkConfigurarLorlaVo.Unchecked += chkConfigurarLorlaVo_Checked;
            stackPanelEscolhaLorlaVo = Criar<StackPanel>(nameof(stackPanelEscolhaLorlaVo));
            cmbLorlaVo = Criar<ComboBox>(nameof(cmbLorlaVo));
            cmbLorlaVo.SelectionChanged += cmbLorlaVo_SelectionChanged;
            stackPanelLorlaVoApi = Criar<StackPanel>(nameof(stackPanelLorlaVoApi));
            stackPanelConteudoAbaLorlaVoApi = Criar<StackPanel>(nameof(stackPanelConteudoAbaLorlaVoApi));
            chkConfigurarLorlaVoApi = Criar<CheckBox>(nameof(chkConfigurarLorlaVoApi));
            txtVersaoLorlaVo = Criar<TextBox>(nameof(txtVersaoLorlaVo));
            btnListarVersoesDraroDor = Criar<Button>(nameof(btnListarVersoesDraroDor));
            btnListarVersoesDraroDor.Click += btnListarVersoesLorlaVo_Click;
            lblAvisoServidorLinuxNaoConfiguradoLorlaVoApi = Criar<Label>(nameof(lblAvisoServidorLinuxNaoConfiguradoLorlaVoApi));
            stackPanelLorlaVoBot = Criar<StackPanel>(nameof(stackPanelLorlaVoBot));
            chkConfigurarWhatsappBot = Criar<CheckBox>(nameof(chkConfigurarWhatsappBot));
            txtVersaoWhatsappBot = Criar<TextBox>(nameof(txtVersaoWhatsappBot));
            btnListarVersoesWhatsappBot = Criar<Button>(nameof(btnListarVersoesWhatsappBot));
            btnListarVersoesWhatsappBot.Click += btnListarVersoesWhatsappBot_Click;
            txtHostMicrokafkaWhatsappBot = Criar<TextBox>(nameof(txtHostMicrokafkaWhatsappBot));
            txtHostApiEnterpriseWhatsappBot = Criar<TextBox>(nameof(txtHostApiEnterpriseWhatsappBot));
            txtPortaApiEnterpriseWhatsappBot = Criar<TextBox>(nameof(txtPortaApiEnterpriseWhatsappBot));
            txtUsuarioApiEnterpriseWhatsappBot = Criar<TextBox>(nameof(txtUsuarioApiEnterpriseWhatsappBot));
            txtSenhaApiEnterpriseWhatsappBot = Criar<PasswordBox>(nameof(txtSenhaApiEnterpriseWhatsappBot));
            cmbNavegadorWhatsappBot = Criar<ComboBox>(nameof(cmbNavegadorWhatsappBot));
            cmbInterfaceWhatsappBot = Criar<ComboBox>(nameof(cmbInterfaceWhatsappBot));
            txtDiretorioLogsWhatsappBot = Criar<TextBox>(nameof(txtDiretorioLogsWhatsappBot));

            chkConfigurarServidorLinux = Criar<CheckBox>(nameof(chkConfigurarServidorLinux));
            chkConfigurarServidorLinux.Click += chkConfigurarServidorLinux_Click;
            chkConfigurarServidorLinux.Checked += chkConfigurarServidorLinux_Checked;
            chkConfigurarServidorLinux.Unchecked += chkConfigurarServidorLinux_Unchecked;
            chkUsarConexaoWSL = Criar<CheckBox>(nameof(chkUsarConexaoWSL));
            chkUsarConexaoWSL.Checked += chkUsarConexaoWSL_Checked;
            txtHostSevidorLinux = Criar<TextBox>(nameof(txtHostSevidorLinux));
            lblAjudaHostServidorLinux = Criar<Label>(nameof(lblAjudaHostServidorLinux));
            txtUsuarioServidorLinux = Criar<TextBox>(nameof(txtUsuarioServidorLinux));
            txtSenhaServidorLinux = Criar<PasswordBox>(nameof(txtSenhaServidorLinux));
            btnSalvarDadosServidorLinux = Criar<Button>(nameof(btnSalvarDadosServidorLinux));
            btnSalvarDadosServidorLinux.Click += btnSalvarDadosServidorLinux_Click;
            chkConfigurarLimpezaImagensDocker = Criar<CheckBox>(nameof(chkConfigurarLimpezaImagensDocker));
            chkConfigurarLimpezaImagensDocker.Checked += chkLimpezaImagensDocker_Checked;

            chkConfigurarFensaRa = Criar<CheckBox>(nameof(chkConfigurarFensaRa));
            txtVersaoSrvcustoFensaRa = Criar<TextBox>(nameof(txtVersaoSrvcustoFensaRa));
            btnListarVersoesSrvcusto_Copiar = Criar<Button>(nameof(btnListarVersoesSrvcusto_Copiar));
            btnListarVersoesSrvcusto_Copiar.Click += btnListarVersoesSrvcusto_Click;
            txtVersaoFensaRa = Criar<TextBox>(nameof(txtVersaoFensaRa));
            btnListarVersoesFensaRa = Criar<Button>(nameof(btnListarVersoesFensaRa));
            btnListarVersoesFensaRa.Click += btnListarVersoesFensaRa_Click;
            txtNumeroDiasLogsCassini = Criar<TextBox>(nameof(txtNumeroDiasLogsCassini));
            chkConfigurarCassini = Criar<CheckBox>(nameof(chkConfigurarCassini));
            chkConfigurarCassini.Checked += chkConfigurarCassini_Checked;

            tabPesquisaProduto = Criar<TabItem>(nameof(tabPesquisaProduto));
            tabPesquisaProduto.AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnAbaSelecionada));
            stackPanelConteudoAbaPesquisaProduto = Criar<StackPanel>(nameof(stackPanelConteudoAbaPesquisaProduto));
            chkConfigurPesquisaProduto = Criar<CheckBox>(nameof(chkConfigurPesquisaProduto));
            txtVersaoPesquisaDeProduto = Criar<TextBox>(nameof(txtVersaoPesquisaDeProduto));
            btnListarVersoesPesquisaProduto = Criar<Button>(nameof(btnListarVersoesPesquisaProduto));
            btnListarVersoesPesquisaProduto.Click += btnListarVersoesPesquisaProduto_Click;
            txtHostApiGatewayPesquisaProduto = Criar<TextBox>(nameof(txtHostApiGatewayPesquisaProduto));
            txtHostApiGatewayPesquisaProduto.TextChanged += txtHostApiGatewayPesquisaProduto_TextChanged;
            txtPortaApiGatewayPesquisaProduto = Criar<TextBox>(nameof(txtPortaApiGatewayPesquisaProduto));
            txtPortaApiGatewayPesquisaProduto.TextChanged += txtPortaApiGatewayPesquisaProduto_TextChanged;
            chkConfigurarStorybookPesquisaDeProduto = Criar<CheckBox>(nameof(chkConfigurarStorybookPesquisaDeProduto));
            txtVersaoStorybookPesquisaDeProduto = Criar<TextBox>(nameof(txtVersaoStorybookPesquisaDeProduto));
            btnListarVersoesStorybookPesquisaDeProduto = Criar<Button>(nameof(btnListarVersoesStorybookPesquisaDeProduto));
            btnListarVersoesStorybookPesquisaDeProduto.Click += btnListarVersoesStorybookPesquisaDeProduto_Click;
            lblAvisoServidorLinuxNaoConfiguradoPesquisaProduto = Criar<Label>(nameof(lblAvisoServidorLinuxNaoConfiguradoPesquisaProduto));

            tabIntercompany = Criar<TabItem>(nameof(tabIntercompany));
            tabIntercompany.AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnAbaSelecionada));
            stackPanelConteudoAbaIntercompany = Criar<StackPanel>(nameof(stackPanelConteudoAbaIntercompany));
            chkConfigurarIntecompany = Criar<CheckBox>(nameof(chkConfigurarIntecompany));
            txtVersaoIntercompany = Criar<TextBox>(nameof(txtVersaoIntercompany));
            txtHostEnterpriseInterCompany = Criar<TextBox>(nameof(txtHostEnterpriseInterCompany));
            btnListarVersoesIntercompany = Criar<Button>(nameof(btnListarVersoesIntercompany));
            btnListarVersoesIntercompany.Click += btnListarVersoesIntercompany_Click;
            chkConfigurarStorybookIntercompany = Criar<CheckBox>(nameof(chkConfigurarStorybookIntercompany));
            txtVersaoStorybookIntercompany = Criar<TextBox>(nameof(txtVersaoStorybookIntercompany));
            btnListarVersoesStorybookInterCompany = Criar<Button>(nameof(btnListarVersoesStorybookInterCompany));
            btnListarVersoesStorybookInterCompany.Click += btnListarVersoesStorybookIntercompany_Click;
            lblAvisoServidorLinuxNaoConfiguradoIntercompany = Criar<Label>(nameof(lblAvisoServidorLinuxNaoConfiguradoIntercompany));

            stackPanelApiGateway = Criar<StackPanel>(nameof(stackPanelApiGateway));
            chkConfigurarApiGateway = Criar<CheckBox>(nameof(chkConfigurarApiGateway));
            txtPortaApiGateway = Criar<TextBox>(nameof(txtPortaApiGateway));
            txtHostApiEnterpriseApiGateway = Criar<TextBox>(nameof(txtHostApiEnterpriseApiGateway));
            txtPortaApiEnterpriseApiGateway = Criar<TextBox>(nameof(txtPortaApiEnterpriseApiGateway));
            txtHostRestApiGateway = Criar<TextBox>(nameof(txtHostRestApiGateway));
            txtPortaRestApiGateway = Criar<TextBox>(nameof(txtPortaRestApiGateway));
            chkConfigurarApiGatewayParaPesquisaProduto = Criar<CheckBox>(nameof(chkConfigurarApiGatewayParaPesquisaProduto));
            chkConfigurarApiGatewayParaColetaPreco = Criar<CheckBox>(nameof(chkConfigurarApiGatewayParaColetaPreco));
            chkConfigurarApiGatewayParaLiquidacaoAutomaticaBoleto = Criar<CheckBox>(nameof(chkConfigurarApiGatewayParaLiquidacaoAutomaticaBoleto));
            chkConfigurarApiGatewayParaLiquidacaoAutomaticaBoleto.Checked += chkConfigurarApiGatewayParaColetaPreco_Copiar_Checked;
            chkConfigurarApiGatewayParaPixAPrazo = Criar<CheckBox>(nameof(chkConfigurarApiGatewayParaPixAPrazo));
            chkConfigurarApiGatewayParaPixAPrazo.Checked += chkConfigurarApiGatewayParaPixAPrazo_Checked;
            chkConfigurarmTLSApiGateway = Criar<CheckBox>(nameof(chkConfigurarmTLSApiGateway));
            chkConfigurarmTLSApiGateway.Checked += chkConfigurarmtlsApiGateway_Checked;
            chkConfigurarmTLSApiGateway.Unchecked += chkConfigurarmtlsApiGateway_Unchecked;
            txtNomeServidormTLS = Criar<TextBox>(nameof(txtNomeServidormTLS));
            txtCrtmTLS = Criar<TextBox>(nameof(txtCrtmTLS));
            txtCrtmTLS.TextChanged += txtCrt_TextChanged_1;
            btnAdiconarCrtmTLS = Criar<Button>(nameof(btnAdiconarCrtmTLS));
            btnAdiconarCrtmTLS.Click += SelecionarCrtmTLS_Click;
            btnExcluirCrtmTLS = Criar<Button>(nameof(btnExcluirCrtmTLS));
            btnExcluirCrtmTLS.Click += ExcluirCrtmTLS_Click;
            txtKeymTLS = Criar<TextBox>(nameof(txtKeymTLS));
            txtKeymTLS.TextChanged += txtKey_TextChanged;
            btnAdiconarKeymTLS = Criar<Button>(nameof(btnAdiconarKeymTLS));
            btnAdiconarKeymTLS.Click += SelecionarKeymTLS_Click;
            btnExcluirKeymTLS = Criar<Button>(nameof(btnExcluirKeymTLS));
            btnExcluirKeymTLS.Click += ExcluirKeymTLS_Click;

            tabColetaDePreco = Criar<TabItem>(nameof(tabColetaDePreco));
            tabColetaDePreco.AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnAbaSelecionada));
            stackPanelConteudoAbaColetaDePreco = Criar<StackPanel>(nameof(stackPanelConteudoAbaColetaDePreco));
            chkConfigurarColetaDePreco = Criar<CheckBox>(nameof(chkConfigurarColetaDePreco));
            txtVersaoColetaDePreco = Criar<TextBox>(nameof(txtVersaoColetaDePreco));
            btnListarVersoesColetaDePreco = Criar<Button>(nameof(btnListarVersoesColetaDePreco));
            btnListarVersoesColetaDePreco.Click += btnListarVersoesColetaDePreco_Click;
            txtUsuarioColetaPreco = Criar<TextBox>(nameof(txtUsuarioColetaPreco));
            txtSenhaColetaPreco = Criar<PasswordBox>(nameof(txtSenhaColetaPreco));
            txtHostApiGatewayColetaDePreco = Criar<TextBox>(nameof(txtHostApiGatewayColetaDePreco));
            txtPortaApiGatewayColetaDePreco = Criar<TextBox>(nameof(txtPortaApiGatewayColetaDePreco));
            chkConfigurarStorybookColetaDePreco = Criar<CheckBox>(nameof(chkConfigurarStorybookColetaDePreco));
            txtVersaoStorybookColetaDePreco = Criar<TextBox>(nameof(txtVersaoStorybookColetaDePreco));
            btnListarVersoesStorybookColetaDePreco = Criar<Button>(nameof(btnListarVersoesStorybookColetaDePreco));
            btnListarVersoesStorybookColetaDePreco.Click += btnListarVersoesStorybookColetaDePreco_Click;
            chkAtivarAgendamentoPeriodicoColetaPreco = Criar<CheckBox>(nameof(chkAtivarAgendamentoPeriodicoColetaPreco));
            txtHoraAgendamentoColetaPreco = Criar<TextBox>(nameof(txtHoraAgendamentoColetaPreco));
            lblAvisoServidorLinuxNaoConfiguradoColetaPreco = Criar<Label>(nameof(lblAvisoServidorLinuxNaoConfiguradoColetaPreco));

            tabCentralDeRelatorios = Criar<TabItem>(nameof(tabCentralDeRelatorios));
            tabCentralDeRelatorios.AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnAbaSelecionada));
            stackPanelConteudoAbaCentralDeRelatorios = Criar<StackPanel>(nameof(stackPanelConteudoAbaCentralDeRelatorios));
            chkConfigurarCentralDeRelatorios = Criar<CheckBox>(nameof(chkConfigurarCentralDeRelatorios));
            chkConfigurarCentralDeRelatorios.Checked += chkConfigurarCentralDeRelatorios_Checked;
            txtVersaoCentralDeRelatorios = Criar<TextBox>(nameof(txtVersaoCentralDeRelatorios));
            btnListarVersoesCentralDeRelatorios = Criar<Button>(nameof(btnListarVersoesCentralDeRelatorios));
            btnListarVersoesCentralDeRelatorios.Click += btnListarVersoesCentralDeRelatorios_Click;
            txtHostEnterpriseCentralDeRelatorios = Criar<TextBox>(nameof(txtHostEnterpriseCentralDeRelatorios));
            txtPortaEnterpriseCentralDeRelatorios = Criar<TextBox>(nameof(txtPortaEnterpriseCentralDeRelatorios));
            txtHostRestLegadoCentralDeRelatorios = Criar<TextBox>(nameof(txtHostRestLegadoCentralDeRelatorios));
            txtPortaRestLegadoCentralDeRelatorios = Criar<TextBox>(nameof(txtPortaRestLegadoCentralDeRelatorios));
            chkConfigurarStorybookCentralDeRelatorios = Criar<CheckBox>(nameof(chkConfigurarStorybookCentralDeRelatorios));
            txtVersaoStorybookCentralDeRelatorios = Criar<TextBox>(nameof(txtVersaoStorybookCentralDeRelatorios));
            btnListarVersoesStorybookCentralDeRelatorios = Criar<Button>(nameof(btnListarVersoesStorybookCentralDeRelatorios));
            btnListarVersoesStorybookCentralDeRelatorios.Click += btnListarVersoesStorybookCentralDeRelatorios_Click;
            lblAvisoServidorLinuxNaoConfiguradoCentralDeRelatorios = Criar<Label>(nameof(lblAvisoServidorLinuxNaoConfiguradoCentralDeRelatorios));

            btnExecutar = Criar<Button>(nameof(btnExecutar));
            btnExecutar.Click += btnExecutar_Click;
            btnCancelar = Criar<Button>(nameof(btnCancelar));
            btnCancelar.Click += btnCancelar_Click;
            btnSalvarConfiguracoes = Criar<Button>(nameof(btnSalvarConfiguracoes));
            btnSalvarConfiguracoes.Click += btnSalvarConfiguracoes_Click;
        }
    }
}
