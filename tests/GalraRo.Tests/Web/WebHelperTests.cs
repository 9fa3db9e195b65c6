/*
 * Tests WebHelper's download calls against an HTTP listener that the test starts on a free
 * loopback port. It covers the last-modified date, the file written to a temporary folder and the
 * bytes read into memory. It also checks that a missing file returns null or throws and leaves no
 * file behind. Each test instance has its own server, port and folder, all released in Dispose.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GalraRo.Web;
using Xunit;

namespace GalraRo.Tests.Web
{
    /// <summary>
    /// Download de um pacote como o atualizador (GalraRo.Atualizador.Utils Util) e o FileStorage (GalraRo.Comum) fazem: data de
    /// modificação pelo HEAD e o arquivo pelo GET, contra um servidor HTTP local aberto pelo teste.
    /// </summary>
    public class WebHelperTests : IDisposable
    {
        /// <summary>
        /// This fixed content is served at /pacote.zip, and downloads are compared with it byte for
        /// byte.
        /// </summary>
        private static readonly byte[] Pacote = { 0x50, 0x4B, 0x03, 0x04, 1, 2, 3 };
        private static readonly DateTime Modificado = new DateTime(2025, 1, 2, 10, 30, 0, DateTimeKind.Utc);

        private readonly HttpListener _servidor = new HttpListener();
        private readonly string _base;
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "galraro-web-" + Guid.NewGuid().ToString("N"));

        public WebHelperTests()
        {
            // Port 0 lets the system pick a free port; the socket is stopped right away so
            // HttpListener can take that port.
            var porta = new TcpListener(IPAddress.Loopback, 0);
            porta.Start();
            _base = $"http://127.0.0.1:{((IPEndPoint)porta.LocalEndpoint).Port}/";
            porta.Stop();
            _servidor.Prefixes.Add(_base);
            _servidor.Start();
            // The serving loop runs on a background task until the listener is closed.
            Task.Run(() => Servir());
            Directory.CreateDirectory(_pasta);
        }

        private void Servir()
        {
            while (_servidor.IsListening)
            {
                HttpListenerContext contexto;
                try { contexto = _servidor.GetContext(); }
                catch { return; }
                var resposta = contexto.Response;
                if (contexto.Request.Url.AbsolutePath == "/pacote.zip")
                {
                    // Format R gives RFC 1123 text, the form the Last-Modified header uses.
                    resposta.AddHeader("Last-Modified", Modificado.ToString("R"));
                    resposta.ContentLength64 = Pacote.Length;
                    // A HEAD request gets only the headers and length; GET also gets the body.
                    if (contexto.Request.HttpMethod == "GET")
                        resposta.OutputStream.Write(Pacote, 0, Pacote.Length);
                }
                else
                    resposta.StatusCode = 404;
                resposta.Close();
            }
        }

        [Fact]
        public void BaixaPacoteComDataDoServidor()
        {
            var arquivo = Path.Combine(_pasta, "pacote.zip");

            var data = WebHelper.GetLastModifiedDateTimeFromUrl(_base + "pacote.zip");
            WebHelper.DownloadToFile(_base + "pacote.zip", arquivo);

            // The returned date is converted to UTC before it is compared with the served value.
            Assert.Equal(Modificado, data.Value.ToUniversalTime());
            Assert.Equal(Pacote, File.ReadAllBytes(arquivo));
            Assert.Equal(Pacote, WebHelper.DownloadAllBytes(_base + "pacote.zip"));
        }

        [Fact]
        public void PacoteInexistenteNaoGravaArquivo()
        {
            var arquivo = Path.Combine(_pasta, "outro.zip");

            // An unknown path gets 404: DownloadAllBytes returns null, and DownloadToFile throws
            // without creating the file.
            Assert.Null(WebHelper.DownloadAllBytes(_base + "outro.zip"));
            Assert.ThrowsAny<Exception>(() => WebHelper.DownloadToFile(_base + "outro.zip", arquivo));
            Assert.False(File.Exists(arquivo));
        }

        public void Dispose()
        {
            // Closing the listener ends Servir; the folder is deleted along with its downloads.
            _servidor.Close();
            Directory.Delete(_pasta, true);
        }
    }
}
