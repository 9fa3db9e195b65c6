/*
 * Maps the token rows that TokenUsuarioRepository looks up by Hash.
 */
using GalraRo.Entidades.Seguranca;
using FluentNHibernate.Mapping;

namespace GalraRo.Seguranca.Repositorios.Mapeamentos
{
    public class TokenUsuarioMap : ClassMap<TokenUsuario>
    {
        public TokenUsuarioMap()
        {
            Schema("web");
            // The database identity column assigns Codigo when the row is inserted. Hash and
            // CodigoUsuario are required, while the other three columns accept nulls.
            Id(x => x.Codigo).GeneratedBy.Identity();
            Map(x => x.Hash).Not.Nullable();
            Map(x => x.CodigoUsuario).Not.Nullable();
            Map(x => x.Ip).Nullable();
            Map(x => x.Expiracao).Nullable();
            Map(x => x.SessaoAplicativo).Nullable();
        }
    }
}
