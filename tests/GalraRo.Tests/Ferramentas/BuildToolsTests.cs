/*
 * Drives BuildAction verbs through their command-line argument form. Create picks the action from
 * its first argument and gives null for an unknown verb, and Execute returns 0 on success or -1
 * when a comparison fails. Each test instance gets its own temporary folder for the files the
 * verbs read and write, and Dispose deletes it.
 */
using System;
using System.IO;
using GalraRo.BuildTools;
using Xunit;

namespace GalraRo.Tests.Ferramentas
{
    public class BuildToolsTests : IDisposable
    {
        private readonly string _pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "buildtools-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(_pasta, true);

        private static int Executar(params string[] args) => BuildAction.Create(args).Execute();

        [Fact]
        public void VerbosDeXmlLeemMudamEFormatamOAtributo()
        {
            var xml = Path.Combine(_pasta, "app.config");
            File.WriteAllText(xml, "<configuration><appSettings><add key='versao' value='1.0.{0}' /><add key='ambiente' value='teste' /></appSettings></configuration>");
            // XPath expressions that select the value attribute of each appSettings entry by its
            // key.
            const string ambiente = "//add[@key='ambiente']/@value", versao = "//add[@key='versao']/@value";

            // changexmldata writes "producao" into the attribute. xmldata then returns 0 when the
            // attribute equals the expected text and -1 when it doesn't.
            Assert.Equal(0, Executar("changexmldata", xml, ambiente, "producao"));
            Assert.Equal(0, Executar("xmldata", xml, ambiente, "producao"));
            Assert.Equal(-1, Executar("xmldata", xml, ambiente, "teste"));

            // getxmldata prints the attribute to standard output, so Console.Out is swapped for a
            // StringWriter. It is put back in finally so later output reaches the real console
            // again.
            var saida = new StringWriter();
            var console = Console.Out;
            Console.SetOut(saida);
            try { Assert.Equal(0, Executar("getxmldata", xml, ambiente, "ambiente")); }
            finally { Console.SetOut(console); }
            Assert.Equal("producao", saida.ToString());

            // versionnumber fills the {0} in "1.0.{0}" with 42, giving "1.0.42". writetofile then
            // puts that value into "Versao={0}" and writes the line with a trailing newline.
            Assert.Equal(0, Executar("versionnumber", xml, versao, "42"));
            var arquivo = Path.Combine(_pasta, "versao.txt");
            Assert.Equal(0, Executar("writetofile", xml, versao, "Versao={0}", arquivo));
            Assert.Equal("Versao=1.0.42" + Environment.NewLine, File.ReadAllText(arquivo));

            Assert.Null(BuildAction.Create("desconhecido"));
        }

        [Fact]
        public void SiteEAppPoolParamEIniciamPelaConfiguracaoDoIis()
        {
            // The site and apppool verbs read and rewrite the state attributes in the file named
            // by IIS_CONFIGURACAO. The variable is set here and cleared in finally so other tests
            // don't see it.
            var iis = Path.Combine(_pasta, "iis.xml");
            File.WriteAllText(iis, "<iis><site name='GalraRo' state='Started' /><applicationPool name='GalraRoPool' state='Stopped' /></iis>");
            Environment.SetEnvironmentVariable("IIS_CONFIGURACAO", iis);
            try
            {
                Assert.Equal(0, Executar("site", "GalraRo", "stop"));
                Assert.Equal(0, Executar("apppool", "GalraRoPool", "start"));
                // Starting a site that isn't in the file still returns 0.
                Assert.Equal(0, Executar("site", "Outro", "start"));
            }
            finally { Environment.SetEnvironmentVariable("IIS_CONFIGURACAO", null); }

            // The file comes back rewritten with double-quoted attributes, so the expected text
            // uses double quotes.
            var texto = File.ReadAllText(iis);
            Assert.Contains("<site name=\"GalraRo\" state=\"Stopped\" />", texto);
            Assert.Contains("<applicationPool name=\"GalraRoPool\" state=\"Started\" />", texto);
        }
    }
}
