// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "OrcamentoVenda": a sales quote kept in memory by the object itself (the session holds it while
// the salesperson works), with its sub-objects: salesperson (oVendedor), branch (oFilial), client
// (oCliente) and its address (oEndereco), items (oItens, tint items through oItens.oControleTinta),
// payment (oParcelamento with oFormaDePagamento and oTipoDeDocumento) and freight (oFrete); discount
// and charges, delivery, and the other people on the quote stand in OrcamentoVenda.Desconto.cs,
// .Entrega.cs and .Participantes.cs. Totals and instalments are computed from the items and these;
// Gravar gives the quote the next order number of the database (section "contadores") and
// keeps it in the process, where Buscar and BuscarSomenteLeitura find it by that number.
// Validar and ConsultarInconsistencias check the quote: errors (no client, no items) and pending
// discounts (an item priced below its table price by more than its product's "descontomaximo");
// LiberarPendencias releases these with the password of a salesperson who manages others, and
// Gravar refuses a quote with errors or unreleased pendencies.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public partial class OrcamentoVenda : ObjetoComFiltro
    {
        private const string FormatoData = "dd/MM/yyyy";
        private static int _ultimoId;
        private static readonly ConcurrentDictionary<int, OrcamentoVenda> _gravados = new ConcurrentDictionary<int, OrcamentoVenda>();
        private static readonly object _numeracao = new object();

        private int _idObjeto;
        private int? _numero;
        private bool _somenteLeitura;

        public override bool Inicializar(int idSessao)
        {
            base.Inicializar(idSessao);
            _idObjeto = Interlocked.Increment(ref _ultimoId);
            oVendedor = Filho(new Vendedor());
            oFilial = Filho(new Filial());
            oCliente = Filho(new Cliente());
            oEndereco = Filho(new Endereco(this));
            oItens = Filho(new Itens());
            oItens.oControleTinta = Filho(new ControleTinta(oItens));
            oParcelamento = Filho(new Parcelamento(this));
            oParcelamento.oFormaDePagamento = Filho(new FormaDePagamento());
            oParcelamento.oTipoDeDocumento = Filho(new TipoDeDocumento { FormaDePagamento = oParcelamento.oFormaDePagamento });
            oParcelamento.oControlePlanodePagamento = Filho(new ControlePlanoDePagamento());
            oParcelamento.oControlePlanodePagamento.Inicializar(idSessao);
            return true;
        }

        #region Sub-objetos

        public Vendedor oVendedor { get; private set; }

        public Filial oFilial { get; private set; }

        public Cliente oCliente { get; private set; }

        public Endereco oEndereco { get; private set; }

        public Itens oItens { get; private set; }

        public Parcelamento oParcelamento { get; private set; }

        private Frete _frete = new Frete();

        /// <summary>The freight, bound to the quote that reads it (its loads are that quote's items).</summary>
        public Frete oFrete
        {
            get
            {
                _frete.Orcamento = this;
                return _frete;
            }
            private set { _frete = value; }
        }

        #endregion

        #region Cabeçalho

        public string cTipoOrcamento { get; set; }

        /// <summary>The sale's situation code (GalraRo.Comum SituacaoVenda: "1" awaiting invoicing, "5" pending...).</summary>
        public string cSituacaoOrcamento { get; set; } = "1";

        public DateTime? dPrevisaoEntrega { get; set; }

        public DateTime? dEntregaMarcada { get; set; }

        /// <summary>"M" (morning) or "T" (afternoon).</summary>
        public string cTurnoEntrega { get; set; }

        private bool _entregaPosterior;

        public bool DefinirEntregaPosterior(int entregaPosterior, string motivo = null)
        {
            _entregaPosterior = entregaPosterior == 1;
            return true;
        }

        /// <summary>The quote's events (Gravar, LiberarPendencias), which ctrClassConsultarHistoricoOrcamento lists.</summary>
        internal List<JObject> Historico { get; private set; } = new List<JObject>();

        internal DateTime DataPedido { get; private set; } = DateTime.Today;

        private void Registrar(string historico)
        {
            Historico.Add(new JObject
            {
                ["data"] = DateTime.Today.ToString(FormatoData, CultureInfo.InvariantCulture), ["filial"] = oFilial.ObterCodigo(), ["historico"] = historico,
                ["sitven"] = cSituacaoOrcamento, ["codsitven"] = cSituacaoOrcamento, ["usuario"] = (string)Sessao?.Usuario["login"]
            });
        }

        public string cObservacaoNF { get; set; }

        public string cObservacaoOrcamento { get; set; }

        public bool lUsaObservacaoTextoLivreNF { get; set; }

        public string cNumeroPedidoCompraDoCliente { get; set; }

        public DateTime? dValidade { get; set; }

        private string _finalidade;

        public bool DefinirFinalidade(string finalidade)
        {
            _finalidade = finalidade;
            return true;
        }

        public string ObterFinalidade() => _finalidade;

        /// <summary>Whether an authorised buyer of the client was named.</summary>
        public bool VerificarVendaComAutorizado() => oClienteAutorizado.ObterNome() != null;

        /// <summary>The quote's type of operation: none in this stand-in's database (code 0).</summary>
        public Participante oTpo { get; } = new Participante();

        public int ObterOID() => _idObjeto;

        /// <summary>The one sales area of the database's prices (GalraRo.Orcamento.Web's seed, AREAVEND 1).</summary>
        public int ObterAreaDeVenda() => 1;

        public string ObterOrcamento()
        {
            return JsonConvert.SerializeObject(new
            {
                IdObjeto = _idObjeto,
                Numero = _numero,
                SomenteLeitura = _somenteLeitura,
                DescricaoSituacao = ObterDescricaoSituacao(),
                Situacao = cSituacaoOrcamento,
                TipoOperacaoDescricao = cTipoOrcamento,
                CodigoFormaPagamento = oParcelamento.oFormaDePagamento.ObterOID(),
                CodigoTipoDocumento = oParcelamento.oTipoDeDocumento.Linha == null ? (int?)null : oParcelamento.oTipoDeDocumento.ObterOID(),
                Vendedor = new { Codigo = oVendedor.ObterCodigo(), NomeVendedor = oVendedor.ObterNome(), nome = oVendedor.ObterNome(), CodigoFilial = oVendedor.ObterFilial() },
                Filial = new { filial = oFilial.ObterCodigo(), nome = oFilial.ObterNome(), oid = oFilial.ObterOID(), Identificador = oFilial.ObterIdentificador() },
                DataPrevisaoEntrega = dPrevisaoEntrega?.ToString(FormatoData, CultureInfo.InvariantCulture),
                DataMarcadaEntrega = dEntregaMarcada?.ToString(FormatoData, CultureInfo.InvariantCulture),
                TurnoEntrega = cTurnoEntrega == "M" ? 0 : cTurnoEntrega == "T" ? 1 : (int?)null,
                EntregaPosterior = _entregaPosterior,
                DataValidade = dValidade?.ToString(FormatoData, CultureInfo.InvariantCulture),
                FinalidadeVenda = _finalidade,
                PedidoCompraCliente = cNumeroPedidoCompraDoCliente,
                ObservacaoOrcamento = cObservacaoOrcamento,
                ObservacaoNF = cObservacaoNF,
                UsarObservacaoTextoLivreNF = lUsaObservacaoTextoLivreNF
            });
        }

        public string ObterTotais()
        {
            var mercadorias = ValorMercadorias();
            return JsonConvert.SerializeObject(new
            {
                ValorTotalMercadorias = mercadorias, SubTotal = mercadorias, ValorFrete = oFrete.ValorTotal(), ValorIPI = ValorIPI(), ValorTotal = ValorTotal(),
                ValorDesconto, PercentualDesconto = oDesconto.nPercentualDesconto, DescontoAcumulado = oDesconto.nValorDescontoAcumulado,
                PercentualDescontoAcumulado = oDesconto.nPercentualDescontoAcumulado, ValorAcrescimoFinanceiro = nValorAcrescimoFinanceiro,
                ValorSeguroEntrega = nValorSeguro, PercentualSeguroEntrega = nPercSeguro
            });
        }

        internal double ValorMercadorias() => Math.Round(oItens.Lista.Sum(i => i.ObterValorTotal()), 2);

        /// <summary>The goods less the discount, with their IPI, the freight, the insurance and the financial surcharge.</summary>
        internal double ValorTotal() => Math.Round(ValorMercadorias() - ValorDesconto + ValorIPI() + oFrete.ValorTotal() + nValorSeguro + nValorAcrescimoFinanceiro, 2);

        public IList<VendedorOrcamento> ObterVendedores() => Vendedores().Select(v => new VendedorOrcamento(v)).ToList();

        public VendedorOrcamento ObterVendedor(int indice) => ObterVendedores()[indice];

        /// <summary>Professionals (architects, painters...) related to the quote: this stand-in relates none.</summary>
        public IList<object> ObterProfissionaisRelacionados() => new List<object>();

        #endregion

        #region Cliente

        public bool DefinirCliente(int codigo, string senha, string senhaVendedorRelacionado = null)
        {
            if (oCliente.DefinirValor("cdCliente", codigo))
                return true;

            var recusa = oCliente.LogUsuario;
            oCliente.LimparLogErro();
            return Recusar(recusa);
        }

        /// <summary>The quote's client, "null" when there is none.</summary>
        public string ObterCliente()
        {
            var c = oCliente.Linha;
            if (c == null)
                return "null";

            return new JObject
            {
                ["Codigo"] = c["codigo"],
                ["Nome"] = c["razsoc"],
                ["razsoc"] = c["razsoc"],
                ["cgc"] = c["cgc"],
                ["inscricao_estadual"] = c["inscricao_estadual"],
                ["Telefone"] = c["telefone"],
                ["Celular"] = c["celular"],
                ["Email"] = c["email"],
                ["Endereco"] = c["endereco"],
                ["Bairro"] = c["bairro"],
                ["Cep"] = c["cep"],
                ["Cidade"] = new JObject { ["Codigo"] = oCliente.oEndereco.ObterOIDCidade() },
                ["NomeCidade"] = c["cidade"],
                ["SiglaUf"] = c["uf"],
                ["Enderecos"] = new JArray { new JObject { ["Codigo"] = c["oid"], ["Logradouro"] = c["endereco"], ["Bairro"] = c["bairro"], ["Cep"] = c["cep"] } }
            }.ToString(Formatting.None);
        }

        #endregion

        #region Gravação

        public bool Gravar()
        {
            if (_somenteLeitura)
                return Recusar("O orçamento foi aberto somente para leitura.");

            if (oCliente.Linha == null)
                return Recusar("Informe o cliente do orçamento antes de gravá-lo.");

            if (!oItens.Lista.Any())
                return Recusar("O orçamento não tem itens.");

            if (Inconsistencias().Any(i => !(bool)i["autorizado"]))
                return Recusar("O orçamento possui pendências não liberadas.");

            Registrar(_numero.HasValue ? "Orçamento alterado" : "Orçamento incluído");
            if (!_numero.HasValue)
                _numero = ProximoNumero();

            _gravados[_numero.Value] = Copia();
            return true;
        }

        /// <summary>Another object over the same sub-objects (the payment's and the addresses' own, reading the copy): what Gravar keeps, so LimparPropriedades leaves it whole.</summary>
        private OrcamentoVenda Copia()
        {
            var copia = (OrcamentoVenda)MemberwiseClone();
            copia._somenteLeitura = false;
            copia.oParcelamento = oParcelamento.Copia(copia);
            copia.oEndereco = oEndereco.Copia(copia);
            return copia;
        }

        /// <summary>The quotes saved in this process, for ctrClassPesquisarPedidos and ctrClassConsultarHistoricoOrcamento.</summary>
        internal static IEnumerable<OrcamentoVenda> Gravados => _gravados.Values;

        /// <summary>The saved quote as the order search lists it.</summary>
        internal JObject LinhaPesquisa()
        {
            return new JObject
            {
                ["numped"] = _numero, ["dtpedido"] = DataPedido.ToString(FormatoData, CultureInfo.InvariantCulture), ["filial"] = oFilial.ObterCodigo(),
                ["codclie"] = oCliente.ObterOID(), ["razaocli"] = oCliente.ObterNome(), ["sitven"] = cSituacaoOrcamento, ["descricaositven"] = ObterDescricaoSituacao(),
                ["valped"] = ValorTotal(), ["codvend"] = oVendedor.ObterCodigo(), ["vendedo"] = oVendedor.ObterNome(), ["permitealterar"] = true, ["permiteduplicar"] = true
            };
        }

        /// <summary>Starts a new quote on the object (the saved one stays kept under its number); salesperson and branch stay.</summary>
        public bool LimparPropriedades()
        {
            _numero = null;
            _somenteLeitura = false;
            cSituacaoOrcamento = "1";
            dPrevisaoEntrega = dEntregaMarcada = dValidade = null;
            cTurnoEntrega = cNumeroPedidoCompraDoCliente = _finalidade = cObservacaoOrcamento = cObservacaoNF = null;
            lUsaObservacaoTextoLivreNF = false;
            _entregaPosterior = false;
            Historico = new List<JObject>();
            DataPedido = DateTime.Today;
            oFrete = new Frete();
            oCliente = Filho(new Cliente());
            oEndereco = Filho(new Endereco(this));
            oItens = Filho(new Itens());
            oItens.oControleTinta = Filho(new ControleTinta(oItens));
            oParcelamento = Filho(new Parcelamento(this));
            oParcelamento.oFormaDePagamento = Filho(new FormaDePagamento());
            oParcelamento.oTipoDeDocumento = Filho(new TipoDeDocumento { FormaDePagamento = oParcelamento.oFormaDePagamento });
            oParcelamento.oControlePlanodePagamento = Filho(new ControlePlanoDePagamento());
            oParcelamento.oControlePlanodePagamento.Inicializar(Sessao.Id);
            LimparEntregaEParticipantes();
            return true;
        }

        #endregion

        #region Validação

        /// <summary>True when the quote has no error and no unreleased pendency.</summary>
        public bool Validar()
        {
            var inconsistencias = Inconsistencias();
            cSituacaoOrcamento = inconsistencias.Any(i => (int)i["tipoiconsistencia"] == Pendencia && !(bool)i["autorizado"]) ? "5" : "1";
            return !inconsistencias.Any(i => !(bool)i["autorizado"]);
        }

        /// <summary>The inconsistencies (of the types named, comma separated, when any are): TipoInconsistenciaOrcamento 0 error, 4 pendency.</summary>
        public string ConsultarInconsistencias(string tipos = "")
        {
            var nomes = string.IsNullOrEmpty(tipos) ? null : tipos.Split(',').Select(n => n.Trim()).ToList();
            return Listar(Inconsistencias().Where(i => nomes == null || nomes.Contains((string)i["nometipo"])));
        }

        /// <summary>Releases the pending discounts with the password of a salesperson who manages others and a reason.</summary>
        public bool LiberarPendencias(string senha, string motivo)
        {
            var vendedores = Dados.Linhas("vendedores");
            var gerente = vendedores.FirstOrDefault(v => (string)v["senha"] == senha && vendedores.Any(o => (string)o["codigoGerente"] == (string)v["codigo"]));
            if (gerente == null)
                return Recusar("Senha de liberação inválida.");

            if (string.IsNullOrWhiteSpace(motivo))
                return Recusar("Informe o motivo da liberação das pendências.");

            foreach (var item in oItens.Lista.Where(i => i.DescontoPendente()))
                item.PrecoLiberado = item.nPreco;

            Registrar(string.Format("Pendências liberadas por {0}: {1}", (string)gerente["nome"], motivo));
            return true;
        }

        private const int Erro = 0, Pendencia = 4;

        private List<JObject> Inconsistencias()
        {
            var lista = new List<JObject>();
            if (oCliente.Linha == null)
                lista.Add(Inconsistencia("CLIENTE", Erro, "Informe o cliente do orçamento.", false));

            if (!oItens.Lista.Any())
                lista.Add(Inconsistencia("ITENS", Erro, "O orçamento não tem itens.", false));

            foreach (var item in oItens.Lista.Where(i => i.DescontoPendente()))
                lista.Add(Inconsistencia("DESCONTO" + item.ObterIDObjeto(), Pendencia, string.Format(CultureInfo.InvariantCulture,
                    "Desconto de {0:0.##}% no item {1} acima do permitido ({2:0.##}%).", item.PercentualDesconto(), item.oProduto.ObterDescricaoProduto(), item.DescontoMaximo),
                    item.PrecoLiberado == item.nPreco));

            return lista;
        }

        private static JObject Inconsistencia(string codigo, int tipo, string mensagem, bool autorizado)
        {
            return new JObject
            {
                ["idinconsistencia"] = codigo, ["tipoiconsistencia"] = tipo, ["nometipo"] = tipo == Erro ? "Erro" : "Pendencia",
                ["mensagemusuario"] = mensagem, ["cor"] = tipo == Erro ? "#d9534f" : "#f0ad4e", ["autorizado"] = autorizado,
                ["modulo"] = "ORCAMENTO", ["motivoobrigatorio"] = tipo == Pendencia, ["mensagemliberacao"] = tipo == Pendencia ? "Liberação de desconto" : null
            };
        }

        public int? ObterNumeroPedido() => _numero;

        public string ObterDescricaoSituacao() => _numero.HasValue ? "Gravado" : "Em digitação";

        /// <summary>This stand-in issues no DAV (documento auxiliar de venda).</summary>
        public bool VerificarSeUtilizaDav() => false;

        /// <summary>This stand-in asks no validation questions, so there is none to answer.</summary>
        public bool ResponderPerguntaValidacacao(int codigo, bool resposta) => Recusar(string.Format("Pergunta {0} não encontrada.", codigo));

        public bool Buscar(int numero, string senhaVendedor) => Carregar(numero, false);

        public bool BuscarSomenteLeitura(int numero) => Carregar(numero, true);

        private bool Carregar(int numero, bool somenteLeitura)
        {
            OrcamentoVenda gravado;
            if (!_gravados.TryGetValue(numero, out gravado))
                return Recusar(string.Format("Orçamento {0} não encontrado.", numero));

            _numero = gravado._numero;
            _somenteLeitura = somenteLeitura;
            cTipoOrcamento = gravado.cTipoOrcamento;
            oVendedor = gravado.oVendedor;
            oFilial = gravado.oFilial;
            oCliente = gravado.oCliente;
            oEndereco = gravado.oEndereco;
            oItens = gravado.oItens;
            oParcelamento = gravado.oParcelamento.Copia(this);
            oFrete = gravado.oFrete;
            cSituacaoOrcamento = gravado.cSituacaoOrcamento;
            dPrevisaoEntrega = gravado.dPrevisaoEntrega;
            dEntregaMarcada = gravado.dEntregaMarcada;
            cTurnoEntrega = gravado.cTurnoEntrega;
            _entregaPosterior = gravado._entregaPosterior;
            Historico = gravado.Historico;
            DataPedido = gravado.DataPedido;
            cNumeroPedidoCompraDoCliente = gravado.cNumeroPedidoCompraDoCliente;
            dValidade = gravado.dValidade;
            _finalidade = gravado._finalidade;
            cObservacaoOrcamento = gravado.cObservacaoOrcamento;
            cObservacaoNF = gravado.cObservacaoNF;
            lUsaObservacaoTextoLivreNF = gravado.lUsaObservacaoTextoLivreNF;
            CarregarEntregaEParticipantes(gravado);
            return true;
        }

        private int ProximoNumero()
        {
            lock (_numeracao)
            {
                var contador = Dados.Linhas("contadores").First(c => (string)c["nome"] == "pedido");
                var numero = (int)contador["ultimo"] + 1;
                contador["ultimo"] = numero;
                return numero;
            }
        }

        #endregion

        #region Classes dos sub-objetos

        /// <summary>The quote's addresses: those of its client.</summary>
        public partial class Endereco : ObjetoNegocio
        {
            private OrcamentoVenda _orcamento;

            internal Endereco(OrcamentoVenda orcamento)
            {
                _orcamento = orcamento;
            }

            /// <summary>The same addresses and route, of another quote's client.</summary>
            internal Endereco Copia(OrcamentoVenda orcamento)
            {
                var copia = (Endereco)MemberwiseClone();
                copia._orcamento = orcamento;
                return copia;
            }

            public string ObterListaEndereco()
            {
                var c = _orcamento.oCliente.Linha;
                if (c == null)
                    return Listar(new JObject[0]);

                return Listar(new[]
                {
                    new JObject
                    {
                        ["Logradouro"] = c["endereco"], ["Bairro"] = c["bairro"], ["Cep"] = c["cep"], ["cidade"] = c["cidade"], ["uf"] = c["uf"],
                        ["cobranca"] = true, ["faturamento"] = true, ["entrega"] = true,
                        ["SelecionadoCobranca"] = true, ["SelecionadoEntrega"] = true, ["SelecionadoFaturamento"] = true
                    }
                });
            }

            /// <summary>The delivery route chosen (DefinirRoteiroEntrega), by its code.</summary>
            public string ObterRoteiroEntrega() => _roteiro;

            /// <summary>Reloads the addresses from the quote's client: they are read from it whenever listed.</summary>
            public bool Atualizar() => true;

            /// <summary>The addresses chosen for delivery, billing and invoicing: the client's one address (code 0) serves all three.</summary>
            public bool DefinirEnderecoEntrega(int codigo) => Escolher(codigo);

            public bool DefinirEnderecoCobranca(int codigo) => Escolher(codigo);

            public bool DefinirEnderecoFaturamento(int codigo) => Escolher(codigo);

            private bool Escolher(int codigo) => codigo == 0 || Recusar(string.Format("Endereço {0} não pertence ao cliente do orçamento.", codigo));
        }

        /// <summary>The items, in the order they were added; positions (Obter) count from 1.</summary>
        public partial class Itens : ObjetoNegocio
        {
            private static int _ultimoId;

            internal List<Item> Lista { get; } = new List<Item>();

            public ControleTinta oControleTinta { get; internal set; }

            public Item Adicionar(string codigo)
            {
                Item item;
                var recusa = Incluir(codigo, null, out item);
                if (recusa != null)
                    Recusar(recusa);

                return item;
            }

            /// <summary>A blank item, for a product sold out of stock: it goes on the list when its product is defined (DefinirProduto).</summary>
            public Item Adicionar() => new Item(Interlocked.Increment(ref _ultimoId), null, null, (string)Dados.Linhas("tiposEntrega").FirstOrDefault()?["codigo"]) { Itens = this };

            /// <summary>Adds an item of a product of the database (with a tint colour or not); answers the refusal, if any.</summary>
            internal string Incluir(string codigo, JObject cor, out Item item)
            {
                item = null;
                var produto = Dados.Linhas("produtos").FirstOrDefault(p => (string)p["codpro"] == codigo);
                if (produto == null)
                    return string.Format("Produto {0} não encontrado.", codigo);

                var tipoEntrega = (string)Dados.Linhas("tiposEntrega").FirstOrDefault()?["codigo"];
                item = new Item(Interlocked.Increment(ref _ultimoId), produto, cor, tipoEntrega) { Itens = this };
                Lista.Add(item);
                return null;
            }

            public Item Obter(int indice) => indice >= 1 && indice <= Lista.Count ? Lista[indice - 1] : null;

            public Item ObterPorId(int idObjeto) => Lista.FirstOrDefault(i => i.ObterIDObjeto() == idObjeto);

            public bool RemoverPorID(int idObjeto)
            {
                return Lista.RemoveAll(i => i.ObterIDObjeto() == idObjeto) > 0 || Recusar(string.Format("Item {0} não encontrado no orçamento.", idObjeto));
            }

            /// <summary>The items (the one of idObjeto, when not 0); the stand-in's items have no sub-items, so the flag changes nothing.</summary>
            public string ObterListaItens(bool subItens, int idObjeto = 0)
            {
                return Listar(Lista.Select((item, i) => item.Linha(i + 1)).Where(l => idObjeto == 0 || (int)l["Identificador"] == idObjeto));
            }

            public string ExecuteScript(string metodo, params object[] parametros)
            {
                if (metodo == "ObterListaItens")
                    return ObterListaItens((bool)parametros[0], 0);

                throw Falha(string.Format("Script {0} desconhecido.", metodo), "ExecuteScript");
            }
        }

        /// <summary>Tint items: a product in a colour of the tinting system (section "coresTinta"), priced with the colour.</summary>
        public partial class ControleTinta : ObjetoNegocio
        {
            private readonly Itens _itens;

            internal ControleTinta(Itens itens)
            {
                _itens = itens;
            }

            public Item Adicionar(string codigo, string corExterna)
            {
                var cor = Dados.Linhas("coresTinta").FirstOrDefault(c => (string)c["codigoExterno"] == corExterna);
                if (cor == null)
                {
                    Recusar(string.Format("Cor {0} não encontrada no sistema tintométrico.", corExterna));
                    return null;
                }

                Item item;
                var recusa = _itens.Incluir(codigo, cor, out item);
                if (recusa != null)
                    Recusar(recusa);

                return item;
            }
        }

        public partial class Item : ObjetoFenix
        {
            private readonly int _id;
            private JObject _produto;
            private readonly JObject _cor;
            private double _quantidade;
            private bool _entregaPosterior;

            internal Item(int id, JObject produto, JObject cor, string tipoEntrega)
            {
                _id = id;
                _cor = cor;
                cTipoEntrega = tipoEntrega;
                if (produto != null)
                    Definir(produto);
            }

            private void Definir(JObject produto)
            {
                _produto = produto;
                _quantidade = (double?)produto["qtdminimavenda"] ?? 1;
                nPreco = PrecoTabela;
                oProduto = new Produto(produto, _cor);
            }

            /// <summary>The product of a blank item: one sold out of stock (section "produtosForaEstoque"), priced at its unit price.</summary>
            public bool DefinirProduto(string codigo)
            {
                var servico = Itens.Linhas("produtosForaEstoque").FirstOrDefault(p => (string)p["codigo"] == codigo);
                if (servico == null)
                    return Recusar(string.Format("Produto {0} não encontrado.", codigo));

                if (_produto == null)
                    Itens.Lista.Add(this);
                Definir(new JObject { ["codpro"] = servico["codigo"], ["descr"] = servico["descricao"], ["unid1"] = servico["unidade"], ["precoven"] = servico["precounitario"] });
                return true;
            }

            public Produto oProduto { get; private set; }

            /// <summary>A quantity of zero or less is refused and the item keeps its quantity.</summary>
            public double nQuantidade
            {
                get { return _quantidade; }
                set
                {
                    if (value > 0)
                        _quantidade = value;
                    else
                        Recusar("A quantidade do item deve ser maior que zero.");
                }
            }

            public double nPreco { get; set; }

            public double nQtdeDisponivel => (double?)_produto["quantidade"] ?? 0;

            public bool lRatearOutrasDespesas { get; set; }

            public string cTipoEntrega { get; set; }

            public string cAmbiente { get; set; }

            public DateTime? dPrevisaoEntrega { get; set; }

            public DateTime? dEntregaMarcada { get; set; }

            /// <summary>"M" (morning) or "T" (afternoon).</summary>
            public string cTurnoEntrega { get; set; }

            /// <summary>The product's table price and the largest discount (%) given without release ("descontomaximo", 0 when absent).</summary>
            internal double PrecoTabela => (double)_produto["precoven"] + ((double?)_cor?["preco"] ?? 0);

            internal double DescontoMaximo => (double?)_produto["descontomaximo"] ?? 0;

            /// <summary>The price whose discount was released (LiberarPendencias), if any.</summary>
            internal double? PrecoLiberado { get; set; }

            internal double PercentualDesconto() => Math.Round((PrecoTabela - nPreco) / PrecoTabela * 100, 2);

            internal bool DescontoPendente() => ObterDescontoPendente(nPreco);

            /// <summary>Whether the price gives a discount above the product's maximum.</summary>
            public bool ObterDescontoPendente(double preco) => Math.Round((PrecoTabela - preco) / PrecoTabela * 100, 2) > DescontoMaximo;

            private int _encomenda;

            /// <summary>Whether the item is sold to order (1) or not (0).</summary>
            public int ObterEncomenda() => _encomenda;

            public bool DefinirEncomenda(int encomenda)
            {
                _encomenda = encomenda;
                return true;
            }

            public bool DefinirEntregaPosterior(int entregaPosterior)
            {
                _entregaPosterior = entregaPosterior == 1;
                return true;
            }

            public int ObterIDObjeto() => _id;

            public double ObterValorTotal() => Math.Round(nPreco * nQuantidade, 2);

            /// <summary>The item's product as the quote lists it: the product's row (without the codes of its availability and tint system) under the names both generations read.</summary>
            private JObject ProdutoDoItem()
            {
                var produto = new JObject(_produto) { ["descr"] = oProduto.ObterDescricaoProduto(), ["Codigo"] = _produto["codpro"], ["Descricao"] = oProduto.ObterDescricaoProduto() };
                produto.Remove("disponibilidade");
                produto.Remove("sistematintometrico");
                return produto;
            }

            /// <summary>The item as the quote lists it, at its position (from 1).</summary>
            internal JObject Linha(int indice)
            {
                return new JObject
                {
                    ["Identificador"] = _id,
                    ["CodigoItemOrcamento"] = _id,
                    ["Index"] = indice,
                    ["Codigo"] = oProduto.ObterIdProduto(),
                    ["CodigoProduto"] = oProduto.ObterIdProduto(),
                    ["DescricaoProduto"] = oProduto.ObterDescricaoProduto(),
                    ["Produto"] = ProdutoDoItem(),
                    ["Unidade"] = _produto["unid1"],
                    ["Quantidade"] = nQuantidade,
                    ["QuantidadeEstoque"] = nQtdeDisponivel,
                    ["PrecoProduto"] = nPreco,
                    ["PrecoUnitarioTabela"] = PrecoTabela,
                    ["PercentualDesconto"] = PercentualDesconto(),
                    ["descontomaximo"] = DescontoMaximo,
                    ["DescontoPendente"] = DescontoPendente() && PrecoLiberado != nPreco,
                    ["ValorTotal"] = ObterValorTotal(),
                    ["AliquotaIPI"] = nAliquotaIPI,
                    ["ValorIPI"] = nValorIPI,
                    ["PedidoCompraCliente"] = nLinhaOrdemCompraCliente == 0 ? null : nLinhaOrdemCompraCliente.ToString(CultureInfo.InvariantCulture),
                    ["DespesasInclusas"] = lRatearOutrasDespesas,
                    ["CodigoTipoEntrega"] = cTipoEntrega,
                    ["Ambiente"] = cAmbiente,
                    ["DataPrevisaoEntrega"] = dPrevisaoEntrega?.ToString(FormatoData, CultureInfo.InvariantCulture),
                    ["DataMarcadaEntrega"] = dEntregaMarcada?.ToString(FormatoData, CultureInfo.InvariantCulture),
                    ["TurnoEntrega"] = cTurnoEntrega == "M" ? 0 : cTurnoEntrega == "T" ? 1 : (int?)null,
                    ["EntregaPosterior"] = _entregaPosterior,
                    ["Cor"] = _cor?["descricao"]
                };
            }
        }

        public partial class Produto
        {
            private readonly JObject _produto;
            private readonly JObject _cor;

            internal Produto(JObject produto, JObject cor)
            {
                _produto = produto;
                _cor = cor;
            }

            public string ObterIdProduto() => (string)_produto["codpro"];

            public string ObterDescricaoProduto() => Descricao ?? (_cor == null ? (string)_produto["descr"] : (string)_produto["descr"] + " - " + (string)_cor["descricao"]);
        }

        /// <summary>
        /// The payment of the quote: its method and document type, and the total split into the method's
        /// instalments (the down payment, "entrada", and the instalments 30 days apart; one in cash when
        /// the method has none); edited instalments in OrcamentoVenda.Financeiro.cs.
        /// </summary>
        public partial class Parcelamento : ObjetoNegocio
        {
            private OrcamentoVenda _orcamento;

            internal Parcelamento(OrcamentoVenda orcamento)
            {
                _orcamento = orcamento;
            }

            public FormaDePagamento oFormaDePagamento { get; internal set; }

            public TipoDeDocumento oTipoDeDocumento { get; internal set; }

            public bool lUsarPlanoDePagamento { get; set; }

            /// <summary>The payment plan's financing (a plan instead of a payment method: lUsarPlanoDePagamento).</summary>
            public ControlePlanoDePagamento oControlePlanodePagamento { get; internal set; }

            /// <summary>Drops the edited instalments: they are computed from the quote again.</summary>
            public bool GerarParcelas()
            {
                _editadas = null;
                return true;
            }

            public bool Validar()
            {
                var forma = oFormaDePagamento.Linha;
                if (forma == null)
                    return Recusar("Informe a forma de pagamento.");

                if (oTipoDeDocumento.Linha == null || !forma["tiposDocumento"].Values<int>().Contains(oTipoDeDocumento.ObterOID()))
                    return Recusar(string.Format("O tipo de documento {0} não é aceito na forma de pagamento {1}.", oTipoDeDocumento.ObterNome(), oFormaDePagamento.ObterNome()));

                return true;
            }

            /// <summary>The instalments without a payment plan (plan code 0).</summary>
            /// <summary>The instalments, and the payment plan's choices when the quote uses one (plan code 0 when it doesn't).</summary>
            public string ObterParcelamento()
            {
                var parcelas = Parcelas();
                var controle = oControlePlanodePagamento;
                var plano = lUsarPlanoDePagamento ? controle.oPlanoDePagamento.Linha : null;
                return JsonConvert.SerializeObject(new
                {
                    CodigoPlanoPagamento = (int?)plano?["oid"] ?? 0, DescricaoPlanoPagamento = (string)plano?["nome"],
                    CodigoParcela = plano == null ? null : (int?)controle.oParcelaPlano.Linha?["oid"], CodigoCarencia = plano == null ? null : (int?)controle.oCarenciaParcela.Linha?["oid"],
                    ComEntrada = plano != null && controle.lTemEntrada, ValorEntrada = plano != null && controle.lTemEntrada ? controle.nValorParcelaEntrada : 0,
                    CodigoDocumentoEntrada = plano != null && controle.lTemEntrada ? controle.oTipoDeDocumentoEntrada.ObterOID() : 0, NomeDocumentoEntrada = plano != null && controle.lTemEntrada ? controle.oTipoDeDocumentoEntrada.ObterNome() : null,
                    QuantidadeParcelas = parcelas.Count, Parcelas = parcelas
                });
            }

            public string ObterParcelas() => Listar(Parcelas());

            private List<JObject> Parcelas()
            {
                var editadas = ParcelasEditadas();
                if (editadas != null)
                    return editadas;

                if (lUsarPlanoDePagamento)
                    return ParcelasPlano();

                var parcelas = new List<JObject>();
                var forma = oFormaDePagamento.Linha;
                if (forma == null)
                    return parcelas;

                var entrada = (int?)forma["entrada"] ?? 0;
                var quantidade = Math.Max(entrada + ((int?)forma["quantparcelasaprazo"] ?? 0), 1);
                var total = _orcamento.ValorTotal();
                var valor = Math.Round(total / quantidade, 2);

                for (var i = 1; i <= quantidade; i++)
                {
                    // TipoParcela: 0 à vista, 1 entrada, 2 a prazo.
                    var tipo = quantidade == 1 && entrada == 0 ? 0 : i <= entrada ? 1 : 2;
                    parcelas.Add(new JObject
                    {
                        ["Codigo"] = i,
                        ["Index"] = i,
                        ["Tipo"] = tipo,
                        ["IdTipoDocumento"] = oTipoDeDocumento.ObterOID(),
                        ["Documento"] = oTipoDeDocumento.ObterNome(),
                        ["Valor"] = i < quantidade ? valor : Math.Round(total - valor * (quantidade - 1), 2),
                        ["Vencimento"] = DateTime.Today.AddDays(tipo == 2 ? 30 * (i - entrada) : 0).ToString(FormatoData, CultureInfo.InvariantCulture)
                    });
                }

                return parcelas;
            }

            /// <summary>A plan's instalments: the down payment, if any, then equal financed instalments, the first after the grace days (30 without one).</summary>
            private List<JObject> ParcelasPlano()
            {
                var parcelas = new List<JObject>();
                var controle = oControlePlanodePagamento;
                controle.nValorTotal = _orcamento.ValorTotal();
                var valor = controle.ObterValorParcelaFinanciamento();
                if (valor <= 0)
                {
                    // Reading the instalments of an incomplete plan refuses nothing.
                    controle.LimparLogErro();
                    return parcelas;
                }

                if (controle.lTemEntrada)
                    parcelas.Add(Parcela(1, 1, controle.oTipoDeDocumentoEntrada, controle.nValorParcelaEntrada, DateTime.Today));

                var dias = (int?)controle.oCarenciaParcela.Linha?["dias"] ?? 30;
                for (var i = 0; i < (int)controle.oParcelaPlano.Linha["quantparcelas"]; i++)
                    parcelas.Add(Parcela(parcelas.Count + 1, 2, oTipoDeDocumento, valor, DateTime.Today.AddDays(dias + 30 * i)));

                return parcelas;
            }

            private static JObject Parcela(int codigo, int tipo, TipoDeDocumento documento, double valor, DateTime vencimento)
            {
                return new JObject
                {
                    ["Codigo"] = codigo, ["Index"] = codigo, ["Tipo"] = tipo, ["IdTipoDocumento"] = documento.ObterOID(), ["Documento"] = documento.ObterNome(),
                    ["Valor"] = valor, ["Vencimento"] = vencimento.ToString(FormatoData, CultureInfo.InvariantCulture)
                };
            }
        }

        /// <summary>A salesperson of the quote, as ObterVendedor answers it.</summary>
        public partial class VendedorOrcamento : ObjetoFenix
        {
            internal VendedorOrcamento(Vendedor vendedor)
            {
                CODIGO = vendedor.ObterCodigo();
                CODFILIAL = vendedor.ObterFilial();
                NOME = vendedor.ObterNome();
                ULTPEDIDO = vendedor.ObterUltimoPedido();
                FILIAL = vendedor.ObterFilialUltimoPedido();
            }

            public string CODIGO { get; }
            public string CODFILIAL { get; }
            public string NOME { get; }
            public int? ULTPEDIDO { get; }
            public string FILIAL { get; }
        }

        /// <summary>The quote's type of operation (oTpo): none is set in this stand-in.</summary>
        public partial class Participante : ObjetoFenix
        {
            public int ObterOID() => 0;

            public string ObterNome() => null;
        }

        /// <summary>The quote's freight: its type (DefinirTipo; else 9, "sem frete", until a value is given by DefinirValor) and value, which the total adds.</summary>
        public partial class Frete : ObjetoNegocio
        {
            internal double ValorFrete { get; private set; }

            public string ObterTipo() => _tipo ?? (ValorFrete > 0 ? "1" : "9");

            public bool DefinirValor(double valor)
            {
                if (valor < 0)
                    return Recusar("O valor do frete não pode ser negativo.");

                ValorFrete = valor;
                return true;
            }
        }

        #endregion
    }
}
