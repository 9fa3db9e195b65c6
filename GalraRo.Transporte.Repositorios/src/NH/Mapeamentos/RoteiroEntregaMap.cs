/*
 * Maps delivery routes to TABROTECAD, with CODROTE as the key and DESCROT as the name, and no
 * associations.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Transporte;

namespace GalraRo.Transporte.Repositorios.NH.Mapeamentos
{
    public class RoteiroEntregaMap : ClassMap<RoteiroEntrega>
    {
        public RoteiroEntregaMap()
        {
            Table("TABROTECAD");
            Id(m => m.Codigo, "CODROTE");
            Map(m => m.Nome, "DESCROT");
        }
    }
}
