/*
 * Maps units of measure in UNIDADE, with a one-to-one Item sharing their key.
 */
using System.Linq;
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class UnidadeMedidaMap : ClassMap<UnidadeMedida>
    {
        public UnidadeMedidaMap()
        {
            Table("UNIDADE");
            Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            Map(m => m.Sigla, "SIMBOLO");

            // Rows with OID at or below 100000 are never loaded.
            Where("OID > 100000");

            HasOne(m => m.Item).LazyLoad().Fetch.Select();
        }
    }
}
