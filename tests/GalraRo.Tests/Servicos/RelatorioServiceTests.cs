/*
 * Exercises the report-template service against the seeded database. It reads the default template
 * and the printable list for a functionality and action, then saves, finds, reads and deletes a
 * template with a unique description. It also checks the not-found error that an unmatched
 * description filter raises.
 */
using System;
using System.Linq;
using GalraRo.Comum.Contratos.Relatorio;
using GalraRo.Comum.Servicos;
using GalraRo.Core.Exceptions;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Dominio.Servicos RelatorioService through ServiceContext (see UsuarioServiceTests): the report templates of
    /// web.TemplateRelatorio and their actions (the seed's template 16201, default of clients' "INC").
    /// </summary>
    public class RelatorioServiceTests
    {
        /// <summary>
        /// This is a property, not a field, so every read builds a new context without a credential
        /// and each call below runs in its own context.
        /// </summary>
        private static IRelatorioService Servico => new ServiceContext<IRelatorioService>().Service;

        [Fact]
        public void TemplatesListadosPadraoSalvosEExcluidos()
        {
            Assert.Equal(16201, Servico.ObterTemplatePadrao("CLI", "INC", 20).Codigo);
            // Only the printable listing is called in an authenticated user's context.
            Assert.Contains(16201, new ServiceContext<IRelatorioService>(UsuarioServiceTests.Autenticar()).Service.ListarTemplatesImpressao("CLI", "INC", 20).Select(t => t.Codigo));

            var descricao = "Modelo " + Guid.NewGuid().ToString("N");
            Servico.SalvarTemplate(new SalvarTemplateRelatorioContract { Descricao = descricao, Ativo = true, Acoes = new[] { new TemplateAcaoRelatorioContract { CodigoAcao = 2, Padrao = true } } });
            // The GUID in the description makes the filter match only the template just saved, so
            // Assert.Single holds whatever other templates exist.
            var codigo = Assert.Single(Servico.ListarTemplates(new FiltrosListarTemplateRelatorioContract { Descricao = descricao, TamanhoPagina = 10, NumeroPagina = 1 }).Entities).Codigo;
            Assert.Equal("Alterar", Assert.Single(Servico.ObterTemplate(codigo).Acoes).DescricaoAcao);

            Servico.ExcluirTemplates(new[] { codigo });
            Assert.Null(Servico.ObterTemplate(codigo));
        }

        [Fact]
        public void DescricaoSemTemplateNaoEncontraRegistro()
        {
            // An empty result raises RegisterNotFoundException instead of returning an empty page.
            Assert.Throws<RegisterNotFoundException>(() => Servico.ListarTemplates(new FiltrosListarTemplateRelatorioContract { Descricao = Guid.NewGuid().ToString("N"), TamanhoPagina = 10, NumeroPagina = 1 }));
        }
    }
}
