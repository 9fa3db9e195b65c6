/*
 * Runs the installer's requisite and package classes without the WPF windows. JSON is parsed into
 * Requisite and Package lists through the custom converters, then checked against a real socket,
 * registry values and folders. Each test gets its own temporary folder, which Dispose deletes with
 * its contents. requisites.json, packages.json and the tools folder are read from the directory of
 * the assembly that holds Package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GalraRo.Instalador.Entities;
using GalraRo.Instalador.Entities.Requisites;
using Microsoft.Win32;
using Newtonsoft.Json;
using Xunit;

namespace GalraRo.Tests.Instalador
{
    /// <summary>
    /// The installer's (GalraRo.Instalador) jobs that need no WPF: its windows read these files and call these
    /// classes the same way (RequisitesWindow.LoadRequisites, Install.LoadPackages).
    /// </summary>
    public class InstaladorTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name gives each test instance its own folder, because xUnit builds a new
        /// instance per test.
        /// </summary>
        private readonly string _pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "instalador-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(_pasta, true);

        /// <summary>
        /// CodeBase is a file URI, and LocalPath turns it into a path.
        /// </summary>
        private static string PastaDoExe => Path.GetDirectoryName(new Uri(typeof(Package).Assembly.CodeBase).LocalPath);

        private static List<Requisite> Requisitos(string json) => JsonConvert.DeserializeObject<List<Requisite>>(json, new RequisiteJsonConverter());

        private static List<Package> Pacotes(string json) => JsonConvert.DeserializeObject<List<Package>>(json, new PackageJsonConverter());

        [Fact]
        public void ArquivosAoLadoDoExeSaoLidosComoAsJanelasLeem()
        {
            var requisitos = Requisitos(File.ReadAllText(Path.Combine(PastaDoExe, "requisites.json")));
            Assert.Equal(new[] { typeof(VerifyConnectionRequisiteAction), typeof(RegistryKeyCheckInstallRequisiteAction) },
                requisitos.Select(r => r.Actions.Single().GetType()));
            // The converter links each parsed action back to the requisite that contains it, as
            // the same instance.
            Assert.Same(requisitos[0], requisitos[0].Actions[0].Requisite);

            var pacotes = Pacotes(File.ReadAllText(Path.Combine(PastaDoExe, "packages.json")));
            Assert.All(pacotes, p => Assert.IsType<CopyPackage>(p));
            Assert.All(pacotes, p => Assert.Same(p, p.CheckInstall.Package));
        }

        [Fact]
        public void RequisitoDeConexaoRodaOToolsDoZipEmbutido()
        {
            // Port 0 lets the OS pick a free port. Reading LocalEndpoint after Start gives the
            // real port, which goes into the JSON so the check connects to this listener.
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            var requisito = Requisitos("[{ 'name': 'servidor', 'description': 'Servidor', 'actions': [{ 'type': 'VerifyConnection', " +
                $"'failDescription': 'Sem conexão', 'remoteAddresses': [{{ 'address': '127.0.0.1', 'port': {porta} }}] }}] }}]").Single();

            requisito.Check();
            Assert.True(requisito.Checked);
            // After the first Check, the tools executable is expected inside the tools folder next
            // to the assembly.
            Assert.True(File.Exists(Path.Combine(PastaDoExe, "tools", "GalraRo.Instalador.tools.mutools", "GalraRo.Instalador.Tools.exe")));

            // With the listener stopped, Check on the same requisite must now fail, so Checked is
            // computed again on every call.
            ouvinte.Stop();
            requisito.Check();
            Assert.False(requisito.Checked);
            Assert.Equal("Falha", requisito.Status);
            Assert.Equal("Sem conexão", requisito.FailDescription.Trim());
        }

        [Fact]
        public void RequisitoDeRegistroAvaliaAExpressaoSobreOValor()
        {
            // A key named with a GUID under HKCU keeps runs apart. The finally block removes it,
            // and passing false means a key that was never created raises no error.
            var chave = @"Software\GalraRoTestes" + Guid.NewGuid().ToString("N");
            // The path is escaped twice. The C# "\\\\" becomes \\ in the JSON, which Json.NET
            // reads as a single backslash, and Replace doubles the key's own backslashes for the
            // same reason.
            var requisito = Requisitos("[{ 'name': 'net', 'description': '.NET 4.8', 'actions': [{ 'type': 'RegistryKeyCheckInstall', " +
                $"'keyPath': 'HKEY_CURRENT_USER\\\\{chave.Replace(@"\", @"\\")}', 'key': 'Release', 'checkExpression': 'Value >= 528040' }}] }}]").Single();
            try
            {
                requisito.Check();
                Assert.False(requisito.Checked);

                // 528049 >= 528040, so the expression holds. The next value, 461808, makes it
                // false.
                Registry.SetValue(@"HKEY_CURRENT_USER\" + chave, "Release", 528049, RegistryValueKind.DWord);
                requisito.Check();
                Assert.True(requisito.Checked);

                Registry.SetValue(@"HKEY_CURRENT_USER\" + chave, "Release", 461808, RegistryValueKind.DWord);
                requisito.Check();
                Assert.False(requisito.Checked);

                // A value the expression cannot compare fails the evaluation: the error reaches the caller, not a cast of its text.
                Registry.SetValue(@"HKEY_CURRENT_USER\" + chave, "Release", "4.8", RegistryValueKind.String);
                Assert.Contains("Falha", Assert.Throws<InvalidOperationException>(() => requisito.Check()).Message);
            }
            finally { Registry.CurrentUser.DeleteSubKeyTree(chave, false); }
        }

        [Fact]
        public void PacoteInstaladoQuandoAPastaDeDestinoTemOsArquivos()
        {
            // copyTo reads this environment variable, so the package resolves to the test folder
            // plus node-v14.
            Environment.SetEnvironmentVariable("GALRARO_TESTE_INSTALADOR", _pasta);
            var json = "[{ 'type': 'Copy', 'name': 'node', 'version': '14', 'location': 'Remote', 'fileName': 'node-v14.zip', " +
                "'copyTo': '$EnvironmentVariables.GALRARO_TESTE_INSTALADOR.Value/node-v14', " +
                "'checkInstall': { 'method': 'DestinationDirectoryExists', 'requiredFiles': ['node.exe', 'npm.cmd'] } }]";
            var destino = Path.Combine(_pasta, "node-v14");

            Assert.Equal(destino, Pacotes(json).Single().GetInstalledFolder());
            Assert.False(Pacotes(json).Single().CheckIfPackageIsInstalled());

            Directory.CreateDirectory(destino);
            File.WriteAllText(Path.Combine(destino, "node.exe"), "");
            // A fresh package is parsed before each check, so each result comes from that check
            // alone.
            var pacote = Pacotes(json).Single();
            // Only node.exe exists yet, and npm.cmd is still missing, so the package counts as not
            // installed.
            Assert.False(pacote.CheckIfPackageIsInstalled());
            Assert.Equal("Não instalado", pacote.Status);

            File.WriteAllText(Path.Combine(destino, "npm.cmd"), "");
            pacote = Pacotes(json).Single();
            Assert.True(pacote.CheckIfPackageIsInstalled());
            Assert.Equal("Instalado", pacote.Status);
        }
    }
}
