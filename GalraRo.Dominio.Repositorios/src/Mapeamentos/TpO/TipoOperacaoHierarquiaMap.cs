/*
 * Maps hierarchy edges in DESCENDENCIATPO, each keyed by its RSUPER and RSUB operation types and
 * carrying a NIVEL value.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos.TpO
{
    public class TipoOperacaoHierarquiaMap : ClassMap<TipoOperacaoHierarquia>
    {
        public TipoOperacaoHierarquiaMap()
        {
            Table("DESCENDENCIATPO");

            // A pair of types can have only one row.
            CompositeId()
                .KeyReference(m => m.TipoOperacaoAscendente, "RSUPER")
                .KeyReference(m => m.TipoOperacaoDescendente, "RSUB");

            Map(m => m.Nivel, "NIVEL");
        }
    }
}
