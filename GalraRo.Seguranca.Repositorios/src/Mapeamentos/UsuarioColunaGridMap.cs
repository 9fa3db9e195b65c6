/*
 * Maps a user's selection state for one grid column.
 */
using GalraRo.Entidades.Seguranca;
using FluentNHibernate.Mapping;

namespace GalraRo.Seguranca.Repositorios.Mapeamentos
{
    public class UsuarioColunaGridMap : ClassMap<UsuarioColunaGrid>
    {
        public UsuarioColunaGridMap()
        {
            Schema("web");
            // The key pairs the CodigoColunaGrid reference with CodigoUsuario, so each user has at
            // most one row per column. UsuarioColunaGridRepository.ObterColuna depends on this.
            CompositeId()
                .KeyReference(x => x.Coluna, "CodigoColunaGrid")
                .KeyProperty(x => x.CodigoUsuario);
            Map(m => m.Selecionada, "Selecionada");
        }
    }
}
