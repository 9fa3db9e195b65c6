/*
 * Exercises the deployment helper's jobs that need no user interface: AES-GCM blobs, the stored
 * password, the version listings that start node, the background log writer and the file checks of
 * the configuration update. The listing tests put a throwaway node script first on PATH so the
 * listing classes run it instead of a real one. They restore PATH and delete the script in finally
 * blocks, because PATH and the current directory belong to the whole process. Folder and file
 * locations come from the tests' App.config through ConfiguracoesAtualizador.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using SelsaTro.CasosDeUso;
using SelsaTro.CasosDeUso.ArquivoDeConfiguracao;
using SelsaTro.Comum;
using SelsaTro.Util;
using Xunit;

namespace GalraRo.Tests.SelsaTro
{
    /// <summary>
    /// SelsaTro's (SelsaTro) jobs that need neither WPF nor PowerShell. Its settings are in the tests'
    /// App.config (diretorioScriptsImplantacao, enderecoArquivoConfiguracao).
    /// </summary>
    public class SelsaTroTests
    {
        private readonly ConfiguracoesAtualizador _configuracoes = new ConfiguracoesAtualizador();

        [Fact]
        public void AesGcmCifraEDecifraEAcusaChaveOuBlobErrados()
        {
            // A seeded Random produces the same key on every run.
            var chave = new byte[32];
            new Random(7).NextBytes(chave);
            var texto = Encoding.UTF8.GetBytes("-----BEGIN CERTIFICATE-----\nMIIB");

            var blob = AesGcmCrypto.Encrypt(texto, chave);
            // Two encryptions of the same text under one key differ, so the output is not
            // deterministic, yet each one decrypts back to the text.
            Assert.NotEqual(blob, AesGcmCrypto.Encrypt(texto, chave));
            Assert.Equal(texto, AesGcmCrypto.Decrypt(blob, chave));

            // Flipping a single bit of the key is enough to make authentication fail.
            chave[0] ^= 1;
            Assert.Equal("Falha de autenticação no AES-GCM.", Assert.Throws<CryptographicException>(() => AesGcmCrypto.Decrypt(blob, chave)).Message);
            Assert.Equal("Blob inválido.", Assert.Throws<CryptographicException>(() => AesGcmCrypto.Decrypt("abc", chave)).Message);
        }

        [Fact]
        public void SenhaGravadaNaConfiguracaoVoltaComoFoiDigitada()
        {
            var gravada = CriptografiaSenha.Criptografar("s3nh@");

            Assert.DoesNotContain("s3nh@", gravada);
            Assert.Equal("s3nh@", CriptografiaSenha.Descriptografar(gravada));
        }

        [Fact]
        public void ListarVersoesRodaONodeComOScriptDoServicoNaPastaDosScripts()
        {
            // The script folder is created first because the fake node reports it as the working
            // directory it was started in.
            var scripts = Directory.CreateDirectory(_configuracoes.diretorioScriptsImplantacao()).FullName;
            // "node" here is a shell script that prints where and with what it was called.
            var bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "selsatro-node-" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(bin, "node"), "#!/bin/sh\nprintf '%s\\n' \"$(pwd) $*\"\n");
            // Without the execute bit, the shell script could not be started as node.
            Process.Start("chmod", "+x " + Path.Combine(bin, "node")).WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            // Prepending the folder puts the fake node ahead of any real one on the path.
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            try
            {
                // Mono on Linux splits the arguments as a shell does, so the Windows separator of
                // "intercompany\listar..." is dropped here; Windows passes it on.
                Assert.Matches("^" + Regex.Escape(scripts) + @" intercompany\\?listarImagensETagsExistentes\.js <GITLAB_TOKEN>$", new ListarVersoesIntercompany()._("senha").Trim());
                // The password argument never appears in the command; each listing passes its own
                // fixed token text after the script path.
                Assert.Matches("^" + Regex.Escape(scripts) + @" enterprise\\?listarImagensETagsExistentes\.js GITLAB_TOKEN_PLACEHOLDER$", new ListarVersoesEnterprise().Listar("senha").Trim());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }

        [Fact]
        public void ListarVersoesTerminaQuandoOScriptEscreveMuitoNaSaidaENoErro()
        {
            Directory.CreateDirectory(_configuracoes.diretorioScriptsImplantacao());
            // This "node" writes 1 MB to standard output and 1 MB to standard error, more than a pipe holds.
            var bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "selsatro-node-" + Guid.NewGuid().ToString("N"))).FullName;
            // Standard error is written first, so a reader that drained standard output before
            // standard error would leave the script blocked and never exiting.
            File.WriteAllText(Path.Combine(bin, "node"), "#!/bin/sh\nhead -c 1048576 /dev/zero | tr '\\0' e >&2\nhead -c 1048576 /dev/zero | tr '\\0' s\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "node")).WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            try
            {
                var listagens = new Func<string>[] {
                    () => new ListarVersoesIntercompany()._("senha"),
                    () => new ListarVersoesReleaseWeb()._("senha"),
                    () => new ListarVersoesEnterprise().Listar("senha")
                };
                foreach (var listar in listagens)
                {
                    // The listing runs on a task with a 60-second wait, so a deadlock fails the
                    // test instead of hanging it.
                    var listagem = System.Threading.Tasks.Task.Run(listar);
                    Assert.True(listagem.Wait(TimeSpan.FromSeconds(60)), "a listagem não terminou");
                    // Only standard output is returned: 1 MB of s, with none of the e text written
                    // to standard error.
                    Assert.Equal(new string('s', 1048576), listagem.Result);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }

        [Fact]
        public void LogQueNaoPodeSerGravadoNaoDerrubaOPrograma()
        {
            // On Linux the log's "c:\temp\..." path is a file name in the current folder; a folder
            // of that name makes the write fail, as a missing c:\temp does on Windows.
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "selsatro-log-" + Guid.NewGuid().ToString("N"))).FullName;
            // The folder carries the dated name the log writer builds for today, so it sits
            // exactly where the writer tries to create its file.
            Directory.CreateDirectory(Path.Combine(pasta, "c:\\temp\\SelsaTro." + DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
            var atual = Environment.CurrentDirectory;
            Environment.CurrentDirectory = pasta;
            try
            {
                // LogToFile returns a thread, and Join is true only if that thread ends within 30
                // seconds; an exception escaping the thread would have ended the test process.
                Assert.True(GravarLog.LogToFile("mensagem").Join(TimeSpan.FromSeconds(30)));
            }
            finally
            {
                Environment.CurrentDirectory = atual;
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void AtualizarConfiguracaoSemOArquivoOuSemOModeloFalha()
        {
            Directory.CreateDirectory(_configuracoes.diretorioScriptsImplantacao());
            var arquivo = _configuracoes.enderecoArquivoConfiguracao();

            // With no configuration file at all, the update fails on that file before it looks for
            // the template.
            var erro = Assert.Throws<GerenciarVersoesException>(() => new GerenciarVersoes().atualizarArquivoConfiguracao("senha"));
            Assert.Equal($"Arquivo de configuração {arquivo} não encontrado", erro.Message);

            // A minimal file gets past the first check so the template check is reached; finally
            // deletes it so later runs start without it again.
            File.WriteAllText(arquivo, "versao: '1'\n");
            try
            {
                erro = Assert.Throws<GerenciarVersoesException>(() => new GerenciarVersoes().atualizarArquivoConfiguracao("senha"));
                Assert.Equal($"Arquivo modelo {_configuracoes.enderecoArquivoConfiguracaoModelo()} não encontrado", erro.Message);
            }
            finally { File.Delete(arquivo); }
        }
    }
}
