/*
 * Maps branches to FILIALCAD with OID as identifier and the branch code in FILIAL, with read-write
 * second-level caching enabled.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Empresa;

namespace GalraRo.Empresa.Repositorios.Mapeamentos
{
    public class FilialMap : ClassMap<Filial>
    {
        public FilialMap()
        {
            Table("FILIALCAD");
            Cache.ReadWrite();
            Id(m => m.Oid).Column("OID");
            Map(m => m.Codigo).Column("FILIAL");
            Map(m => m.Nome).Column("NOME");
            // Both collections are keyed by RITEM, loaded lazily with separate selects, and
            // deleted with the branch or when removed from it.
            HasMany(m => m.Aditivos).KeyColumn("RITEM").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
            HasMany(m => m.Comunicacao).KeyColumn("RITEM").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
        }
    }
}
