/*
 * Maps Estado to the PROVINCIA table, with its abbreviation, the Item sharing its key and a lazy
 * link to its Pais.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class EstadoMap : ClassMap<Estado>
    {
        public EstadoMap()
        {
            Table("PROVINCIA");

            Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            Map(m => m.Sigla, "SIGLA");

            // The Item uses the OID key column as well, so this reference is kept out of inserts
            // and updates.
            References(m => m.Item, "OID")
                .Not.Insert()
                .Not.Update()
                .LazyLoad().Fetch.Select();

            References(m => m.Pais, "RPAIS")
                .LazyLoad().Fetch.Select();
        }
    }
}
