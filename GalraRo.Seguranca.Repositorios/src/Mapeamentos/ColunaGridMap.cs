/*
 * Maps ColunaGrid in the web schema as a named column that belongs to a Grid.
 */
using GalraRo.Entidades.Seguranca;
using FluentNHibernate.Mapping;

namespace GalraRo.Seguranca.Repositorios.Mapeamentos
{
    public class ColunaGridMap : ClassMap<ColunaGrid>
    {
        public ColunaGridMap()
        {
            Schema("web");
            Id(x => x.Codigo);
            Map(x => x.Nome);
            // The Grid is required and is loaded lazily by a separate select, only when it is
            // first touched.
            References(x => x.Grid).Column("CodigoGrid").Not.Nullable().LazyLoad().Fetch.Select();
        }
    }
}
