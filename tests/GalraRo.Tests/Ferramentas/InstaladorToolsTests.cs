/*
 * Checks that the checkConnection tool returns 0 while a local listener accepts connections on its
 * port, and -1 once that listener stops.
 */
using System.Net;
using System.Net.Sockets;
using GalraRo.Instalador.Tools;
using Xunit;

namespace GalraRo.Tests.Ferramentas
{
    public class InstaladorToolsTests
    {
        [Fact]
        public void CheckConnectionConectaSoComQuemEscuta()
        {
            // Port 0 lets the system pick any free port, which is read back from LocalEndpoint
            // after Start.
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port.ToString();

            Assert.Equal(0, TaskTool.Create("checkConnection", "127.0.0.1", porta).Execute());

            ouvinte.Stop();
            Assert.Equal(-1, TaskTool.Create("checkConnection", "127.0.0.1", porta).Execute());
        }
    }
}
