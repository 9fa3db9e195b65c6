/*
 * Maps Classificacao to the CLASSIFICACAO table, a link row pairing an Item (RITEM) with a
 * Categoria (RCATEGORIA), both loaded lazily.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class ClassificacaoMap : ClassMap<Classificacao>
    {
        public ClassificacaoMap()
        {
            Table("CLASSIFICACAO");

            Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            References(m => m.Item, "RITEM")
                .LazyLoad().Fetch.Select();

            References(m => m.Categoria, "RCATEGORIA")
                .LazyLoad().Fetch.Select();
        }
    }
}
