/*
 * Maps UsuarioColunaGrid into the web schema as a pairing of a grid column with a user code.
 */
using FluentNHibernate.Mapping;
using GalraRo.Seguranca.Dominio.Entidades;

namespace GalraRo.Seguranca.Dominio.Repositorio.NH.Mapeamentos
{
    public class UsuarioColunaGridMap : ClassMap<UsuarioColunaGrid>
    {

        public UsuarioColunaGridMap()
        {
            Schema("web");
            
            // The column reference and user code together form the key, so a user can hold a given
            // column at most once.
            CompositeId()
                .KeyReference(x => x.Coluna, "CodigoColunaGrid")
                .KeyProperty(x => x.CodigoUsuario);
        }
    }
}
