/*
 * Maps ProdutoOrcamento as a subclass. Rows whose discriminator equals FenixConfig.Sistema load as
 * this type.
 */
using FluentNHibernate.Mapping;
using GalraRo.Core;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
    public class ProdutoOrcamentoMap : SubclassMap<ProdutoOrcamento>
    {
        public ProdutoOrcamentoMap()
        {
            DiscriminatorValue(FenixConfig.Sistema);
        }
    }
}
