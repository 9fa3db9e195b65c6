/*
 * Maps AreaVenda to the AREAVENCAD table, keyed by AREAVEND, with its name in DESCR.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class AreaVendaMap : ClassMap<AreaVenda>
    {
        public AreaVendaMap()
        {
            Table("AREAVENCAD");

            Id(m => m.Codigo, "AREAVEND");

            Map(m => m.Nome, "DESCR");
        }
    }
}
