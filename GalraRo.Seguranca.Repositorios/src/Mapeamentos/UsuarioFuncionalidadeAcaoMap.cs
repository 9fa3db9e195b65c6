/*
 * Maps a per-user allow or deny flag for one action of one Funcionalidade.
 */
using GalraRo.Entidades.Seguranca;
using FluentNHibernate.Mapping;

namespace GalraRo.Seguranca.Repositorios.Mapeamentos
{
    public class UsuarioFuncionalidadeAcaoMap : ClassMap<UsuarioFuncionalidadeAcao>
    {
        public UsuarioFuncionalidadeAcaoMap()
        {
            Schema("web");
            // The three-part key makes each user, Funcionalidade and Acao triple unique. That lets
            // UsuarioFuncionalidadeAcaoRepository.Obter use SingleOrDefault safely.
            CompositeId()
                .KeyProperty(x => x.CodigoUsuario)
                .KeyReference(x => x.Funcionalidade, "CodigoFuncionalidade")
                .KeyReference(x => x.Acao, "CodigoAcao");
            Map(x => x.Permitido);
        }
    }
}
