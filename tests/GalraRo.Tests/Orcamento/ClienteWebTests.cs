/*
 * Queries customers through the running site from the shared Site fixture. The tests assert on the
 * raw text returned instead of parsing it, so the expected fragments depend on the serializer's
 * spacing. Every test first logs in as the user and then as the vendor with the same client before
 * calling the search or open-documents endpoints.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace GalraRo.Tests.Orcamento
{
    /// <summary>
    /// A pesquisa de clientes e os seus painéis pelo site (Cliente/Pesquisar, Cliente/_DocumentoAberto),
    /// com o usuário e o vendedor autenticados, sobre os clientes do substituto do Fenix.
    /// </summary>
    [Collection("Site")]
    public class ClienteWebTests
    {
        /// <summary>
        /// Each instance has its own cookie container, so every test has to run Autenticar itself.
        /// </summary>
        private readonly HttpClient _navegador = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new System.Net.CookieContainer() })
        {
            BaseAddress = new System.Uri(AutenticacaoWebTests.Site.Endereco)
        };

        /// <summary>
        /// Returns the body whatever the status code; a redirect is returned as is and not
        /// followed.
        /// </summary>
        private async Task<string> Postar(string caminho, Dictionary<string, string> campos)
        {
            var resposta = await _navegador.PostAsync(caminho, new FormUrlEncodedContent(campos));
            return await resposta.Content.ReadAsStringAsync();
        }

        private async Task Autenticar()
        {
            // User login comes first and vendor login second, since the vendor step uses the
            // user's cookie.
            await Postar("/autenticar", new Dictionary<string, string> { ["Usuario"] = "VENDAS", ["Senha"] = "vendas123", ["ReturnUrl"] = "" });
            await Postar("/Vendedor/Autenticar", new Dictionary<string, string> { ["SenhaVendedor"] = "1234" });
        }

        [Fact]
        public async Task PesquisaPorParteDoNomeEPorCpfCnpj()
        {
            await Autenticar();

            // The lowercase fragment is expected to match the upper-case names. With a 20-row
            // page, both matches fit on page 1.
            var porNome = await Postar("/Cliente/Pesquisar", new Dictionary<string, string> { ["Nome"] = "da silva", ["TamanhoPagina"] = "20", ["NumeroPagina"] = "1" });
            Assert.Contains("\"RowsCount\": 2", porNome);
            Assert.Contains("MARIA APARECIDA DA SILVA", porNome);
            Assert.Contains("JOSE CARLOS DA SILVA", porNome);

            // The CNPJ is sent formatted, and exactly one record is expected, with TipoPessoa "J".
            var porCnpj = await Postar("/Cliente/Pesquisar", new Dictionary<string, string> { ["CpfCnpj"] = "11.444.777/0001-61" });
            Assert.Contains("\"RowsCount\": 1", porCnpj);
            Assert.Contains("\"Codigo\": 1003", porCnpj);
            Assert.Contains("\"TipoPessoa\": \"J\"", porCnpj);
        }

        [Fact]
        public async Task PesquisaSemResultadoDaAMensagemDoDominio()
        {
            await Autenticar();

            // A search with no match returns this message inside the JSON.
            Assert.Contains("\"message\": \"Nenhum registro encontrado.\"", await Postar("/Cliente/Pesquisar", new Dictionary<string, string> { ["Nome"] = "NINGUEM" }));
        }

        [Fact]
        public async Task DocumentosEmAbertoDoCliente()
        {
            await Autenticar();

            // 15101/1 and 15101/2 must appear for customer 1001, and 14870/1 must not.
            var documentos = await Postar("/Cliente/_DocumentoAberto", new Dictionary<string, string> { ["CodigoCliente"] = "1001" });
            Assert.Contains("15101/1", documentos);
            Assert.Contains("15101/2", documentos);
            Assert.DoesNotContain("14870/1", documentos);

            // A customer with no open documents gets the same message as an empty search.
            var nenhum = await Postar("/Cliente/_DocumentoAberto", new Dictionary<string, string> { ["CodigoCliente"] = "1002" });
            Assert.Contains("\"message\": \"Nenhum registro encontrado.\"", nenhum);
        }
    }
}
