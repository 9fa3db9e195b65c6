/*
 * Maps DadoAdicional to the DADOADICIONAL table, holding a value tied to an Item (RITEM) and a
 * type (RTIPO).
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class DadoAdicionalMap : ClassMap<DadoAdicional>
    {
        public DadoAdicionalMap()
        {
            Table("DADOADICIONAL");

            // No generator is set, so the library's default applies.
            Id(m => m.Codigo, "OID");

            Map(m => m.Valor, "VALOR");

            References(m => m.Item, "RITEM")
                .LazyLoad().Fetch.Select();

            References(m => m.Tipo, "RTIPO")
                .LazyLoad().Fetch.Select();
        }
    }
}
