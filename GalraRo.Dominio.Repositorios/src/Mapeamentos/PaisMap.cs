/*
 * Maps Pais to the PAIS table, with DDI and abbreviation, and an Item sharing its OID key.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class PaisMap : ClassMap<Pais>
    {
        public PaisMap()
        {
            Table("PAIS");

            Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            Map(m => m.DDI, "DDI");

            Map(m => m.Sigla, "SIGLA");

            // Read-only because OID is already written through the Id mapping.
            References(m => m.Item, "OID")
                .Not.Insert()
                .Not.Update()
                .LazyLoad().Fetch.Select();
        }
    }
}
