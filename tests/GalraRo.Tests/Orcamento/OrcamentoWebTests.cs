/*
 * Plays a salesperson through the quote pages over HTTP: log in, unlock the seller, open
 * /Orcamento, then post to the quote actions and check the JSON, HTML and PDF they return.
 * IniciarOrcamento scrapes the quote identifier out of the page, and Postar adds it to every later
 * form, so that identifier ties all the posts of a test to one quote. xUnit builds a new instance
 * for each test, so each test starts with no identifier and its own cookie session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GalraRo.Tests.Orcamento
{
    /// <summary>
    /// O orçamento pelo site (o mesmo da coleção "Site"), com o substituto do Fenix: o vendedor abre
    /// /Orcamento, define o cliente, adiciona, edita e exclui itens, lê os totais, escolhe a forma de
    /// pagamento, salva e imprime o orçamento.
    /// </summary>
    [Collection("Site")]
    public class OrcamentoWebTests
    {
        /// <summary>
        /// No redirects and a private cookie container keep this instance's session apart from the
        /// other tests'.
        /// </summary>
        private readonly HttpClient _navegador = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri(AutenticacaoWebTests.Site.Endereco)
        };

        private string _orcamento;
        private string _pagina;

        private async Task IniciarOrcamento(string usuario = "VENDAS", string senha = "vendas123")
        {
            // These first two posts go out without the quote identifier, because it is still null.
            await Postar("/autenticar", ("Usuario", usuario), ("Senha", senha), ("ReturnUrl", ""));
            await Postar("/Vendedor/Autenticar", ("SenhaVendedor", "1234"));
            _pagina = await _navegador.GetStringAsync("/Orcamento");
            // The identifier comes from the hidden field on the page, and every later Postar call
            // sends it back.
            _orcamento = Regex.Match(_pagina, "id=\"identificadorOrcamento\" value=\"([^\"]+)\"").Groups[1].Value;
        }

        private async Task<string> Postar(string url, params (string, string)[] campos)
        {
            // Tuples become form fields in the order given; indexed names such as
            // produtos[0].Codigo let the binder read several products as one list.
            var dados = campos.Select(c => new KeyValuePair<string, string>(c.Item1, c.Item2));
            if (_orcamento != null)
                dados = dados.Concat(new[] { new KeyValuePair<string, string>("identificadorOrcamento", _orcamento) });

            var resposta = await _navegador.PostAsync(url, new FormUrlEncodedContent(dados));
            return await resposta.Content.ReadAsStringAsync();
        }

        [Fact]
        public async Task OrcamentoComDoisProdutosEditadoEExcluidoTemOsTotaisDosItens()
        {
            await IniciarOrcamento();
            Assert.StartsWith("orcamento#", _orcamento);
            Assert.Contains("Loja Centro", _pagina);
            Assert.Contains("000101 - Ana Souza", _pagina);

            Assert.Equal("OK", await Postar("/Orcamento/AtualizarCliente", ("codigoCliente", "1001")));
            await Postar("/Orcamento/AdicionarItens", ("produtos[0].Codigo", "2001"));
            // Each AdicionarItens response lists every item of the quote in the order they were
            // added, so index 0 is the product added first and index 1 the one added here.
            var itens = JObject.Parse(await Postar("/Orcamento/AdicionarItens", ("produtos[0].Codigo", "1001"), ("produtos[0].CorTinta.CodigoExterno", "AZ-120")))["ItensOrcamento"];
            Assert.Equal(352.9, (double)JObject.Parse(await Postar("/Orcamento/ObterTotaisOrcamento"))["ValorTotal"]);

            var cimento = (string)itens[0]["Identificador"];
            var tinta = (string)itens[1]["Identificador"];
            Assert.Equal("TINTA ACRILICA BRANCA 18L - AZUL SERENO", (string)itens[1]["DescricaoProduto"]);
            // EditarItem answers with the item's own value: 10 units give 389.0, that is 38.90
            // each, the same figure the quote total shows once the other item is gone.
            Assert.Equal(389.0, (double)JObject.Parse(await Postar("/Orcamento/EditarItem", ("item.Identificador", cimento), ("item.Quantidade", "10")))["ValorTotal"]);
            Assert.Equal("OK", await Postar("/Orcamento/ExcluirItem", ("item.Identificador", tinta)));

            var totais = JObject.Parse(await Postar("/Orcamento/ObterTotaisOrcamento"));
            Assert.Equal(389.0, (double)totais["ValorTotalMercadorias"]);
            Assert.Equal(389.0, (double)totais["ValorTotal"]);
            // The identifier is escaped because it contains #, which would otherwise end the query
            // string.
            var lista = await _navegador.GetStringAsync("/Orcamento/_ItensOrcamento?identificadorOrcamento=" + Uri.EscapeDataString(_orcamento));
            Assert.Contains("CIMENTO CP II 50KG", lista);
            Assert.DoesNotContain("AZUL SERENO", lista);
            Assert.Contains("MARIA APARECIDA DA SILVA", await _navegador.GetStringAsync("/Orcamento/_FinalizarOrcamento?identificadorOrcamento=" + Uri.EscapeDataString(_orcamento)));
        }

        [Fact]
        public async Task ClienteDesconhecidoDaARecusaDoFenix()
        {
            await IniciarOrcamento();

            var resposta = JObject.Parse(await Postar("/Orcamento/AtualizarCliente", ("codigoCliente", "9999")));

            // Trim keeps any padding around the returned message from failing the comparison.
            Assert.Equal("Cliente 9999 não encontrado.", ((string)resposta["message"]).Trim());
        }

        /// <summary>
        /// A pesquisa de produtos da página do orçamento leva o orçamento; o produto achado entra nele.
        /// Pelo usuário TESTE: o histórico que a pesquisa grava não é o do VENDAS, que ProdutoWebTests conta.
        /// </summary>
        [Fact]
        public async Task ProdutoPesquisadoNoOrcamentoEntraNoOrcamento()
        {
            await IniciarOrcamento("TESTE", "teste");

            // Single fails unless the search finds exactly one product, and that product's code is
            // then used for the add below.
            var produto = JObject.Parse(await Postar("/Produto/Pesquisar", ("Descricao", "TINTA ESM"), ("NumeroPagina", "1"), ("TamanhoPagina", "20")))["Entities"].Single();
            Assert.Equal(79.9, (double)produto["Preco"]);

            var item = JObject.Parse(await Postar("/Orcamento/AdicionarItens", ("produtos[0].Codigo", (string)produto["Codigo"])))["ItensOrcamento"].Single();
            Assert.Equal("TINTA ESMALTE SINTETICO AZUL 3,6L", (string)item["DescricaoProduto"]);
        }

        /// <summary>Um orçamento do cliente 1001 com dois itens (128,40) em 30/60/90 dias no boleto, salvo: o seu número.</summary>
        private async Task<int> SalvarOrcamento()
        {
            await IniciarOrcamento();
            await Postar("/Orcamento/AtualizarCliente", ("codigoCliente", "1001"));
            await Postar("/Orcamento/AdicionarItens", ("produtos[0].Codigo", "2001"), ("produtos[1].Codigo", "1002"));
            await Postar("/Orcamento/AtualizaFormaPagamento", ("codigoFormaPagamento", "12"), ("codigoTipoDocumento", "23"));
            // The cast to int throws if Salvar answered with an error message instead of a Numero.
            return (int)JObject.Parse(await Postar("/Orcamento/Salvar"))["Numero"];
        }

        [Fact]
        public async Task OrcamentoSalvoComFormaDePagamentoRecebeONumero()
        {
            var numero = await SalvarOrcamento();

            Assert.True(numero > 15300);
            var parcelas = JArray.Parse(await _navegador.GetStringAsync("/Orcamento/Parcelas?identificadorOrcamento=" + Uri.EscapeDataString(_orcamento)));
            // 128.40 split over three instalments is exactly 42.80 each, with no remainder left
            // for any one instalment.
            Assert.Equal(new[] { 42.8, 42.8, 42.8 }, parcelas.Select(p => (double)p["Valor"]));
            Assert.All(parcelas, p => Assert.Equal("BOLETO BANCARIO", (string)p["Documento"]));
            Assert.Contains("Número: " + numero, await _navegador.GetStringAsync("/Orcamento/_FinalizarOrcamento?identificadorOrcamento=" + Uri.EscapeDataString(_orcamento)));
        }

        [Fact]
        public async Task OrcamentoImpressoTrazItensTotaisEParcelas()
        {
            var numero = await SalvarOrcamento();

            var resposta = await _navegador.GetAsync("/Relatorio/Orcamento/" + numero);
            Assert.Equal("application/pdf", resposta.Content.Headers.ContentType.MediaType);
            // ISO-8859-1 maps every byte to one character, so the binary PDF decodes without
            // errors and its plain-text labels can be searched.
            var pdf = System.Text.Encoding.GetEncoding("iso-8859-1").GetString(await resposta.Content.ReadAsByteArrayAsync());
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("NumeroOrcamento: " + numero, pdf);
            Assert.Contains("Descricao: CIMENTO CP II 50KG; Codigo: 2001", pdf);
            Assert.Contains("Descricao: MASSA CORRIDA 25KG; Codigo: 1002", pdf);
            // The expected amounts are formatted with the same pt-BR culture instead of being
            // written out, so separators and currency symbol match the runtime's culture data.
            Assert.Contains("ValorTotal: " + 128.4.ToString("C", new System.Globalization.CultureInfo("pt-BR")), pdf);
            Assert.Contains("Documento: BOLETO BANCARIO; Valor: " + 42.8.ToString("C", new System.Globalization.CultureInfo("pt-BR")), pdf);
        }

        [Fact]
        public async Task OrcamentoSemItensNaoESalvo()
        {
            await IniciarOrcamento();
            await Postar("/Orcamento/AtualizarCliente", ("codigoCliente", "1001"));

            // A quote with a client but no items is refused with a message instead of receiving a
            // number.
            var resposta = JObject.Parse(await Postar("/Orcamento/Salvar"));

            Assert.Equal("O orçamento não tem itens.", ((string)resposta["message"]).Trim());
        }
    }
}
