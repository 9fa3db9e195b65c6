/*
 * Drives the budget site over HTTP as a logged-in salesperson. A cookie-keeping client posts the
 * log-in form and then the salesperson password. The tests then check the HTML of a product's
 * reservations table and the JSON of product searches by description and by technical text.
 * Redirects are not followed, so each Post returns the body of the first response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using GalraRo.Tests.Orcamento;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GalraRo.Tests.Web
{
    /// <summary>
    /// O site de orçamento com um vendedor autenticado: as reservas de um produto (GalraRo.Orcamento.Dominio.Repositorio.Fenix pelo
    /// RepositoryBase do GalraRo.Integracao.Fenix, que lê as datas com o Newtonsoft padrão) e a pesquisa de produtos em
    /// qualquer caixa (GalraRo.Dominio.Repositorio.Fenix ListarProdutos com LIKE nas colunas citext do schema).
    /// </summary>
    [Collection("Site")]
    public class ProdutoReservaPesquisaWebTests
    {
        /// <summary>
        /// There is one client per test instance; its cookie container carries the session from the
        /// two log-in posts to the later requests.
        /// </summary>
        private readonly HttpClient _navegador = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri(AutenticacaoWebTests.Site.Endereco)
        };

        private async Task<string> Post(string url, params string[] campos)
        {
            var valores = new List<KeyValuePair<string, string>>();
            // campos holds name, value pairs, so its length must be even.
            for (int i = 0; i < campos.Length; i += 2)
                valores.Add(new KeyValuePair<string, string>(campos[i], campos[i + 1]));
            return await (await _navegador.PostAsync(url, new FormUrlEncodedContent(valores))).Content.ReadAsStringAsync();
        }

        private async Task Autenticar()
        {
            // The user log-in comes first; the salesperson password is then sent in the same
            // session.
            await Post("/autenticar", "Usuario", "VENDAS", "Senha", "vendas123", "ReturnUrl", "");
            await Post("/Vendedor/Autenticar", "SenhaVendedor", "1234");
        }

        [Fact]
        public async Task ReservasMostramAsDatasDoPedidoEDaPrevisao()
        {
            await Autenticar();

            var html = await Post("/Produto/_Reservas", "Codigo", "2001", "CodigoFilial", "90", "NumeroPagina", "1", "TamanhoPagina", "20");

            // The order date and the forecast date appear in adjacent cells, formatted day first.
            Assert.Contains("<td>09/01/2026</td><td>02/02/2026</td>", html);
        }

        [Fact]
        public async Task PesquisaPorDescricaoETextoTecnicoEmQualquerCaixa()
        {
            await Autenticar();

            var porDescricao = JObject.Parse(await Post("/Produto/Pesquisar", "Descricao", "tinta", "Ordem", "ALFABETICA", "NumeroPagina", "1", "TamanhoPagina", "20"));
            var porTexto = JObject.Parse(await Post("/Produto/Pesquisar", "TextoTecnico", "rendimento", "NumeroPagina", "1", "TamanhoPagina", "20"));

            // Lowercase terms match products whatever their case, and ALFABETICA orders the
            // results.
            Assert.Equal(new[] { "1001", "1003" }, porDescricao["Entities"].Select(p => (string)p["Codigo"]));
            Assert.Equal("1001", (string)Assert.Single(porTexto["Entities"])["Codigo"]);
        }
    }
}
