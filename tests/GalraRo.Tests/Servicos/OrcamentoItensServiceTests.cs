/*
 * Checks the quote's item-level calls by running them in a second application domain and comparing
 * what they return as text. Each test asks the shared OrcamentoItens proxy for one scenario. That
 * object authenticates once, opens a fresh quote per scenario through Iniciar, and drives the
 * quote, financial and payment-plan services. It formats every value it reads into strings with
 * two decimals, so each test is a single Assert.Equal over an array. Only the last test calls
 * services directly, in the test's own domain and without a credential.
 */
using System;
using System.Globalization;
using System.Linq;
using GalraRo.Core.Security.Credentials;
using GalraRo.Financeiro;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Servicos;
using GalraRo.Seguranca.Servicos;
using GalraRo.Spring.Services;
using GalraRo.Venda.Contratos.Orcamento;
using GalraRo.Venda.Servicos;
using Xunit;
using ParcelaContract = GalraRo.Financeiro.Contratos.Parcelamento.ParcelaContract;
using Contratos = GalraRo.Orcamento.Comum.Contratos;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Venda.Servicos OrcamentoService, FinanceiroOrcamentoService and PlanoPagamentoOrcamentoService on a quote's
    /// items, lots, markup, instalments and payment plan, in a domain of the example's configuration
    /// (see OrcamentoServiceTests); GalraRo.Produto.Servicos's colour and out-of-stock product queries.
    /// </summary>
    public class OrcamentoItensServiceTests
    {
        /// <summary>
        /// Created on first use and then shared by every test of this class, so all of them talk to
        /// one domain and one authenticated user. Each scenario starts its own quote, so the order
        /// in which the tests run does not change their expected lines.
        /// </summary>
        private static readonly Lazy<OrcamentoItens> _exemplo = new Lazy<OrcamentoItens>(() => OrcamentoServiceTests.NoExemplo<OrcamentoItens>("itens"));

        /// <summary>
        /// The expected lines follow OrcamentoItens.Itens in order: the colour item, the IPI
        /// figures after setting the rate and then after setting the value, both descriptions, the
        /// customer order number and the supplier-order figures. The totals include the tinta's
        /// 314,00, so 116,70 + 11,67 + 314,00 = 442,37 and 116,70 + 5,00 + 314,00 = 435,70.
        /// </summary>
        [Fact]
        public void ItemDeTintaIPIDescricaoPedidoDoClienteEEncomenda()
        {
            Assert.Equal(new[]
            {
                "TINTA ACRILICA BRANCA 18L - AZUL SERENO 314.00",
                // 10% of 3 x 38,90 on the item and in the quote's total; then an IPI of 5,00 is 4,28%.
                "11.67 11.67 442.37", "4.28 435.70",
                "CIMENTO ENSACADO CIMENTO ENSACADO", "CIMENTO A GRANEL", "12",
                // Stock 200 less 40 reserved (order 15105) at branch 01; 1000 on supplier order 7002 (17 days).
                "160.00 40.00 1000.00 17.00"
            }, _exemplo.Value.Itens());
        }

        /// <summary>
        /// The lines follow OrcamentoItens.LotesEMarkup: lot L001 before and after reserving 2,5,
        /// the unchanged 2,5 after the refused 6, the product list's reserved total, and the null
        /// markup for the other code. The markup figures are 326,70 / 212,00 = 1,54 and (326,70 -
        /// 212,00) / 326,70 = 35,11%, and the floor's own 42,00 / 25,00 = 1,68.
        /// </summary>
        [Fact]
        public void LotesDoItemReservadosEMarkupDoGerente()
        {
            Assert.Equal(new[]
            {
                // L001 at branch 01: 60 less 30 out and 12,5 reserved; L002 is blocked, L003 at branch 90.
                "L001:17.50:0.00", "L001:17.50:2.50 2.50", "2.50", "3001:2.50",
                // 5 x 42,00 + 3 x 38,90 over the costs 5 x 25,00 + 3 x 29,00.
                "sem markup", "212.00 326.70 1.54 35.11 1.68"
            }, _exemplo.Value.LotesEMarkup());
        }

        /// <summary>
        /// The lines follow OrcamentoItens.DuplicarSituacoesECliente. The copy's goods total is
        /// 116,70 + 26,00 = 142,70, and the copy, never saved in the scenario, reads back with a
        /// null number.
        /// </summary>
        [Fact]
        public void OrcamentoDuplicadoSituacoesEClienteSalvo()
        {
            // The out-of-stock item (9002) is duplicated too: 3 x 38,90 + 4 x 6,50.
            Assert.Equal(new[] { "2001:3:38.90 9002:4:6.50 142.70 sem número", "1 A", "0 1 2 3 4 5 A H", "(41) 3333-7777" }, _exemplo.Value.DuplicarSituacoesECliente());
        }

        /// <summary>
        /// The lines follow OrcamentoItens.Parcelas. Method 12 splits 116,70 into 3 x 38,90, so
        /// deleting instalment 3 leaves two, the insert adds a third on document 24, and the edit
        /// turns instalment 1 into the down payment. The part after ';' is empty because the cash
        /// document types came back empty or null.
        /// </summary>
        [Fact]
        public void ParcelasEditadasExcluidasEInseridasFicamNoOrcamentoSalvo()
        {
            Assert.Equal(new[]
            {
                // Method 12 takes documents 23 and 24, both for term instalments.
                "CARTEIRA BANCO", "23 24;",
                "1:38.90:23 2:38.90:23", "1:38.90:23 2:38.90:23 3:38.90:24",
                // Instalment 1 made a down payment; the saved quote found again, and its client's state.
                "1:38.90:23:BOL-1 2:38.90:23 3:38.90:24 Entrada Prazo Prazo", "1:38.90:23:BOL-1 2:38.90:23 3:38.90:24 Entrada Prazo Prazo PR"
            }, _exemplo.Value.Parcelas());
        }

        /// <summary>
        /// The lines follow OrcamentoItens.Plano: 100,00 x 0,025 / (1 - 1,025^-3) = 35,01, and
        /// 200,00 the same way gives 70,03. The third and fourth lines are equal because
        /// recalculation was off when the freight changed. The regenerated instalments in the last
        /// line no longer carry CT-2.
        /// </summary>
        [Fact]
        public void PlanoComEntradaGeraParcelasQueSeguemOTotalQuandoRecalcula()
        {
            Assert.Equal(new[]
            {
                // 116,70 less 16,70 down at 2,5% a month in 3 instalments; with 100,00 of freight, 200,00.
                "1:16.70:11056 2:35.01:0 3:35.01:0 4:35.01:0 Entrada Prazo Prazo Prazo PR", "DINHEIRO", "1:16.70:21 2:35.01:0:CT-2 3:35.01:0 4:35.01:0",
                "1:16.70:21 2:35.01:0:CT-2 3:35.01:0 4:35.01:0", "1:16.70:21 2:70.03:0 3:70.03:0 4:70.03:0"
            }, _exemplo.Value.Plano());
        }

        /// <summary>
        /// Calls the services directly in this domain and with no credential; these product queries
        /// are made without any quote.
        /// </summary>
        [Fact]
        public void CoresDaTintaEProdutosForaDeEstoque()
        {
            var cores = new ServiceContext<IProdutoService>().Service.PesquisarCor(new PesquisarCorContract { CodigoProduto = "1001", DescricaoCor = "azul", NumeroPagina = 1, TamanhoPagina = 10 });
            Assert.Equal("CÓDIGO DO LEQUE", cores.Legenda);
            Assert.Equal("AZ-120 AZUL SERENO", string.Join(" ", cores.CoresProduto.Entities.Select(c => c.Codigo + " " + c.Nome)));

            // The first out-of-stock product, 9001, is priced 18,00, the price that
            // ForaDeEstoqueEParcelaRecusada multiplies by 12.
            var servicos = new ServiceContext<IEstoqueService>().Service.ListarProdutosForaEstoque();
            Assert.Equal(new[] { "9001", "9002" }, servicos.Select(p => p.Codigo));
            Assert.Equal(18.0, servicos.First().PrecoUnitario);
        }
    }

    /// <summary>The calls of OrcamentoItensServiceTests, made in the domain of the example's configuration; each answers what it read, as text.</summary>
    public class OrcamentoItens : MarshalByRefObject
    {
        /// <summary>
        /// Authenticated once, when the object is built in the other domain. Every service context
        /// below is opened with this credential, which lets a later call find the quote an earlier
        /// call started.
        /// </summary>
        private readonly UserCredential _credencial = new ServiceContext<IUsuarioService>().Service.Autenticar("TESTE", "teste", "TESTES", "127.0.0.1");

        /// <summary>
        /// A new ServiceContext on every access; a quote is reached again only through its
        /// identifier and the shared credential.
        /// </summary>
        private IOrcamentoService Servico => new ServiceContext<IOrcamentoService>(_credencial).Service;

        private IFinanceiroOrcamentoService Financeiro => new ServiceContext<IFinanceiroOrcamentoService>(_credencial).Service;

        private IPlanoPagamentoOrcamentoService PlanoPagamento => new ServiceContext<IPlanoPagamentoOrcamentoService>(_credencial).Service;

        /// <summary>
        /// Two decimals with a dot whatever the current culture, e.g. 38.9 becomes "38.90", so the
        /// expected strings do not depend on the machine's locale.
        /// </summary>
        private static string N(double valor) => valor.ToString("0.00", CultureInfo.InvariantCulture);

        /// <summary>
        /// Each instalment becomes code:value:document type, with ':' and the number added only
        /// when a document number is set, e.g. 1:38.90:23:BOL-1. Taking dynamic lets this work on
        /// both the quote's and the plan's instalment lists.
        /// </summary>
        private static string Parcelas(System.Collections.Generic.IEnumerable<dynamic> parcelas) =>
            string.Join(" ", parcelas.Select(p => p.Codigo + ":" + N(p.Valor) + ":" + p.IdTipoDocumento + (p.NumeroDocumento == null ? "" : ":" + p.NumeroDocumento)));

        /// <summary>
        /// The instalment kinds in the same order, so they line up with the Parcelas text written
        /// beside them.
        /// </summary>
        private static string Tipos(System.Collections.Generic.IEnumerable<dynamic> parcelas) => string.Join(" ", parcelas.Select(p => p.Tipo));

        /// <summary>
        /// The first steps of every scenario, in this order: start a quote, set client 1003 on it,
        /// then add the products. It returns the quote's identifier for the calls that follow.
        /// </summary>
        private string Iniciar(params ProdutoContract[] produtos)
        {
            var id = Servico.IniciarOrcamento(8, "000101").IdentificadorOrcamento;
            Servico.AtualizaClienteOrcamento(id, 1003, false);
            Servico.AdicionarItens(id, produtos);
            return id;
        }

        /// <summary>
        /// 3 bags of product 2001 at 38,90 each, 116,70, the base of most totals checked here.
        /// </summary>
        private static ProdutoContract Cimento => new ProdutoContract { Codigo = "2001", Quantidade = 3 };

        /// <summary>
        /// The tinta is added after the cement, so it is the last item of its answer and the cement
        /// stays first in ObterItensOrcamento. The IPI is set first as a rate and then as a value
        /// on the same item, and each answer is kept before the next call changes the quote.
        /// </summary>
        public string[] Itens()
        {
            var id = Iniciar(Cimento);
            var tinta = Servico.AdicionarItens(id, new[] { new ProdutoContract { Codigo = "1001", Quantidade = 1, CorTinta = new CorProdutoContract { Codigo = "AZ-120" } } }).ItensOrcamento.Last();
            var cimento = Servico.ObterItensOrcamento(id).First().Identificador;

            var aliquota = Servico.DefinirAliquotaIPIItemOrcamento(id, cimento, 10);
            var valor = Servico.DefinirValorIPIItemOrcamento(id, cimento, 5);
            var descricao = Servico.DefinirDescricaoProdutoItemOrcamento(id, cimento, "CIMENTO ENSACADO").ItensOrcamento.First().DescricaoProduto;
            // The temporary description is read once here and again after the out-of-stock
            // description is set, and the two readings are checked separately.
            var temporaria = Servico.ObterDescricaoTemporaria(id, cimento);
            Servico.DefinirDescricaoProdutoForaEstoqueItemOrcamento(id, cimento, "CIMENTO A GRANEL");
            var encomenda = Servico.ObterEncomendaItemOrcamento(id, cimento);
            return new[]
            {
                tinta.DescricaoProduto + " " + N(tinta.PrecoProduto),
                N(aliquota.ItensOrcamento.First().ValorIPI) + " " + N(aliquota.ValorIPI) + " " + N(aliquota.ValorTotal), N(valor.ItensOrcamento.First().AliquotaIPI) + " " + N(valor.ValorTotal),
                descricao + " " + temporaria, Servico.ObterDescricaoTemporaria(id, cimento), Servico.AlterarPedidoCompraCliente(id, cimento, "12").ItensOrcamento.First().PedidoCompraCliente,
                string.Join(" ", new[] { encomenda.QuantidadeDisponivel, encomenda.QuantidadeReservadaPedido, encomenda.QuantidadePedidosCompra, encomenda.PrazoEntregaFornecedor }.Select(N))
            };
        }

        /// <summary>
        /// Product 3001 is added before the cement, so the first item of ObterItensOrcamento is the
        /// floor item whose lots are listed and reserved.
        /// </summary>
        public string[] LotesEMarkup()
        {
            var id = Iniciar(new ProdutoContract { Codigo = "3001", Quantidade = 5 }, Cimento);
            var piso = Servico.ObterItensOrcamento(id).First().Identificador;
            // Each lot becomes internal code:available:to reserve.
            string Lotes(Contratos.LotesProdutoContract l) => string.Join(" ", l.Lotes.Entities.Select(e => e.LoteInterno + ":" + N(e.QuantidadeDisponivel) + ":" + N(e.QuantidadeReservar)));

            var lotes = Servico.ObterLotesProduto(new Contratos.FiltrosListarLotesProdutoContract { IdentificadorOrcamento = id, CodigoObjetoItemOrcamento = piso });
            // Reserving 2,5 of lot 1701 returns L001 with 2,50 to reserve and the item's reserved
            // total.
            var reservado = Servico.ReservarLote(id, new Contratos.LoteProdutoContract { CodigoObjetoItemOrcamento = piso, Codigo = 1701, QuantidadeReservar = 2.5 });
            // More than the item's 5 m2: refused, the reservation stays.
            var recusado = Servico.ReservarLote(id, new Contratos.LoteProdutoContract { CodigoObjetoItemOrcamento = piso, Codigo = 1701, QuantidadeReservar = 6 });
            // Lists the quote's lot-controlled products, each with what it has reserved.
            var produtos = Servico.ListarProdutosControleLote(new FiltrosListarProdutosControleLoteContract { IdentificadorOrcamento = id, NumeroPagina = 1, TamanhoPagina = 10 });
            // This code returns the markup figures; the other code checked below returns null.
            var markup = Servico.ObterMarkup(id, "1234");
            return new[]
            {
                Lotes(lotes), Lotes(reservado) + " " + N(reservado.QuantidadeReservada), N(recusado.QuantidadeReservada),
                string.Join(" ", produtos.Entities.Select(p => p.CodigoProduto + ":" + N(p.QuantidadeReservada))),
                Servico.ObterMarkup(id, "5678") == null ? "sem markup" : "markup",
                string.Join(" ", new[] { markup.Valores.CustoOrcamento, markup.Valores.PrecoVendaLiquida, markup.Valores.MarkupAtual, markup.Valores.MargemLucro, markup.Produtos.First().MarkupMargemAtual }.Select(v => N(v.Value)))
            };
        }

        /// <summary>
        /// Saves a quote that has an out-of-stock item and payment method 12, duplicates it by its
        /// saved number, then saves a changed phone through the copy.
        /// </summary>
        public string[] DuplicarSituacoesECliente()
        {
            var id = Iniciar(Cimento);
            // Takes product 9002 from the out-of-stock list (Single throws if it is missing) and
            // sets its quantity to 4 before adding it.
            var corte = new ServiceContext<IEstoqueService>(_credencial).Service.ListarProdutosForaEstoque().Single(p => p.Codigo == "9002");
            corte.Quantidade = 4;
            Servico.AdicionarProdutosForaEstoque(id, new[] { corte });
            Servico.AtualizarFormaPagamentoOrcamento(id, 12, 23, true);
            // Saving gives the number that DuplicarOrcamento needs; Numero is nullable and is read
            // through Value.
            var numero = Servico.SalvarOrcamento(new OrcamentoContract { IdentificadorOrcamento = id }).Numero.Value;

            var novo = Servico.DuplicarOrcamento(numero, "000101").IdentificadorNovoOrcamento;
            // The client is read and its phone changed in memory, and only SalvarCliente on the
            // copy sends it; the phone in the answer is what gets checked.
            var cliente = new ServiceContext<GalraRo.Cliente.Servicos.IClienteService>(_credencial).Service.ObterCliente(1003);
            cliente.Telefone = "(41) 3333-7777";
            return new[]
            {
                string.Join(" ", Servico.ObterItensOrcamento(novo).Select(i => i.CodigoProduto + ":" + i.Quantidade + ":" + N(i.PrecoProduto))) + " " + N(Servico.ObterTotaisOrcamento(novo).ValorTotalMercadorias)
                    + (Servico.ObterOrcamento(novo).Numero == null ? " sem número" : ""),
                string.Join(" ", Servico.ListarSituacoesOrcamento(novo).Select(s => s.Situacao)),
                string.Join(" ", Servico.ListarSituacoesVenda().Select(s => s.Codigo)),
                Servico.SalvarCliente(novo, cliente).Telefone
            };
        }

        /// <summary>
        /// Sets method 12 with document 23, deletes instalment 3, inserts one on document 24 due in
        /// 90 days and edits instalment 1 into a down payment. Each answer's instalments are kept,
        /// then the quote is saved and read back by its number.
        /// </summary>
        public string[] Parcelas()
        {
            var id = Iniciar(Cimento);
            Servico.AtualizarFormaPagamentoOrcamento(id, 12, 23, true);
            var contas = string.Join(" ", Financeiro.ListarContasPortadoras(id).Select(c => c.Nome));
            // The cash list may be null, so ?. and ?? turn it into an empty join and the text ends
            // in ';'.
            var tipos = string.Join(" ", Financeiro.ListarTiposDocumentoParaEdicao(id, TipoParcela.Prazo).Select(t => t.Codigo)) + ";"
                + string.Join(" ", Financeiro.ListarTiposDocumentoParaEdicao(id, TipoParcela.Vista)?.Select(t => t.Codigo) ?? new int[0]);
            var excluida = Financeiro.ExcluirParcelas(id, new[] { new ParcelaContract { Codigo = 3 } });
            // With no Codigo the instalment is added as a new one, and the answer numbers it 3.
            var inserida = Financeiro.AtualizarParcela(id, new ParcelaContract { IdTipoDocumento = 24, Valor = 38.90, Tipo = TipoParcela.Prazo, Vencimento = DateTime.Today.AddDays(90) });
            // With Codigo 1 the existing instalment is replaced by a down payment due today with
            // document number BOL-1.
            var alterada = Financeiro.AtualizarParcela(id, new ParcelaContract { Codigo = 1, IdTipoDocumento = 23, Valor = 38.90, Tipo = TipoParcela.Entrada, Vencimento = DateTime.Today, NumeroDocumento = "BOL-1" });
            var numero = Servico.SalvarOrcamento(new OrcamentoContract { IdentificadorOrcamento = id }).Numero.Value;
            var salvo = Servico.ObterOrcamentoPorNumero(numero);
            return new[]
            {
                contas, tipos, Parcelas(excluida.ParcelasFormaPagamento), Parcelas(inserida.ParcelasFormaPagamento), Parcelas(alterada.ParcelasFormaPagamento) + " " + Tipos(alterada.ParcelasFormaPagamento),
                Parcelas(salvo.ParcelasFormaPagamento) + " " + Tipos(salvo.ParcelasFormaPagamento) + " " + salvo.Uf
            };
        }

        /// <summary>
        /// Chooses plan 31 and its option 311, then generates instalments with a 16,70 down payment
        /// on document 11056. After that it changes the down payment's document to 21 and sets a
        /// contract number on instalment 2.
        /// </summary>
        public string[] Plano()
        {
            var id = Iniciar(Cimento);
            PlanoPagamento.DefinirPlanoPagamento(id, 31);
            PlanoPagamento.DefinirParcelaPlanoPagamento(id, 311);
            var plano = PlanoPagamento.GerarParcelasPlanoPagamento(new Contratos.GerarParcelasContract { IdentificadorOrcamento = id, ComEntrada = true, CodigoDocumentoEntrada = 11056, ValorEntrada = 16.70 });
            var entrada = PlanoPagamento.DefinirDocumentoEntrada(id, 21).NomeDocumentoEntrada;
            Financeiro.AtualizarParcelaContrato(id, new ParcelaContract { Codigo = 2, NumeroDocumento = "CT-2" });
            // Freight 0 keeps the total at 116,70, so these instalments match the generated ones.
            var geradas = Servico.DefinirValorFrete(id, 0).ParcelasFormaPagamento;
            // With recalculation off, the freight of 100 that follows leaves the instalments as
            // they were.
            PlanoPagamento.AtualizarRecalcularParcelas(id, false);
            var mantidas = Servico.DefinirValorFrete(id, 100).ParcelasFormaPagamento;
            // Turned back on, the same freight of 100 regenerates them on 216,70: 200,00 after the
            // down payment, 70,03 each.
            PlanoPagamento.AtualizarRecalcularParcelas(id, true);
            return new[] { Parcelas(plano.Parcelas) + " " + Tipos(plano.Parcelas) + " " + Servico.ObterOrcamento(id).Uf, entrada, Parcelas(geradas), Parcelas(mantidas), Parcelas(Servico.DefinirValorFrete(id, 100).ParcelasFormaPagamento) };
        }
    }
}
