/*
 * Maps ColunaGrid into the web schema with its key, its name and a required reference to its
 * owning Grid.
 */
using FluentNHibernate.Mapping;
using GalraRo.Seguranca.Dominio.Entidades;

namespace GalraRo.Seguranca.Dominio.Repositorio.NH.Mapeamentos
{
    public class ColunaGridMap : ClassMap<ColunaGrid>
    {
        
        public ColunaGridMap()
        {
            Schema("web");

            Id(x => x.Codigo);

            Map(x => x.Nome);

            // CodigoGrid is the same key column that GridMap's inverse Colunas collection uses, so
            // this reference is the side that writes the link.
            References(x => x.Grid, "CodigoGrid")
                .LazyLoad()
                .Fetch
                .Select()
                .Not.Nullable();
        }
    }
}
