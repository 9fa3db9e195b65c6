/*
 * Maps a per-user permission flag into schema web.
 */
using GalraRo.Dominio.Entidades.Seguranca;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos.Seguranca
{
    public class UsuarioFuncionalidadeAcaoMap : FluentNHibernate.Mapping.ClassMap<UsuarioFuncionalidadeAcao>
    {
        public UsuarioFuncionalidadeAcaoMap()
        {
            this.Schema("web");
            // The key is the triple of user code, functionality and action, so each user holds at
            // most one Permitido row per pair.
            this.CompositeId()
                .KeyProperty(x => x.CodigoUsuario)
                .KeyReference(x => x.Funcionalidade, "CodigoFuncionalidade")
                .KeyReference(x => x.Acao, "CodigoAcao");
            this.Map(x => x.Permitido);
        }
    }
}
