/*
 * Maps Cidade to the CIDADE table, with DDD, postal code and a lazily loaded link to its Estado
 * through RPROVINCIA.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class CidadeMap : ClassMap<Cidade>
    {
        public CidadeMap()
        {
            Table("CIDADE");

            Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            Map(m => m.DDD, "DDD");

            Map(m => m.Cep, "CEPCIDADE");

            // The Item shares the OID key column, so it is read-only here; writing OID twice in
            // one mapping would make NHibernate reject the mapping.
            References(m => m.Item, "OID")
                .Not.Insert()
                .Not.Update()
                .LazyLoad().Fetch.Select();

            References(m => m.Estado, "RPROVINCIA")
                .LazyLoad().Fetch.Select();
        }
    }
}
