/*
 * Maps branches to FILIALCAD, kept in the read-write cache, with an OID key the application
 * assigns.
 */
namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

    public class FilialMap : ClassMap<Filial>
    {
        public FilialMap()
        {
            Table("FILIALCAD");

            Cache.ReadWrite();

            Id(m => m.Oid).Column("OID").GeneratedBy.Assigned();
            Map(m => m.Codigo, "FILIAL");
            Map(m => m.Nome, "NOME");

            // Child rows point to their branch through their RITEM column; dropping one from
            // Aditivos deletes its row.
            HasMany(m => m.Aditivos).KeyColumn("RITEM")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();
        }
    }
}
