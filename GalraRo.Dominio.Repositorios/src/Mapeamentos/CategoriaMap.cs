/*
 * Maps Categoria to CATEGORIA_R, with an Item reference read from RSUPER and its Descendencia rows
 * found through their RSUB column.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class CategoriaMap : ClassMap<Categoria>
    {
        public CategoriaMap()
        {
            Table("CATEGORIA_R");

            // Read-write second-level caching lets loaded categories be reused across sessions.
            Cache.ReadWrite();

            Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            Map(m => m.Nome, "NOME");

            Map(m => m.NomeInterno, "NOMEINTERNO");

            References(m => m.Item, "RSUPER")
                .LazyLoad().Fetch.Select();

            // AllDeleteOrphan saves and deletes the Descendencia rows with the category, and
            // deletes any row removed from the collection.
            HasMany(m => m.Descendencias).KeyColumn("RSUB").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();                
        }
    }
}
