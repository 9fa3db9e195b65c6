/*
 * Maps Agrupamento to the AGRUPAMENTO table: group, role and value columns plus a lazily loaded
 * Item reference.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class AgrupamentoMap : ClassMap<Agrupamento>
    {
        public AgrupamentoMap()
        {
            Table("AGRUPAMENTO");

            // No generator is set, so the library's default applies.
            Id(m => m.Codigo, "OID");

            Map(m => m.Grupo, "RGRUPO");

            Map(m => m.Papel, "RPAPEL");

            Map(m => m.Valor, "VALOR");

            References(m => m.Item, "RITEM")
                .LazyLoad().Fetch.Select();
        }
    }
}
