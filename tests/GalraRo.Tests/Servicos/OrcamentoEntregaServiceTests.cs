/*
 * Runs the quote service's discount, charge, delivery and participant calls on fresh quotes of one
 * client, and checks each answer as text. The calls live in OrcamentosEntrega, a
 * MarshalByRefObject created once through OrcamentoServiceTests.NoExemplo, so only the returned
 * dictionaries of strings come back to the tests. Each scenario opens its own quote, so the tests
 * don't depend on one another's order. The expected strings rely on InvariantCulture formatting: a
 * dot as decimal separator and no trailing zeros.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GalraRo.Core.Security.Credentials;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Comum.Pesquisa;
using ProdutoContract = GalraRo.Produto.Contratos.ProdutoContract;
using GalraRo.Seguranca.Servicos;
using GalraRo.Spring.Services;
using GalraRo.Venda.Servicos;
using VendedorContract = GalraRo.Vendedor.Contratos.VendedorContract;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Venda.Servicos OrcamentoService on a quote of client 1003: the whole-quote discount and charges, its delivery
    /// (carriers, route, loads and their freight) and the people on it, in a domain of the example's
    /// configuration as OrcamentoServiceTests does.
    /// </summary>
    public class OrcamentoEntregaServiceTests
    {
        /// <summary>
        /// Lazy builds the object once, on the first test that needs it, and the three tests share
        /// it.
        /// </summary>
        private static readonly Lazy<OrcamentosEntrega> _exemplo = new Lazy<OrcamentosEntrega>(() => OrcamentoServiceTests.NoExemplo<OrcamentosEntrega>("exemplo-entrega"));

        [Fact]
        public void DescontoAcrescimoESeguroMudamOsTotaisEAsParcelas()
        {
            // Goods 3 x 36,00 + 5 x 42,00 = 318,00; at table prices 326,70 (8,70 of discount on the items).
            var r = _exemplo.Value.DescontoEEncargos();

            // 10% of 318,00 is 31,80, which leaves a total of 286,20.
            Assert.Equal("31.8 286.2", r["desconto de 10%"]);
            Assert.Equal("32 12.46", r["desconto acumulado de 40,70"]);    // 8,70 of the items + 32,00; 12,46% of 326,70
            Assert.Equal("56.64 20", r["desconto acumulado de 20%"]);      // 65,34 - 8,70
            Assert.Equal("6 2", r["seguro de 2%"]);                        // of 318,00 - 18,00 of discount
            Assert.Equal("315 105 105 105", r["seguro de 5,00"]);          // 318 - 18 + 10 of surcharge + 5, in 3 instalments
        }

        [Fact]
        public void TransportadorasRoteiroECargasComSeuFrete()
        {
            var r = _exemplo.Value.Entrega();

            Assert.Equal("0601 0602 0603", r["transportadoras"]);
            Assert.Equal("0602 0603", r["redespacho"]);
            Assert.Equal("R041 R042", r["roteiros"]);                      // of Curitiba, the client's city
            // Read back as carrier, redispatch carrier, route and freight type; the freight type
            // prints as its enum name.
            Assert.Equal("0601 0602 R042 PorContaDestinatario", r["definida"]);
            // The second DefinirTransportadora swaps the carriers and is refused, because 0601 is
            // not among the redispatch carriers listed above.
            Assert.Equal("Transportadora 0601 não encontrada entre as de redespacho.", r["recusa"]);
            Assert.Equal("1 2001 1|2 3001 2", r["cargas"]);                // load, product and dispatch type of each item
            // Each entry is load, total weight, freight and ticket. Load 1 has no freight set, so
            // it prints 0 and an empty ticket before the separator.
            Assert.Equal("1 150 0 |2 92.5 35 TK-2", r["fretes"]);          // 3 x 50 kg; 5 x 18,5 kg
            // The 35,00 of load 2 is the quote's whole freight, and 326,70 of goods at table
            // prices plus 35,00 gives 361,70.
            Assert.Equal("35 361.7", r["totais"]);
        }

        [Fact]
        public void AutorizadoIndicadorProfissionaisEOutrosVendedores()
        {
            var r = _exemplo.Value.Participantes();

            Assert.Equal("FERNANDA COSTA LIMA", r["autorizados"]);
            Assert.Equal("PAULO ROBERTO MACHADO Retira o material", r["autorizado"]);
            Assert.Equal("FERNANDA COSTA LIMA", r["por senha"]);
            Assert.Equal("True", r["removido"]);
            Assert.Equal("1601 1602", r["indicadores"]);                   // those related to client 1003
            // 3% of the 116,70 base is 3,501, which the service gives as 3,50.
            Assert.Equal("ESCRITORIO ALVES ARQUITETURA 116.7 3.5 True", r["indicador"]); // 3% of the goods
            Assert.Equal("0 True", r["sem indicador"]);                  // and the quote has none
            Assert.Equal("PEDRO SANTOS (PINTOR)", r["profissionais"]);
            Assert.Equal("000101 000103", r["vendedores"]);
            // A wrong password doesn't throw; the refusal comes in the UserMessage of the returned
            // result.
            Assert.Equal("Senha do vendedor do orçamento inválida.", r["senha errada"]);
            // With the right password the other seller is removed, leaving only 000101, the seller
            // the quote was opened with.
            Assert.Equal("000101", r["restantes"]);
        }
    }

    /// <summary>The quote's calls, made in the domain of the example's configuration; each answer written as text.</summary>
    public class OrcamentosEntrega : MarshalByRefObject
    {
        /// <summary>
        /// Authenticated once, when the object is built, and reused for every service call of every
        /// scenario.
        /// </summary>
        private readonly UserCredential _credencial = new ServiceContext<IUsuarioService>().Service.Autenticar("TESTE", "teste", "TESTES", "127.0.0.1");

        /// <summary>
        /// A new service on each access, all of them with the same credential.
        /// </summary>
        private IOrcamentoService Servico => new ServiceContext<IOrcamentoService>(_credencial).Service;

        /// <summary>
        /// Opens a quote for seller 000101, puts client 1003 on it and adds the products. The
        /// returned identifier is the only handle that the later calls use.
        /// </summary>
        private string Iniciar(params ProdutoContract[] produtos)
        {
            var id = Servico.IniciarOrcamento(8, "000101").IdentificadorOrcamento;
            Servico.AtualizaClienteOrcamento(id, 1003, false);
            Servico.AdicionarItens(id, produtos);
            return id;
        }

        /// <summary>
        /// Joins values with spaces in InvariantCulture, so doubles print as 286.2, booleans as
        /// True or False, and a null as an empty string.
        /// </summary>
        private static string T(params object[] valores) => string.Join(" ", valores.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));

        /// <summary>
        /// Joins a sequence through a formatter; the separator lets one entry hold several
        /// space-joined fields, as the loads and freights do.
        /// </summary>
        private static string T<V>(IEnumerable<V> valores, Func<V, string> texto, string separador = " ") => string.Join(separador, valores.Select(texto));

        public Dictionary<string, string> DescontoEEncargos()
        {
            // 2001 gets a price of 36,00 by hand while 3001 keeps its table price. At 38,90 the
            // three units would cost 116,70, so the whole 8,70 of item discount comes from this
            // line.
            var id = Iniciar(new ProdutoContract { Codigo = "2001", Quantidade = 3, Preco = 36 }, new ProdutoContract { Codigo = "3001", Quantidade = 5 });
            // The payment form is set before any amounts, so the final answer carries its
            // instalments.
            Servico.AtualizarFormaPagamentoOrcamento(id, 12, 23, true);
            var r = new Dictionary<string, string>();

            var t = Servico.DefinirPercentualDesconto(id, 10);
            r["desconto de 10%"] = T(t.ValorDesconto, t.ValorTotal);
            t = Servico.DefinirValorDescontoAcumulado(id, 40.70);
            r["desconto acumulado de 40,70"] = T(t.ValorDesconto, t.PercentualDescontoAcumulado);
            t = Servico.DefinirPercentualDescontoAcumulado(id, 20);
            r["desconto acumulado de 20%"] = T(t.ValorDesconto, t.PercentualDescontoAcumulado);
            // This fixed 18,00 replaces the earlier discounts and is the discount that the
            // insurance figures build on.
            Servico.DefinirValorDesconto(id, 18);
            Servico.DefinirValorAcrescimoFinanceiro(id, 10);
            // 2% of 300,00 (318,00 less the 18,00 discount) is 6,00; the 10,00 surcharge is not
            // part of the base.
            t = Servico.DefinirPercentualSeguroEntrega(id, 2);
            r["seguro de 2%"] = T(t.ValorSeguroEntrega, t.PercentualSeguroEntrega);
            t = Servico.DefinirValorSeguroEntrega(id, 5);
            r["seguro de 5,00"] = T(t.ValorTotal) + " " + T(t.ParcelasFormaPagamento, p => T(p.Valor));
            return r;
        }

        public Dictionary<string, string> Entrega()
        {
            // No price is given by hand, so the goods are at table prices, 326,70 in all.
            var id = Iniciar(new ProdutoContract { Codigo = "2001", Quantidade = 3 }, new ProdutoContract { Codigo = "3001", Quantidade = 5 });
            var r = new Dictionary<string, string>
            {
                ["transportadoras"] = T(Servico.ListarTransportadoras(id), c => c.Codigo),
                ["redespacho"] = T(Servico.ListarTransportadorasRedespacho(id), c => c.Codigo),
                ["roteiros"] = T(Servico.ListarRoteirosEntrega(id), c => c.Codigo)
            };

            Servico.DefinirTransportadora(id, new TransportadoraOrcamentoContract { CodigoTransportadora = "0601", CodigoTransportadoraRedespacho = "0602", TipoFrete = TipoFrete.PorContaDestinatario, CodigoRoteiroEntrega = "R042" });
            var definida = Servico.ObterTransportadora(id);
            r["definida"] = T(definida.CodigoTransportadora, definida.CodigoTransportadoraRedespacho, definida.CodigoRoteiroEntrega, definida.TipoFrete);
            // The refusal is kept as its trimmed message; if nothing were thrown, the key would be
            // missing and the test's dictionary lookup would fail.
            try
            {
                Servico.DefinirTransportadora(id, new TransportadoraOrcamentoContract { CodigoTransportadora = "0602", CodigoTransportadoraRedespacho = "0601" });
            }
            catch (Exception e)
            {
                r["recusa"] = e.Message.Trim();
            }

            var filtros = new FiltrosListarTiposEntregaContract { IdentificadorOrcamento = id };
            // The item of product 3001 is picked by its code and moved to load 2 with dispatch
            // option 2 through its CodigoObjetoItem, while the other item stays in load 1.
            var piso = Servico.ListarTiposEntregaOrcamento(filtros).Entities.Single(c => c.Codigo == 3001);
            Servico.DefinirTipoEntregaCargaItemOrcamento(id, new TipoEntregaOrcamentoContract { CodigoObjetoItem = piso.CodigoObjetoItem, Carga = "2", OpcaoEntrega = "2" });
            r["cargas"] = T(Servico.ListarTiposEntregaOrcamento(filtros).Entities, c => T(c.Carga, c.Codigo, c.OpcaoEntrega), "|");

            // Freight is set per load; load 2 now holds the 5 units of 3001.
            Servico.DefinirFreteCarga(id, new FreteContract { Carga = "2", Valor = 35, Ticket = "TK-2" });
            r["fretes"] = T(Servico.ListarFretes(new FiltrosListarFretesContract { IdentificadorOrcamento = id }).Entities, f => T(f.Carga, f.PesoTotal, f.Valor, f.Ticket), "|");
            var totais = Servico.ObterTotaisOrcamento(id);
            r["totais"] = T(totais.ValorFrete, totais.ValorTotal);
            return r;
        }

        public Dictionary<string, string> Participantes()
        {
            // Only 3 units of 2001, which gives the 116,70 commission base at the table price.
            var id = Iniciar(new ProdutoContract { Codigo = "2001", Quantidade = 3 });
            var r = new Dictionary<string, string>
            {
                ["autorizados"] = T(Servico.ListarAutorizados(new FiltrosListarAutorizadosContract { IdentificadorOrcamento = id, Nome = "lima" }).Entities, a => a.Nome)
            };
            var autorizado = Servico.DefinirAutorizado(new DefinirAutorizadoEntradaContract { IdentificadorOrcamento = id, CodigoAutorizado = 1801, Observacao = "Retira o material" }).Autorizado;
            r["autorizado"] = T(autorizado.Nome, autorizado.Observacao);
            // Chosen by password alone, this authorized person replaces the one set by code just
            // before, as the next read shows.
            Servico.DefinirAutorizado(new DefinirAutorizadoEntradaContract { IdentificadorOrcamento = id, Senha = "fernanda123" });
            r["por senha"] = Servico.ObterAutorizado(id).Nome;
            Servico.RemoverAutorizado(id);
            // After removal ObterAutorizado returns null, and the comparison prints as True.
            r["removido"] = T(Servico.ObterAutorizado(id) == null);

            r["indicadores"] = T(Servico.ListarIndicadores(new FiltrosIndicadorContract { IdentificadorOrcamento = id, SomenteIndicadoresRelacionadosPesquisa = true }).Entities, i => T(i.Codigo));
            // DefinirIndicador returns the referrer with the commission already worked out.
            var indicador = Servico.DefinirIndicador(id, new IndicadorOrcamentoContract { Codigo = 1601, LiberarPagamentoComissaoCaixa = true });
            r["indicador"] = T(indicador.Nome, indicador.BaseCalculoComissao, indicador.ValorComissao, indicador.LiberarPagamentoComissaoCaixa);
            Servico.RemoverIndicador(id);
            // Named by its code, the referrer removed earns nothing on the quote.
            r["sem indicador"] = T(Servico.ObterIndicador(id, 1601).ValorComissao, Servico.ObterIndicador(id, null) == null);

            r["profissionais"] = T(Servico.ListarProfissionais(new FiltrosListarProfissionaisContract { Nome = "pintor" }).Entities, p => p.Nome);
            // The same array is used to add and remove the other seller.
            var outro = new[] { new VendedorContract { Codigo = "000103", CodigoVendedor = "000103" } };
            // Adding takes the quote seller's password, and afterwards the list holds both
            // sellers.
            r["vendedores"] = T(Servico.AdicionarVendedores(id, outro, "1234").Vendedores, v => v.Codigo);
            r["senha errada"] = Servico.RemoverVendedores(id, outro, "9999").UserMessage?.Trim();
            r["restantes"] = T(Servico.RemoverVendedores(id, outro, "1234").Vendedores, v => v.Codigo);
            return r;
        }
    }
}
