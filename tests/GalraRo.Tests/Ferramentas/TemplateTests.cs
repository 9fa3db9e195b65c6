/*
 * Checks that TemplateEngine replaces ${name} and $name.Member references with the values of added
 * parameters. A reference with no parameter, here $versao, stays in the text as written.
 */
using GalraRo.Template.NVelocity;
using Xunit;

namespace GalraRo.Tests.Ferramentas
{
    public class TemplateTests
    {
        [Fact]
        public void TemplateTrocaAsVariaveisEDeixaAsDesconhecidas()
        {
            var template = new TemplateEngine("${pasta}/$pacote.Nome/$versao");
            template.AddParameter("pasta", "C:/galraroWeb");
            template.AddParameter("pacote", new { Nome = "Rest" });

            Assert.Equal("C:/galraroWeb/Rest/$versao", template.ToString());
        }
    }
}
