/*
 * Runs the compiled updater programs end to end against a real HTTP package server. A class
 * fixture starts one nginx instance that serves a temporary folder, and each test gets its own
 * install folder plus a matching package subfolder on that server. Instalar copies a project's
 * build output into the install folder and rewrites its appSettings so that it points at the
 * test's package folder. Publicar zips a folder into a package, and Rodar runs the program under
 * mono and returns its standard output. A test must call Instalar before Rodar, and it must
 * publish every package it needs before running the program.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CSharp;
using Xunit;

namespace GalraRo.Tests.Atualizador
{
    /// <summary>
    /// O atualizador como o README o roda: o servidor de pacotes (nginx servindo uma pasta de zips em
    /// 127.0.0.1, porta GALRARO_ATUALIZADOR_PORT) e os programas compilados, o console (GalraRo.Atualizador.Console) e o
    /// serviço (GalraRo.Atualizador.WS, com os jobs de GalraRo.Atualizador.Jobs), com mono, cada teste numa pasta de instalação sua (o
    /// BasePath) e numa pasta de pacotes sua no servidor (o remoteHost).
    /// </summary>
    public class AtualizadorTests : IClassFixture<AtualizadorTests.ServidorDePacotes>, IDisposable
    {
        /// <summary>
        /// xUnit builds this fixture once and shares it across all tests of the class, so the whole
        /// class uses a single nginx process and a single Raiz.
        /// </summary>
        public class ServidorDePacotes : IDisposable
        {
            public readonly string Raiz = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "atualizador-pacotes-" + Guid.NewGuid().ToString("N"))).FullName;
            public readonly string Endereco = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("GALRARO_ATUALIZADOR_PORT") ?? "18090") + "/";

            public ServidorDePacotes()
            {
                // Every nginx temporary path points inside Raiz, so all the files nginx writes
                // stay under the folder that Dispose deletes.
                var temp = string.Join(" ", new[] { "client_body", "proxy", "fastcgi", "uwsgi", "scgi" }.Select(t => $"{t}_temp_path {Raiz}/{t};"));
                File.WriteAllText(Path.Combine(Raiz, "nginx.conf"), $"pid {Raiz}/nginx.pid; error_log {Raiz}/nginx-error.log; events {{}}\n" +
                    $"http {{ access_log off; {temp} server {{ listen {new Uri(Endereco).Authority}; root {Raiz}; }} }}\n");
                // No signal means a plain start. nginx daemonizes by default, so the launched
                // process exits and its exit code shows whether startup worked.
                Nginx("");
            }

            private void Nginx(string sinal)
            {
                using (var processo = Process.Start("nginx", $"-c {Raiz}/nginx.conf {sinal}"))
                {
                    processo.WaitForExit();
                    // Any nonzero exit fails the fixture, for instance when the port is already
                    // taken.
                    Assert.Equal(0, processo.ExitCode);
                }
            }

            public void Dispose()
            {
                // The stop signal finds the master process through the pid file inside Raiz, so it
                // has to run before the folder is deleted.
                Nginx("-s stop");
                Directory.Delete(Raiz, true);
            }
        }

        /// <summary>
        /// Four steps up from the test output folder: with the output in
        /// tests/GalraRo.Tests/bin/Debug, the steps go Debug to bin to GalraRo.Tests to tests to
        /// the folder that holds the projects, whose bin/Debug folders Instalar and the plugin
        /// tests read.
        /// </summary>
        private static readonly string Arvore = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
        private readonly string _pacotes, _remoteHost;
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh, uniquely named
        /// install folder.
        /// </summary>
        private readonly string _servico = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "atualizador-servico-" + Guid.NewGuid().ToString("N"))).FullName;

        public AtualizadorTests(ServidorDePacotes servidor)
        {
            // The install folder's name is reused for the package folder, so Raiz/nome is served
            // at Endereco + nome + "/".
            var nome = Path.GetFileName(_servico);
            _pacotes = Directory.CreateDirectory(Path.Combine(servidor.Raiz, nome)).FullName;
            _remoteHost = servidor.Endereco + nome + "/";
        }

        /// <summary>
        /// Only the install folder is removed here; the package folder lies under Raiz and goes
        /// away with the fixture.
        /// </summary>
        public void Dispose() => Directory.Delete(_servico, true);

        /// <summary>Instala o programa compilado de uma pasta da árvore no serviço, com o remoteHost do teste e os intervalos dados.</summary>
        private string Instalar(string projeto, string exe, string intervaloPluginsJob = null)
        {
            // Every file of the project's bin/Debug is copied, overwriting earlier copies, so the
            // project must already be built.
            foreach (var arquivo in Directory.GetFiles(Path.Combine(Arvore, projeto, "bin", "Debug")))
                File.Copy(arquivo, Path.Combine(_servico, Path.GetFileName(arquivo)), true);
            var config = Path.Combine(_servico, exe + ".config");
            var xml = XDocument.Load(config);
            var appSettings = xml.Root.Element("appSettings");
            // All existing settings are dropped, so the program sees only remoteHost and, when
            // given, PluginsJob.
            appSettings.Elements().Remove();
            appSettings.Add(new XElement("add", new XAttribute("key", "remoteHost"), new XAttribute("value", _remoteHost)));
            if (intervaloPluginsJob != null)
                appSettings.Add(new XElement("add", new XAttribute("key", "PluginsJob"), new XAttribute("value", intervaloPluginsJob)));
            xml.Save(config);
            return exe;
        }

        /// <summary>
        /// The zip lands in the test's package folder, so it is served at _remoteHost + pacote +
        /// ".zip". CreateFromDirectory throws if the zip already exists, so each package name can
        /// be published only once per test.
        /// </summary>
        private void Publicar(string pacote, string pasta) => ZipFile.CreateFromDirectory(pasta, Path.Combine(_pacotes, pacote + ".zip"));

        /// <summary>Roda o programa com mono na pasta do serviço e devolve a saída (o log); com <paramref name="ate"/>, termina-o quando o log o diz.</summary>
        private string Rodar(string exe, string argumentos, string ate = null, string programW6432 = null)
        {
            // The exe path is quoted because temporary folder paths may contain spaces.
            var inicio = new ProcessStartInfo("mono", $"\"{Path.Combine(_servico, exe)}\" {argumentos}")
            {
                WorkingDirectory = _servico, UseShellExecute = false, RedirectStandardOutput = true
            };
            if (programW6432 != null)
                inicio.EnvironmentVariables["ProgramW6432"] = programW6432;
            var saida = new StringBuilder();
            using (var processo = Process.Start(inicio))
            {
                while (true)
                {
                    // Each line gets a 60-second wait. A null result means the program closed its
                    // output, which ends the loop normally.
                    var linha = processo.StandardOutput.ReadLineAsync();
                    var lida = linha.Wait(60000);
                    if (lida && linha.Result == null)
                        break;
                    saida.AppendLine(lida ? linha.Result : "(sem resposta em 60 s)");
                    // A timeout, or a line that contains ate, kills the program. The matching line
                    // is still added to the output first, so callers that wait on a marker such as
                    // "Execução dos plugins finalizada" see it in the returned log.
                    if (!lida || ate != null && linha.Result.Contains(ate))
                    {
                        processo.Kill();
                        break;
                    }
                }
                // Waiting after Kill makes sure the process has ended before the test inspects
                // files or Dispose deletes the folder.
                processo.WaitForExit();
            }
            return saida.ToString();
        }

        [Fact]
        public void ConsoleBaixaOPacoteDoServicoNovoSoDeNovoQuandoMudaNoServidor()
        {
            var exe = Instalar("GalraRo.Atualizador.Console", "GalraRo.Atualizador.Console.exe");
            var pacote = Directory.CreateDirectory(Path.Combine(_servico, "pacote-ws")).FullName;
            // The known content "ws" lets the test check that the extracted copy came from this
            // package.
            File.WriteAllText(Path.Combine(pacote, "GalraRo.Atualizador.WS.exe"), "ws");
            Publicar("GalraRo.Atualizador.WS", pacote);
            const string baixando = "Iniciando download do pacote GalraRo.Atualizador.WS";

            Assert.Contains(baixando, Rodar(exe, $"\"{_servico}\""));
            Assert.Equal("ws", File.ReadAllText(Path.Combine(_servico, "packages", "GalraRo.Atualizador.WS", "GalraRo.Atualizador.WS.exe")));

            // The zip on the server is unchanged, so the second run must not download it again.
            Assert.DoesNotContain(baixando, Rodar(exe, $"\"{_servico}\""));

            var zip = Path.Combine(_pacotes, "GalraRo.Atualizador.WS.zip");
            // Only the zip's modification time moves, one minute ahead; nginx reports it as the
            // file's Last-Modified, and the third run must then download again.
            File.SetLastWriteTime(zip, File.GetLastWriteTime(zip).AddMinutes(1));
            Assert.Contains(baixando, Rodar(exe, $"\"{_servico}\""));
        }

        [Fact]
        public void ConsoleDeleteServiceFilesExcluiOsArquivosDaLista()
        {
            var exe = Instalar("GalraRo.Atualizador.Console", "GalraRo.Atualizador.Console.exe");
            var a = Path.Combine(_servico, "a.dll");
            // The name contains a space, so the semicolon-separated list is also checked with such
            // a path.
            var b = Path.Combine(_servico, "b dir.dll");
            File.WriteAllText(a, "a");
            File.WriteAllText(b, "b");

            Rodar(exe, $"deleteservicefiles \"{a};{b}\"");

            Assert.False(File.Exists(a));
            Assert.False(File.Exists(b));
        }

        [Fact]
        public void PluginsJobRodaOsPluginsDoPacotePorPrioridade()
        {
            var exe = Instalar("GalraRo.Atualizador.WS", "GalraRo.Atualizador.WS.exe", "01:00:00");
            var pacote = Directory.CreateDirectory(Path.Combine(_servico, "pacote-plugins")).FullName;
            var ordem = Path.Combine(_servico, "ordem.txt");
            // {0} is the class name and {1} its priority, and the doubled braces are literal
            // braces for string.Format. Each Execute appends its class name and a space to ordem,
            // so "Segundo", 2 gives a class Segundo with Priority 2.
            var plugin = "public class {0} : GalraRo.Atualizador.Comum.IPlugin {{ public int Priority {{ get {{ return {1}; }} }} " +
                         "public void Execute() {{ System.IO.File.AppendAllText(@\"" + ordem + "\", \"{0} \"); }} }}\n";
            // The plugin references the Utils.dll from the install folder, so Instalar has to run
            // before this compilation.
            var compilacao = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { Path.Combine(_servico, "GalraRo.Atualizador.Utils.dll") }, Path.Combine(pacote, "Teste.Plugin.dll")),
                string.Format(plugin, "Segundo", 2) + string.Format(plugin, "Primeiro", 1));
            Assert.Empty(compilacao.Errors);
            Publicar("GalraRo.Atualizador.Plugins", pacote);

            // The service keeps running, so it is killed once the log says the plugins have
            // finished.
            Rodar(exe, "", "Execução dos plugins finalizada");

            Assert.Equal("Primeiro Segundo ", File.ReadAllText(ordem));
        }

        [Fact]
        public void PluginDoJenkinsJuntaAsPropriedadesESenhasDoJobInstaladoNoConfigDoPacote()
        {
            // The XML fixtures are read from an Atualizador folder next to the test output.
            var dados = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Atualizador");

            var config = RodarPluginDoJenkins(File.ReadAllText(Path.Combine(dados, "jenkins-instalado.xml")), File.ReadAllText(Path.Combine(dados, "jenkins-pacote.xml")));

            Assert.Equal("Orçamento web: o job do pacote", config.Root.Element("description").Value);
            // The job must end up with exactly these three lines, in this order.
            Assert.Equal(new[] { "SERVIDOR=loja01", "BANCO=galraro_loja01", "VERSAO=2.0" },
                config.Descendants("propertiesContent").Single().Value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal("senha-da-loja", config.Descendants("EnvInjectPasswordEntry").Single().Element("value").Value);
        }

        [Fact]
        public void PluginDoJenkinsMantemAsPropriedadesComIgualNoValor()
        {
            const string config = "<project><customWorkspace>C:\\build\\OrcamentoWeb</customWorkspace><buildWrappers><EnvInjectBuildWrapper><info>" +
                                  "<propertiesContent>{0}</propertiesContent></info></EnvInjectBuildWrapper></buildWrappers></project>";

            // CONEXAO's value itself contains "=", so a value must survive a split that keeps
            // everything after the first "=". The installed SERVIDOR and CONEXAO are expected to
            // stay, and the package's new VERSAO to be added.
            var resultado = RodarPluginDoJenkins(string.Format(config, "SERVIDOR=loja01\nCONEXAO=Server=loja01;Database=galraro_loja01"),
                string.Format(config, "SERVIDOR=servidor\nCONEXAO=Server=servidor;Database=galraro\nVERSAO=2.0"));

            Assert.Equal(new[] { "SERVIDOR=loja01", "CONEXAO=Server=loja01;Database=galraro_loja01", "VERSAO=2.0" },
                resultado.Descendants("propertiesContent").Single().Value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// The service runs the plugin package's UpdateJenkinsOrcamentoWebConfigPlugin on the installed job's config.xml
        /// (older than the package's); gives back the job's config.xml as the plugin left it.
        /// </summary>
        private XDocument RodarPluginDoJenkins(string configInstalado, string configPacote)
        {
            var exe = Instalar("GalraRo.Atualizador.WS", "GalraRo.Atualizador.WS.exe", "01:00:00");
            var plugins = Directory.CreateDirectory(Path.Combine(_servico, "pacote-plugins")).FullName;
            // The real plugin comes from the built tree, so GalraRo.Atualizador.Plugin must be
            // built first.
            File.Copy(Path.Combine(Arvore, "GalraRo.Atualizador.Plugin", "bin", "Debug", "GalraRo.Atualizador.Plugin.dll"), Path.Combine(plugins, "GalraRo.Atualizador.Plugin.dll"));
            Publicar("GalraRo.Atualizador.Plugins", plugins);
            var job = Directory.CreateDirectory(Path.Combine(_servico, "ProgramFiles", "Jenkins", "jobs", "orcamentoweb")).FullName;
            File.WriteAllText(Path.Combine(job, "config.xml"), configInstalado);
            // Writing a file sets its modification time to now, so both times are set explicitly
            // afterward; this keeps the installed config one hour older regardless of when the
            // writes happened.
            File.SetLastWriteTime(Path.Combine(job, "config.xml"), DateTime.Now.AddHours(-1));
            var jenkins = Directory.CreateDirectory(Path.Combine(_servico, "pacote-jenkins")).FullName;
            File.WriteAllText(Path.Combine(jenkins, "config.xml"), configPacote);
            File.SetLastWriteTime(Path.Combine(jenkins, "config.xml"), DateTime.Now);
            Publicar("GalraRo.Atualizador.Plugins.UpdateJenkinsOrcamentoWebConfigPlugin", jenkins);

            // The ProgramFiles folder created above is passed as ProgramW6432, which puts the job
            // at ProgramFiles/Jenkins/jobs/orcamentoweb from the program's point of view.
            Rodar(exe, "", "Execução dos plugins finalizada", Path.Combine(_servico, "ProgramFiles"));

            return XDocument.Load(Path.Combine(job, "config.xml"));
        }
    }
}
