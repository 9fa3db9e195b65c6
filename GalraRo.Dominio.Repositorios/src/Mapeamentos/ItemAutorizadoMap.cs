/*
 * Maps ItemAutorizado to the ITEMAUTORIZADO table, pairing an Item with a Pessoa and recording who
 * approved and who cancelled it.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class ItemAutorizadoMap : ClassMap<ItemAutorizado>
    {
        public ItemAutorizadoMap()
        {
            Table("ITEMAUTORIZADO");

            Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            // Approver and canceller are stored as plain column values, not as entity references.
            Map(m => m.AprovadoPor, "RAPROVADOPOR");

            Map(m => m.CanceladoPor, "RCANCELADOPOR");

            References(m => m.Item, "RITEM")
                .LazyLoad().Fetch.Select();

            References(m => m.Pessoa, "RPESSOA")
                .LazyLoad().Fetch.Select();
        }
    }
}
