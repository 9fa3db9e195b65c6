/*
 * Maps operation types in TPO_R with their branches, hierarchy edges and interferences.
 */
using FluentNHibernate.Mapping;
using GalraRo.Core;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos.TpO
{
    public class TipoOperacaoMap : ClassMap<TipoOperacao>
    {
        public TipoOperacaoMap()
        {
            Table("TPO_R");

            Id(m => m.Oid, "OID");

            // The discriminator is a constant formula, FenixConfig.Sistema in quotes, so every row
            // loads as the subclass mapped to that value.
            DiscriminateSubClassesOnColumn(string.Empty).Formula(string.Format("'{0}'", FenixConfig.Sistema));

            Map(m => m.Codigo, "CODIGO");
            Map(m => m.Nome, "NOME");
            Map(m => m.HierarquiaMascara, "HIERARQUIAMASCARA");
            Map(m => m.HierarquiaNumero, "HIERARQUIANUMERO");
            Map(m => m.AceitaLancamento, "ACEITALANCAMENTO");

            // Saving a type also saves or updates the branches linked to it through UTILIZACAO.
            HasManyToMany(m => m.Filiais).Table("UTILIZACAO").ParentKeyColumn("RITEM").ChildKeyColumn("RUTILIZADO").LazyLoad().Fetch.Select().Cascade.SaveUpdate();

            // Edges with this type as RSUPER, or as RSUB in the next line, are deleted with the
            // type or when removed from the collection.
            HasMany(m => m.TiposOperacaoAscendentes).KeyColumn("RSUPER").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
            HasMany(m => m.TiposOperacaoDescendentes).KeyColumn("RSUB").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();

            HasMany(m => m.Interferencias).KeyColumn("RTPO").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
        }
    }
}
