/*
 * Maps TipoOperacaoOrcamento as a subclass. It is chosen for rows whose discriminator equals
 * FenixConfig.Sistema, read when this map is built.
 */
using FluentNHibernate.Mapping;
using GalraRo.Core;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
    public class TipoOperacaoOrcamentoMap : SubclassMap<TipoOperacaoOrcamento>
    {
        public TipoOperacaoOrcamentoMap()
        {
            DiscriminatorValue(FenixConfig.Sistema);
        }
    }
}
