/*
 * Maps Categoria onto table CATEGORIA_R, keyed by OID, with its parent Item reached through column
 * RSUPER.
 */
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    public class CategoriaMap : FluentNHibernate.Mapping.ClassMap<Categoria>
    {
        public CategoriaMap()
        {
            this.Table("CATEGORIA_R");
            // Entities go in NHibernate's second-level cache as read-write.
            this.Cache.ReadWrite();

            this.Id(m => m.Codigo, "OID");
            this.Map(m => m.Nome, "NOME");
            this.Map(m => m.NomeInterno, "NOMEINTERNO");
            this.References(m => m.Item, "RSUPER").LazyLoad().Fetch.Select();
        }
    }
}
