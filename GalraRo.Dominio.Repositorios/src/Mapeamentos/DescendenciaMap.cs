/*
 * Maps Descendencia to the DESCENDENCIA table, a row pairing an upper category (RSUPER) with a
 * lower one (RSUB).
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class DescendenciaMap : ClassMap<Descendencia>
    {
        public DescendenciaMap()
        {
            Table("DESCENDENCIA");

            Id(m => m.Codigo, "OID");

            References(m => m.CategoriaSuperior, "RSUPER")
                .LazyLoad().Fetch.Select();

            // Categoria's Descendencias collection is keyed on this same RSUB column.
            References(m => m.CategoriaInferior, "RSUB")
                .LazyLoad().Fetch.Select();
        }
    }
}
