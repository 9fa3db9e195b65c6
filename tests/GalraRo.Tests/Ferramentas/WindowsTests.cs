/*
 * Tests string extensions from GalraRo.Windows. One runs a program and collects its output, error
 * stream and exit code. The others find registry keys and entries under a hive named by the
 * string.
 */
using System;
using GalraRo.Windows;
using Microsoft.Win32;
using Xunit;

namespace GalraRo.Tests.Ferramentas
{
    public class WindowsTests
    {
        [Fact]
        public void ExecuteWithResultDevolveSaidaErroECodigo()
        {
            // The shell command writes one line to standard output and one to standard error
            // through 1>&2, then exits with 3, so each field of the result can be checked on its
            // own.
            var resultado = "sh".ExecuteWithResult("-c \"echo ola; echo falhou 1>&2; exit 3\"", null, true);

            Assert.Equal(3, resultado.ExitCode);
            Assert.Equal("ola", resultado.Output.Trim());
            Assert.Equal("falhou", resultado.Error.Trim());
        }

        [Fact]
        public void RegistroAchaChaveEEntradaPeloValor()
        {
            // A random key name under CurrentUser keeps separate runs apart, and the finally block
            // deletes the whole tree.
            var raiz = @"Software\GalraRoTestes" + Guid.NewGuid().ToString("N");
            using (var chave = Registry.CurrentUser.CreateSubKey(raiz + @"\Uninstall\{A1}"))
                chave.SetValue("DisplayName", "GalraRo Web 2.3");
            try
            {
                Assert.True("CurrentUser".HasSubKey(raiz + @"\Uninstall\{A1}"));
                Assert.False("CurrentUser".HasSubKey(raiz + @"\Uninstall\{B2}"));
                // The entry is found even though the search text is only the start of "GalraRo Web
                // 2.3". The key name is lowercased so the {A1} suffix compares without regard to
                // case.
                Assert.EndsWith(@"\{a1}", "CurrentUser".GetRegistryEntry(raiz, "DisplayName", "GalraRo Web").Name.ToLowerInvariant());
                Assert.Null("CurrentUser".GetRegistryEntry(raiz, "DisplayName", "Outro"));
            }
            finally { Registry.CurrentUser.DeleteSubKeyTree(raiz); }
        }
    }
}
