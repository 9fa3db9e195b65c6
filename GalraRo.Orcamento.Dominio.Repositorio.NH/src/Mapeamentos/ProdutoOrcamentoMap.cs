/*
 * Maps ProdutoOrcamento as a Fluent NHibernate subclass of its mapped base entity.
 */
using FluentNHibernate.Mapping;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Comum;

namespace GalraRo.Orcamento.Dominio.Repositorio.NH.Mapeamentos
{
    public class ProdutoOrcamentoMap : SubclassMap<ProdutoOrcamento>
    {
        public ProdutoOrcamentoMap()
        {
            // Rows whose discriminator equals FenixConfig.Sistema load as ProdutoOrcamento.
            DiscriminatorValue(FenixConfig.Sistema);
        }
    }
}
