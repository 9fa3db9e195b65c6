using GalraRo.Spring.Data.NHibernate;
using NHibernate.Cfg;
using Xunit;

namespace GalraRo.Tests.Orcamento
{
    // The quote web app's session factory loads the maps of 025 and 048 together (its Web.config).
    public class MapeamentosTests
    {
        private class FabricaSessao : FluentNHibernateLocalSessionFactoryObject
        {
            public Configuration Configurar()
            {
                var configuracao = new Configuration();
                configuracao.SetProperty(Environment.Dialect, "NHibernate.Dialect.PostgreSQL83Dialect");
                PostProcessConfiguration(configuracao);
                return configuracao;
            }
        }

        [Fact]
        public void MapasDe025e048MontamUmaConfiguracao()
        {
            var fabrica = new FabricaSessao
            {
                FluentNHibernateMappingAssemblies = new[] { "GalraRo.Dominio.Repositorio", "GalraRo.Orcamento.Dominio.Repositorio.NH" }
            };

            var configuracao = fabrica.Configurar();

            Assert.NotNull(configuracao.GetClassMapping(typeof(GalraRo.Dominio.Entidades.HistoricoPesquisa)));
            Assert.NotNull(configuracao.GetClassMapping(typeof(GalraRo.Orcamento.Dominio.Entidades.Orcamento.HistoricoPesquisa)));
        }
    }
}
