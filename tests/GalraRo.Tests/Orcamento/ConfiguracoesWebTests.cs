/*
 * Drives the site as a logged-in branch user to save a branch colour and logo, then reads them
 * back three ways: the ObterConfiguracaoFilial JSON, the file served under /storage, and the
 * EstiloLogo stylesheet seen after a fresh log in. Every helper posts through an HttpClient whose
 * cookie container holds the session, so Autenticar must run on a client before Salvar and Obter
 * act as that user. Colours come from NovaCor, so a run almost never writes the value a previous
 * run left behind.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace GalraRo.Tests.Orcamento
{
    /// <summary>
    /// A aparência da filial pelo site: a cor e o logo salvos (Configuracoes/SalvarConfiguracaoFilial,
    /// web.ConfiguracaoFilial e o StorageGateway) e lidos de volta (ObterConfiguracaoFilial e, num novo
    /// log in de um usuário da filial, Comum/EstiloLogo). Filial 90, a do usuário EXPEDICAO do substituto do Fenix.
    /// </summary>
    [Collection("Site")]
    public class ConfiguracoesWebTests
    {
        /// <summary>
        /// Fixed bytes that the storage URL must serve back unchanged, compared byte for byte.
        /// </summary>
        private static readonly byte[] Logo = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3 };

        /// <summary>
        /// Redirects are off and each client gets its own cookie container, so every client is a
        /// separate session and one never passed to Autenticar stays anonymous.
        /// </summary>
        private static HttpClient Navegador() => new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new System.Net.CookieContainer() })
        {
            BaseAddress = new Uri(AutenticacaoWebTests.Site.Endereco)
        };

        private static async Task<HttpClient> Autenticar()
        {
            var navegador = Navegador();
            await navegador.PostAsync("/autenticar", new FormUrlEncodedContent(new Dictionary<string, string> { ["Usuario"] = "EXPEDICAO", ["Senha"] = "expedicao123", ["ReturnUrl"] = "" }));
            return navegador;
        }

        private static async Task<string> Salvar(HttpClient navegador, string cor, byte[] logo)
        {
            var formulario = new MultipartFormDataContent { { new StringContent("90"), "codigoFilial" }, { new StringContent(cor), "cor" } };
            if (logo != null)
                formulario.Add(new ByteArrayContent(logo), "logo", "logo.png");
            // The body is returned as text, but the tests ignore it and check the result through
            // Obter instead.
            return await (await navegador.PostAsync("/Configuracoes/SalvarConfiguracaoFilial", formulario)).Content.ReadAsStringAsync();
        }

        /// <summary>
        /// ContinueWith yields a Task&lt;Task&lt;string&gt;&gt; that Unwrap flattens into one task;
        /// r.Result rethrows if the post itself failed.
        /// </summary>
        private static Task<string> Obter(HttpClient navegador) =>
            navegador.PostAsync("/Configuracoes/ObterConfiguracaoFilial", new FormUrlEncodedContent(new Dictionary<string, string> { ["codigoFilial"] = "90" }))
                .ContinueWith(r => r.Result.Content.ReadAsStringAsync()).Unwrap();

        /// <summary>
        /// Ticks modulo 0x1000000 keeps 24 bits, and x6 pads them to six hex digits, so a remainder
        /// of 255 gives #0000ff.
        /// </summary>
        private static string NovaCor() => "#" + (DateTime.Now.Ticks % 0x1000000).ToString("x6");

        [Fact]
        public async Task CorELogoSalvosVoltamEmObterConfiguracaoEEstiloLogo()
        {
            var navegador = await Autenticar();
            var cor = NovaCor();

            await Salvar(navegador, cor, Logo);

            var configuracao = await Obter(navegador);
            Assert.Contains($"\"Cor\": \"{cor}\"", configuracao);
            Assert.Contains("\"ExtensaoLogo\": \".png\"", configuracao);
            // The stored file is named after branch 90 and the saved extension, and its content
            // must equal the uploaded bytes.
            Assert.Equal(Logo, await navegador.GetByteArrayAsync("/storage/filiais/logo-filial-90.png"));

            // A second, separate login proves the style is built from what was stored, not from
            // the first session.
            var estilo = await (await Autenticar()).GetStringAsync("/Comum/EstiloLogo");
            Assert.Contains($"background-color: {cor};", estilo);
            Assert.Contains("/storage/filiais/logo-filial-90.png", estilo);
        }

        [Fact]
        public async Task SalvarSemLogoGuardaACorEMantemOLogo()
        {
            var navegador = await Autenticar();
            // A logo is stored first, so the later save without one has something it must keep.
            await Salvar(navegador, "#000000", Logo);
            var cor = NovaCor();

            await Salvar(navegador, cor, null);

            var configuracao = await Obter(navegador);
            Assert.Contains($"\"Cor\": \"{cor}\"", configuracao);
            Assert.Contains("\"ExtensaoLogo\": \".png\"", configuracao);
        }

        [Fact]
        public async Task SalvarSemLogInNaoMudaACor()
        {
            var navegador = await Autenticar();
            var cor = NovaCor();
            await Salvar(navegador, cor, null);

            // A new client with no cookie posts white; reading through the logged-in client must
            // still show the earlier colour.
            await Salvar(Navegador(), "#ffffff", null);

            Assert.Contains($"\"Cor\": \"{cor}\"", await Obter(navegador));
        }
    }
}
