/*
 * Maps Aditivo to the ADITIVO table, holding one value per row in a date-time, text, long text or
 * numeric column, tied to an Item (RITEM) and a DadoAdicional (RDEFINICAO).
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class AditivoMap : ClassMap<Aditivo>
    {
        public AditivoMap()
        {
            Table("ADITIVO");

            // Assigned means the code must set Codigo before saving, because NHibernate generates
            // no key here.
            Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            Map(m => m.ValorDataHora, "DTVALOR").Nullable();

            Map(m => m.ValorTexto, "SVALOR");

            Map(m => m.ValorTextoLongo, "LSVALOR");

            Map(m => m.ValorNumerico, "NVALOR");

            // Both references load lazily, each through its own select on first access.
            References(m => m.Item, "RITEM")
                .LazyLoad().Fetch.Select();

            References(m => m.DadoAdicional, "RDEFINICAO")
                .LazyLoad().Fetch.Select();
        }
    }
}
