/*
 * Maps Grid into the web schema with key, name and module, plus its lazily loaded columns, whose
 * life is tied to the grid.
 */
using FluentNHibernate.Mapping;
using GalraRo.Seguranca.Dominio.Entidades;

namespace GalraRo.Seguranca.Dominio.Repositorio.NH.Mapeamentos
{
    public class GridMap : ClassMap<Grid>
    {

        public GridMap()
        {
            Schema("web");

            Id(x => x.Codigo);

            Map(x => x.Nome);
            Map(x => x.Modulo);

            // Inverse leaves the CodigoGrid value to each ColunaGrid's own reference, while
            // AllDeleteOrphan cascades saves and deletes and removes columns dropped from the
            // collection.
            HasMany(x => x.Colunas)
                .KeyColumn("CodigoGrid")
                .LazyLoad()
                .Fetch
                .Select()
                .Inverse()
                .Cascade.AllDeleteOrphan();
        }
    }
}
