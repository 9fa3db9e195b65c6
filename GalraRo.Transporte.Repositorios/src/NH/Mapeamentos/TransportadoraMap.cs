/*
 * Maps carriers to TABTRANFAT, keyed by CODTRAN; the bill mapping references this entity, and NOME
 * and PLACA are declared not nullable.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Transporte;

namespace GalraRo.Transporte.Repositorios.NH.Mapeamentos
{
    public class TransportadoraMap : ClassMap<Transportadora>
    {
        public TransportadoraMap()
        {
            Table("TABTRANFAT");
            Id(m => m.Codigo, "CODTRAN");
            Map(m => m.Nome, "NOME").Not.Nullable();
            Map(m => m.Placa, "PLACA").Not.Nullable();
        }
    }
}
