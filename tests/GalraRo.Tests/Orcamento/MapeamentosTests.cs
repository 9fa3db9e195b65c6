/*
 * Checks two things about the domain mappings: that the maps of two repository assemblies build a
 * single NHibernate Configuration together, and that sales-area equality keeps its two key parts
 * apart. FabricaSessao is a subclass that exists only to call PostProcessConfiguration from the
 * test.
 */
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Cfg;
using Xunit;

namespace GalraRo.Tests.Orcamento
{
    // The quote web app's session factory loads the maps of GalraRo.Dominio.Repositorio and GalraRo.Orcamento.Dominio.Repositorio.NH together (its Web.config).
    public class MapeamentosTests
    {
        private class FabricaSessao : FluentNHibernateLocalSessionFactoryObject
        {
            public Configuration Configurar()
            {
                var configuracao = new Configuration();
                configuracao.SetProperty(Environment.Dialect, "NHibernate.Dialect.PostgreSQL83Dialect");
                // PostProcessConfiguration adds the maps of FluentNHibernateMappingAssemblies;
                // only a PostgreSQL dialect is set beforehand, with no connection settings.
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

            // Both assemblies define an entity named HistoricoPesquisa in different namespaces,
            // and each must get its own class mapping.
            Assert.NotNull(configuracao.GetClassMapping(typeof(GalraRo.Dominio.Entidades.HistoricoPesquisa)));
            Assert.NotNull(configuracao.GetClassMapping(typeof(GalraRo.Orcamento.Dominio.Entidades.Orcamento.HistoricoPesquisa)));
        }

        // GalraRo.Dominio.Repositorio AreaVendaMap keys a sales area by area code plus product, so the entity's equality is its identity.
        [Fact]
        public void AreasDeVendaCujosCodigosSeJuntamNosMesmosDigitosSaoDistintas()
        {
            // Code 3 with product 12 and code 23 with product 1 both read 312 when joined, so
            // equality built from concatenated digits would wrongly match area and outra.
            var area = new GalraRo.Dominio.Entidades.AreaVenda { Codigo = 3, Produto = new GalraRo.Dominio.Entidades.Produto { Codigo = "12" } };
            var outra = new GalraRo.Dominio.Entidades.AreaVenda { Codigo = 23, Produto = new GalraRo.Dominio.Entidades.Produto { Codigo = "1" } };
            var mesma = new GalraRo.Dominio.Entidades.AreaVenda { Codigo = 3, Produto = new GalraRo.Dominio.Entidades.Produto { Codigo = "12" } };

            Assert.False(area.Equals(outra));
            Assert.True(area.Equals(mesma));
        }
    }
}
