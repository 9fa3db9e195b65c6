/*
 * Runs product and supplier searches as a logged-in salesperson and checks the JSON and HTML
 * partials the site returns. After a product search it also reads the database directly to find
 * the history row that the search wrote. Autenticado logs in and unlocks the seller on this
 * instance's cookie session before each request, so every test stands on its own.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;

namespace GalraRo.Tests.Orcamento
{
    /// <summary>
    /// A pesquisa de produtos e de fornecedores do site de orçamento, pelo navegador de um vendedor
    /// autenticado: GalraRo.Dominio.Repositorio.Fenix ListarProdutos no PostgreSQL do seed (com o histórico), o estoque e os
    /// fornecedores pelo substituto do Fenix.
    /// </summary>
    [Collection("Site")]
    public class ProdutoWebTests
    {
        private readonly HttpClient _navegador = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri(AutenticacaoWebTests.Site.Endereco)
        };

        /// <summary>
        /// Takes names and values alternately, so the count must be even; an odd count makes
        /// campos[i + 1] run past the end.
        /// </summary>
        private Task<HttpResponseMessage> Post(string url, params string[] campos)
        {
            var valores = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < campos.Length; i += 2)
                valores.Add(new KeyValuePair<string, string>(campos[i], campos[i + 1]));
            return _navegador.PostAsync(url, new FormUrlEncodedContent(valores));
        }

        private async Task<string> Autenticado(string url, params string[] campos)
        {
            await Post("/autenticar", "Usuario", "VENDAS", "Senha", "vendas123", "ReturnUrl", "");
            await Post("/Vendedor/Autenticar", "SenhaVendedor", "1234");
            // Both logins reuse the same cookie container, so this request is made as the unlocked
            // seller.
            return await (await Post(url, campos)).Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Sem sistema tintométrico no filtro (como um curl o manda), o histórico o procura pelo GalraRo
        /// IProdutoRepository, que no site é o mesmo objeto "ProdutoRepository" do GalraRo.Orcamento.Dominio.Repositorio.Fenix.
        /// </summary>
        [Fact]
        public async Task PesquisaPorParteDaDescricaoAchaDuasTintasComODisponivelEGravaUmHistorico()
        {
            var inicio = DateTime.Now;
            // The time taken before the request bounds the history query, so only rows written by
            // this search are counted.
            var resposta = JObject.Parse(await Autenticado("/Produto/Pesquisar", "Descricao", "TINTA", "Ordem", "ALFABETICA", "NumeroPagina", "1", "TamanhoPagina", "20"));

            Assert.Equal(2, (int)resposta["RowsCount"]);
            var acrilica = resposta["Entities"][0];
            Assert.Equal("1001", (string)acrilica["Codigo"]);
            Assert.Equal("TINTAS DO SUL", (string)acrilica["Fornecedor"]);
            Assert.Equal(10, (double)acrilica["QuantidadeEstoqueCD"]);            // filial 01: 12 - 2 reservados
            Assert.Equal(115, (double)acrilica["QuantidadeEstoqueOutraFilial"]);  // 02: 5, 90: 120 - 10
            Assert.Equal("1003", (string)resposta["Entities"][1]["Codigo"]);

            using (var conexao = new NpgsqlConnection("Server=127.0.0.1;Port=5432;Database=galraro;User Id=galraro;Password=galraro"))
            using (var comando = new NpgsqlCommand("select filtro from web.HistoricoPesquisa where usuario = 21 and tipopesquisa = 1 and data >= @inicio", conexao))
            {
                conexao.Open();
                comando.Parameters.AddWithValue("inicio", inicio);
                var filtros = new List<string>();
                using (var linha = comando.ExecuteReader())
                    while (linha.Read())
                        filtros.Add(linha.GetString(0));
                // Assert.Single also proves that exactly one history row was written for this
                // search.
                Assert.Contains("\"Descricao\":\"TINTA\"", Assert.Single(filtros));
            }

            var historico = await (await Post("/Produto/_HistoricoFiltro", "idFiltro", "0")).Content.ReadAsStringAsync();
            // The partial HTML-encodes the accented letters of Descrição as numeric entities.
            Assert.Contains("> - Descri&#231;&#227;o: TINTA</a>", historico);
        }

        [Fact]
        public async Task EstoqueDeUmProdutoPorFilial()
        {
            var html = await Autenticado("/Produto/_Estoque", "Codigo", "1001", "RetornaTodasAsFiliais", "true", "NumeroPagina", "1", "TamanhoPagina", "20");

            // Branch 90's row shows 120 in stock and 10 reserved, the pair that supplies 110 of
            // the 115 counted for other branches in the search test.
            Assert.Contains("<td>90</td><td>1001 - TINTA ACRILICA BRANCA 18L</td><td>120</td><td>10</td>", html);
            Assert.Contains("data-codigo=\"1001\" data-filial=\"02\"", html);
        }

        [Fact]
        public async Task PesquisaDeFornecedorPorParteDoNome()
        {
            var resposta = JObject.Parse(await Autenticado("/Fornecedor/Pesquisar", "Nome", "serra", "NumeroPagina", "1", "TamanhoPagina", "20"));

            // The lowercase term matches a name stored in uppercase, so the supplier search
            // ignores case.
            Assert.Equal(1, (int)resposta["RowsCount"]);
            Assert.Equal("CERAMICA SERRA LTDA", (string)resposta["Entities"][0]["RazaoSocial"]);
        }

        [Fact]
        public async Task PesquisaSemResultadoDaAMensagemDoDominio()
        {
            var resposta = JObject.Parse(await Autenticado("/Produto/Pesquisar", "Descricao", "PRODUTO INEXISTENTE", "NumeroPagina", "1", "TamanhoPagina", "20"));

            // An empty result comes back as a message field, not as an empty list.
            Assert.Equal("Nenhum registro encontrado.", (string)resposta["message"]);
        }
    }
}
