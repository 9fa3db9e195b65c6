/*
 * Sends form posts and GET requests to the running site through an HttpClient that keeps cookies
 * and doesn't follow redirects, so each test sees the 302 responses and their Location headers.
 * The Site fixture runs start-web.sh once for the whole collection and stop-web.sh after it. Every
 * test class in the collection builds its own client from Site.Endereco.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace GalraRo.Tests.Orcamento
{
    /// <summary>
    /// O site de orçamento como o README o inicia (start-web.sh: PostgreSQL, FastCGI do Mono e nginx,
    /// numa porta só dos testes), com o Web.config do site e o substituto do Fenix: log in, senha
    /// errada, [Authorize], log out e o vendedor pelo navegador. Um site só para todas as classes da
    /// coleção "Site"; as portas e a pasta de execução vêm de GALRARO_PORT, GALRARO_FASTCGI_PORT e
    /// GALRARO_RUN, quando definidas.
    /// </summary>
    [Collection("Site")]
    public class AutenticacaoWebTests
    {
        /// <summary>
        /// xUnit creates one Site for all classes marked [Collection("Site")] and disposes it after
        /// the last of them. Classes in one collection don't run in parallel.
        /// </summary>
        [CollectionDefinition("Site")]
        public class Colecao : ICollectionFixture<Site> { }

        public class Site : IDisposable
        {
            /// <summary>
            /// Reads an environment variable and falls back to the default when it is unset.
            /// </summary>
            private static string Variavel(string nome, string padrao) => Environment.GetEnvironmentVariable(nome) ?? padrao;
            /// <summary>
            /// The field is static, so other test classes can build their base address from it
            /// without holding the fixture. It uses the same GALRARO_PORT default of 18080 that is
            /// passed to the scripts.
            /// </summary>
            public static readonly string Endereco = "http://127.0.0.1:" + Variavel("GALRARO_PORT", "18080");
            private readonly string _raiz;

            public Site()
            {
                // Four levels up from the test output folder is taken as the repository root,
                // where both scripts run.
                _raiz = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
                Executar("start-web.sh");
            }

            private void Executar(string script)
            {
                // UseShellExecute must be false for EnvironmentVariables on the start info to take
                // effect.
                var inicio = new ProcessStartInfo("bash", script) { WorkingDirectory = _raiz, UseShellExecute = false };
                // The values are passed explicitly so the scripts and Endereco agree even when the
                // variables are unset in the test process.
                inicio.EnvironmentVariables["GALRARO_PORT"] = Variavel("GALRARO_PORT", "18080");
                inicio.EnvironmentVariables["GALRARO_FASTCGI_PORT"] = Variavel("GALRARO_FASTCGI_PORT", "19080");
                inicio.EnvironmentVariables["GALRARO_RUN"] = Variavel("GALRARO_RUN", "/tmp/galraro-web-testes");
                using (var processo = Process.Start(inicio))
                {
                    processo.WaitForExit();
                    // A non-zero exit from either script fails the fixture's construction or
                    // disposal.
                    Assert.Equal(0, processo.ExitCode);
                }
            }

            public void Dispose() => Executar("stop-web.sh");
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own client and cookie
        /// container and no session carries over.
        /// </summary>
        private readonly HttpClient _navegador = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri(Site.Endereco)
        };

        /// <summary>
        /// An empty ReturnUrl is posted along with the credentials.
        /// </summary>
        private Task<HttpResponseMessage> Autenticar(string usuario, string senha) =>
            _navegador.PostAsync("/autenticar", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["Usuario"] = usuario,
                ["Senha"] = senha,
                ["ReturnUrl"] = ""
            }));

        [Fact]
        public async Task LogInMostraOUsuarioELogOutVoltaParaAutenticar()
        {
            var login = await Autenticar("VENDAS", "vendas123");
            // Valid credentials answer 302 Found, and the container keeps the cookie from that
            // response for the following requests.
            Assert.Equal(HttpStatusCode.Found, login.StatusCode);

            Assert.Contains("Olá, VENDAS", await _navegador.GetStringAsync("/"));

            var sair = await _navegador.GetAsync("/Usuario/Sair");
            Assert.Equal("/autenticar", sair.Headers.Location.OriginalString);

            // After logging out, the home page redirects to the login page again, so the session
            // no longer counts as signed in. Contains allows for more text after the path.
            var depois = await _navegador.GetAsync("/");
            Assert.Equal(HttpStatusCode.Found, depois.StatusCode);
            Assert.Contains("/autenticar", depois.Headers.Location.OriginalString);
        }

        [Fact]
        public async Task SenhaErradaMostraOErroNoFormulario()
        {
            var resposta = await Autenticar("VENDAS", "errada");

            // A wrong password answers 200 with the form again instead of redirecting. The message
            // is checked in its HTML-encoded form.
            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            Assert.Contains("Usu&#225;rio ou senha inv&#225;lidos.", await resposta.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task VendedorAutenticadoObtemParametroDoFenix()
        {
            // The vendor step relies on the user session that Autenticar leaves in the cookie
            // container.
            await Autenticar("VENDAS", "vendas123");
            var vendedor = await _navegador.PostAsync("/Vendedor/Autenticar", new FormUrlEncodedContent(new Dictionary<string, string> { ["SenhaVendedor"] = "1234" }));
            Assert.Equal("/Vendedor/Informacao", vendedor.Headers.Location.OriginalString);

            var parametro = await _navegador.PostAsync("/Usuario/_ObterParametro", new FormUrlEncodedContent(new Dictionary<string, string> { ["NomeInterno"] = "SistemaOrigem" }));
            // The body is a JSON string, hence the surrounding quotes.
            Assert.Equal("\"ORCAMENTO\"", await parametro.Content.ReadAsStringAsync());
        }
    }
}
