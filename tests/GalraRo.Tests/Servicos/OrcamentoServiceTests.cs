/*
 * Runs end-to-end quote scenarios: creating, pricing, saving and finding a quote, adding an
 * out-of-stock product, refusing a zero-value instalment, blocking a save on an unreleased
 * discount, and cancelling an order. The quote scenarios run through Orcamentos, which NoExemplo
 * builds in a separate application domain and a Lazy caches. They hand back a serializable
 * Resultado that the tests assert on. The cancellation tests call their service directly and reset
 * or inspect the database through Executar, which ProdutoServiceTests also uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalraRo.Core.Security.Credentials;
using GalraRo.Financeiro;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Servicos;
using GalraRo.Seguranca.Servicos;
using GalraRo.Spring.Services;
using GalraRo.Venda.Contratos.Orcamento;
using GalraRo.Venda.Contratos.Orcamento.Cancelamento;
using GalraRo.Venda.Servicos;
using Npgsql;
using Xunit;
using ParcelaContract = GalraRo.Financeiro.Contratos.Parcelamento.ParcelaContract;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Venda.Servicos OrcamentoService, FinanceiroOrcamentoService and CancelamentoOrcamentoService through ServiceContext. A quote lives in the
    /// Fenix session of the user who logged in, from call to call: App.config's Fenix is in test mode (a
    /// session per call), so the quote's calls run in a domain of their own on the example's
    /// configuration (examples/Servicos/App.config, copied beside the tests), as a program would.
    /// </summary>
    public class OrcamentoServiceTests
    {
        /// <summary>
        /// The first use creates the domain; every test of this class then shares it and its
        /// authenticated Orcamentos.
        /// </summary>
        private static readonly Lazy<Orcamentos> _exemplo = new Lazy<Orcamentos>(() => NoExemplo<Orcamentos>("exemplo"));

        /// <summary>An object of T made in a new domain (named nome) on the example's configuration.</summary>
        internal static T NoExemplo<T>(string nome)
        {
            // The new domain loads from the tests' own folder, so it finds the same assemblies,
            // but it reads the example's configuration file.
            var pasta = AppDomain.CurrentDomain.BaseDirectory;
            var dominio = AppDomain.CreateDomain(nome, null, new AppDomainSetup { ApplicationBase = pasta, ConfigurationFile = Path.Combine(pasta, "GalraRo.Servicos.Exemplo.exe.config") });
            // Orcamentos and OrcamentoItens derive from MarshalByRefObject, so this returns a
            // proxy and every call on it runs inside the new domain. T needs a public
            // parameterless constructor.
            return (T)dominio.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }

        [Fact]
        public void OrcamentoComClienteEItensPrecificadoComFormaDePagamentoSalvoEEncontradoPeloNumero()
        {
            var r = _exemplo.Value.CriarPrecificarESalvar();

            // 3 x 38,90 + 2 x 89,50, in the 3 instalments of method 12 (30/60/90 days).
            Assert.Equal(295.70, r.ValorMercadorias, 2);
            // Split in three, 295,70 / 3 = 98,5667 rounds to 98,57 twice, and the last instalment
            // takes the rest: 295,70 - 197,14 = 98,56.
            Assert.Equal(new[] { 98.57, 98.57, 98.56 }, r.Parcelas);
            Assert.Equal("CONSTRUTORA HORIZONTE LTDA 80020-310", r.Cliente);
            Assert.Equal(new[] { "2001", "1002" }, r.Produtos);
            Assert.Equal(295.70, r.ValorTotal, 2);
            Assert.Equal("30/60/90 DIAS", r.FormaPagamento);
            // The search by the saved number finds exactly that one quote.
            Assert.Equal(new[] { r.Numero }, r.Encontrados);
            Assert.Equal("(41) 99999-1003 4106902", r.ClienteSalvo);     // the client's mobile and city (Curitiba)
        }

        [Fact]
        public void ProdutoForaDeEstoqueNoOrcamentoEParcelaSemValorRecusada()
        {
            // The out-of-stock line is code, description, quantity, price and total as Orcamentos
            // joins them. The three 110,90 are 332,70 / 3.
            var r = _exemplo.Value.ForaDeEstoqueEParcelaRecusada();

            Assert.Equal("9001 ASSENTAMENTO PISO 60X60 12 18 216", r.Produtos.Last());
            Assert.Equal(332.70, r.ValorMercadorias, 2);                  // 3 x 38,90 + 12 x 18,00
            Assert.Equal("O valor da parcela deve ser maior que zero.", r.Erro);
            Assert.Equal(new[] { 110.9, 110.9, 110.9 }, r.Parcelas);      // the method's 3 instalments stay
        }

        [Fact]
        public void DescontoAcimaDoPermitidoBloqueiaOSalvarAteSerLiberado()
        {
            // A price of 33 against 38,90 is (38,90 - 33) / 38,90 = 15,17% off, above the 10%
            // allowed, so the first save fails. After the pendency is released, the second save
            // returns a number.
            var r = _exemplo.Value.SalvarComDescontoPendente();

            Assert.Contains("Desconto de 15.17% no item CIMENTO CP II 50KG acima do permitido (10%).", r.Pendencias);
            Assert.Contains("O orçamento possui pendências não liberadas.", r.Erro);
            Assert.True(r.Numero > 0);
        }

        [Fact]
        public void PedidoCanceladoComSeusItens()
        {
            // Order 18701 of the seed, as it was before any run of this test.
            Executar("delete from ITEMCANCELADO where NUMPED = 18701; delete from PEDIDOCANCELADO where NUMPED = 18701; delete from ITEMCLICOMPLEMENTO where RITEM in (187011, 187012);" +
                     "update ITEMCLICAD set SITFAT = '0', QUANTENT = 0, RESERVA = null where NUMPED = 18701; update PEDICLICAD set SITVEN = '1' where NUMPED = 18701");
            // The SQL above returns order 18701 and its items to their seeded state, so every run
            // cancels the order starting from the same data.
            var credencial = UsuarioServiceTests.Autenticar();
            credencial.AddData("CodigoVendedor", "000101");
            // A new service context for each call, all with the same credential, which carries the
            // seller code.
            ICancelamentoOrcamentoService Servico() => new ServiceContext<ICancelamentoOrcamentoService>(credencial).Service;

            var pedido = Servico().ObterPedido(18701);
            Assert.Equal(new[] { "2001", "1002" }, pedido.Itens.Select(i => i.CodigoProduto));
            // Cancels with reason 01, sending every item as ObterPedido read it.
            Servico().CancelarOrcamento(18701, new CancelarOrcamentoContract { CodigoMotivo = "01", Observacao = "Cliente desistiu", Itens = pedido.Itens });

            // Once the order is cancelled, reading it throws.
            Assert.Throws<GalraRo.Venda.Excecoes.Orcamento.OrcamentoJaCanceladoException>(() => Servico().ObterPedido(18701));
            // The order's status and its two items' statuses come back as one space-separated
            // string.
            Assert.Equal("3 2 2", Executar("select string_agg(SITVEN, ' ') from (select SITVEN from PEDICLICAD where NUMPED = 18701 union all select SITFAT from ITEMCLICAD where NUMPED = 18701) s"));
        }

        [Fact]
        public void ItemComEncomendaNaoPodeSerCancelado()
        {
            // This test only reads seeded rows, so nothing needs resetting first.
            var servico = new ServiceContext<ICancelamentoOrcamentoService>(UsuarioServiceTests.Autenticar()).Service;

            // Purchase order 7101 was bought for item 165012 of order 16501 (seed); 165011 has none.
            Assert.True(servico.PermitidoCancelarItemPedido(165011));
            // The refusal comes as an exception, not as false, and its message names the purchase
            // order.
            var erro = Assert.Throws<GalraRo.Venda.Excecoes.Orcamento.ProdutoComEncomendaRelacionadaException>(() => servico.PermitidoCancelarItemPedido(165012));
            Assert.Contains("pedido de compra 7101", erro.Message);
        }

        /// <summary>
        /// Runs one SQL text on the local test database and returns the first column of the first
        /// row as text, or null when there is none. Each call opens and disposes its own
        /// connection.
        /// </summary>
        internal static string Executar(string sql)
        {
            using (var conexao = new NpgsqlConnection("Server=127.0.0.1;Port=5432;Database=galraro;User Id=galraro;Password=galraro"))
            {
                conexao.Open();
                using (var comando = new NpgsqlCommand(sql, conexao))
                    return comando.ExecuteScalar()?.ToString();
            }
        }
    }

    /// <summary>The quote's calls, made in the domain of the example's configuration.</summary>
    public class Orcamentos : MarshalByRefObject
    {
        /// <summary>
        /// Marked serializable so it crosses back from the other domain by value; a scenario leaves
        /// the fields it does not fill at their defaults.
        /// </summary>
        [Serializable]
        public class Resultado
        {
            public double ValorMercadorias, ValorTotal;
            public double[] Parcelas;
            public string Cliente, FormaPagamento, Erro, ClienteSalvo;
            public string[] Produtos, Pendencias;
            public int Numero;
            public int[] Encontrados;
        }

        /// <summary>
        /// Authenticated once, inside the other domain, when NoExemplo builds the object.
        /// </summary>
        private readonly UserCredential _credencial = new ServiceContext<IUsuarioService>().Service.Autenticar("TESTE", "teste", "TESTES", "127.0.0.1");

        /// <summary>
        /// A fresh context on every access, always with the shared credential.
        /// </summary>
        private IOrcamentoService Servico => new ServiceContext<IOrcamentoService>(_credencial).Service;

        /// <summary>
        /// Starts a quote, sets client 1003, adds the products and returns the quote's identifier.
        /// </summary>
        private string Iniciar(params ProdutoContract[] produtos)
        {
            var id = Servico.IniciarOrcamento(8, "000101").IdentificadorOrcamento;
            Servico.AtualizaClienteOrcamento(id, 1003, false);
            Servico.AdicionarItens(id, produtos);
            return id;
        }

        /// <summary>
        /// Prices a two-item quote and picks method 12, saves the client's mobile through the
        /// quote, then saves the quote. It reads the quote back by number and searches for that
        /// number.
        /// </summary>
        public Resultado CriarPrecificarESalvar()
        {
            var id = Iniciar(new ProdutoContract { Codigo = "2001", Quantidade = 3 }, new ProdutoContract { Codigo = "1002", Quantidade = 2 });
            var r = new Resultado { ValorMercadorias = Servico.ObterTotaisOrcamento(id).ValorTotalMercadorias };
            // Choosing method 12 with document 23 returns the instalments the method generates.
            r.Parcelas = Servico.AtualizarFormaPagamentoOrcamento(id, 12, 23, true).ParcelasFormaPagamento.Select(p => p.Valor).ToArray();
            var cliente = new ServiceContext<GalraRo.Cliente.Servicos.IClienteService>(_credencial).Service.ObterCliente(1003);
            cliente.Celular = "(41) 99999-1003";
            cliente = Servico.SalvarCliente(id, cliente);
            r.ClienteSalvo = cliente.Celular + " " + cliente.CodigoCidade;
            r.Numero = Servico.SalvarOrcamento(new OrcamentoContract { IdentificadorOrcamento = id }).Numero.Value;

            // The saved quote is read back by its number; its address list must hold exactly one
            // entry, or Single throws.
            var salvo = Servico.ObterOrcamentoPorNumero(r.Numero);
            r.Cliente = salvo.NomeCliente + " " + Servico.ListarEnderecos(salvo.IdentificadorOrcamento).Single().Cep;
            r.Produtos = salvo.ItensOrcamento.Select(i => i.CodigoProduto).ToArray();
            r.ValorTotal = salvo.ValorTotal;
            r.FormaPagamento = salvo.NomeFormaPagamento;
            r.Encontrados = Servico.ListarOrcamentos(new FiltrosPesquisarOrcamentoContract { NumeroPedido = r.Numero, NumeroPagina = 1, TamanhoPagina = 10 }).Entities.Select(o => o.NumeroPedido).ToArray();
            return r;
        }

        /// <summary>
        /// Adds a cement item and the first out-of-stock product with a new description and
        /// quantity 12. It then tries to insert a zero-value term instalment under method 12.
        /// </summary>
        public Resultado ForaDeEstoqueEParcelaRecusada()
        {
            var id = Iniciar(new ProdutoContract { Codigo = "2001", Quantidade = 3 });
            var servico = new ServiceContext<IEstoqueService>(_credencial).Service.ListarProdutosForaEstoque().First();
            servico.Descricao = "ASSENTAMENTO PISO 60X60";
            servico.Quantidade = 12;
            var r = new Resultado { Produtos = Servico.AdicionarProdutosForaEstoque(id, new[] { servico }).Select(i => string.Join(" ", i.CodigoProduto, i.DescricaoProduto, i.Quantidade, i.PrecoProduto, i.ValorTotal)).ToArray() };
            r.ValorMercadorias = Servico.ObterTotaisOrcamento(id).ValorTotalMercadorias;

            Servico.AtualizarFormaPagamentoOrcamento(id, 12, 23, true);
            var financeiro = new ServiceContext<IFinanceiroOrcamentoService>(_credencial).Service;
            // A zero value is refused through the answer's UserMessage rather than an exception,
            // and the answer still carries the instalments.
            var recusada = financeiro.AtualizarParcela(id, new ParcelaContract { IdTipoDocumento = 23, Valor = 0, Tipo = TipoParcela.Prazo, Vencimento = DateTime.Today.AddDays(120) });
            r.Erro = recusada.UserMessage?.Trim();
            r.Parcelas = recusada.ParcelasFormaPagamento.Select(p => p.Valor).ToArray();
            return r;
        }

        /// <summary>
        /// A price of 33, below 38,90, raises a discount pendency, so the save inside the try
        /// fails. LiberarPendencias, given a code and a reason, clears it, and the second save
        /// succeeds.
        /// </summary>
        public Resultado SalvarComDescontoPendente()
        {
            var id = Iniciar(new ProdutoContract { Codigo = "2001", Quantidade = 3, Preco = 33 });
            // Flattens every group's inconsistencies into their user messages.
            var r = new Resultado { Pendencias = Servico.ValidarOrcamento(id).Inconsistencias.SelectMany(t => t.Inconsistencias).Select(i => i.MensagemUsuario).ToArray() };
            try
            {
                Servico.SalvarOrcamento(new OrcamentoContract { IdentificadorOrcamento = id });
            }
            catch (Exception e)
            {
                // Only the message is kept; the scenario goes on to release the pendency.
                r.Erro = e.Message;
            }

            Servico.LiberarPendencias(id, "1234", "Cliente com compra em volume");
            r.Numero = Servico.SalvarOrcamento(new OrcamentoContract { IdentificadorOrcamento = id }).Numero.Value;
            return r;
        }
    }
}
