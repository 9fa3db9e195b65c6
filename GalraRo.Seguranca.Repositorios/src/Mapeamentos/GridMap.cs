/*
 * Maps Grid, whose Modulo is a plain string column, together with its columns in the web schema.
 */
using GalraRo.Entidades.Seguranca;
using FluentNHibernate.Mapping;

namespace GalraRo.Seguranca.Repositorios.Mapeamentos
{
    public class GridMap : ClassMap<Grid>
    {
        public GridMap()
        {
            Schema("web");
            Id(x => x.Codigo);
            Map(x => x.Nome);
            Map(x => x.Modulo);

            // Inverse hands the CodigoGrid foreign key to ColunaGrid.Grid. AllDeleteOrphan deletes
            // columns that are removed from the collection or whose grid is deleted.
            HasMany(x => x.Colunas).KeyColumn("CodigoGrid").LazyLoad().Fetch.Select().Inverse().Cascade.AllDeleteOrphan();
        }
    }
}
