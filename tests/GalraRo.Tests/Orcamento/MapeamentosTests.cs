using System.Linq;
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
                PostProcessConfiguration(configuracao);
                return configuracao;
            }
        }

        private static Configuration ConfiguracaoDoSite() => new FabricaSessao
        {
            FluentNHibernateMappingAssemblies = new[] { "GalraRo.Dominio.Repositorio", "GalraRo.Orcamento.Dominio.Repositorio.NH" }
        }.Configurar();

        [Fact]
        public void MapasDe025e048MontamUmaConfiguracao()
        {
            var configuracao = ConfiguracaoDoSite();

            Assert.NotNull(configuracao.GetClassMapping(typeof(GalraRo.Dominio.Entidades.HistoricoPesquisa)));
            Assert.NotNull(configuracao.GetClassMapping(typeof(GalraRo.Orcamento.Dominio.Entidades.Orcamento.HistoricoPesquisa)));
        }

        // GalraRo.Dominio.Repositorio OfertaMap: an offer's branch offers are the rows of its product (seed: offer 1601 of 2001 at 01 and 02).
        [Fact]
        public void OfertaTemAsOfertasDasFiliaisDoSeuProduto()
        {
            var configuracao = ConfiguracaoDoSite();
            configuracao.SetProperty(Environment.ConnectionDriver, "NHibernate.Driver.NpgsqlDriver");
            configuracao.SetProperty(Environment.ConnectionString, "Server=127.0.0.1;Port=5432;Database=galraro;User Id=galraro;Password=galraro");

            using (var fabrica = configuracao.BuildSessionFactory())
            using (var sessao = fabrica.OpenSession())
            {
                // Joined as OfertaRepository joins them for a branch's offer price.
                GalraRo.Dominio.Entidades.OfertaFilial ofertaFilial = null;
                var filiais = sessao.QueryOver<GalraRo.Dominio.Entidades.Oferta>().Where(o => o.Codigo == 1601)
                    .JoinAlias(o => o.OfertasFiliais, () => ofertaFilial).Select(o => ofertaFilial.CodigoFilial).List<string>();
                Assert.Equal(new[] { "01", "02" }, filiais.OrderBy(c => c));
            }
        }

        // GalraRo.Dominio.Repositorio AreaVendaMap keys a sales area by area code plus product, so the entity's equality is its identity.
        [Fact]
        public void AreasDeVendaCujosCodigosSeJuntamNosMesmosDigitosSaoDistintas()
        {
            var area = new GalraRo.Dominio.Entidades.AreaVenda { Codigo = 3, Produto = new GalraRo.Dominio.Entidades.Produto { Codigo = "12" } };
            var outra = new GalraRo.Dominio.Entidades.AreaVenda { Codigo = 23, Produto = new GalraRo.Dominio.Entidades.Produto { Codigo = "1" } };
            var mesma = new GalraRo.Dominio.Entidades.AreaVenda { Codigo = 3, Produto = new GalraRo.Dominio.Entidades.Produto { Codigo = "12" } };

            Assert.False(area.Equals(outra));
            Assert.True(area.Equals(mesma));
        }
    }
}
