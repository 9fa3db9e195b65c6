/*
 * Maps TokenUsuario into the web schema as a database-keyed row that holds a required hash and
 * user code, plus an optional IP and expiry.
 */
using FluentNHibernate.Mapping;
using GalraRo.Seguranca.Dominio.Entidades;

namespace GalraRo.Seguranca.Dominio.Repositorio.NH.Mapeamentos
{
    public class TokenUsuarioMap : ClassMap<TokenUsuario>
    {

        public TokenUsuarioMap()
        {
            Schema("web");

            // Identity means the database assigns Codigo on insert, so a new token has no key
            // until it is saved.
            Id(x => x.Codigo)
                .GeneratedBy.Identity();

            Map(x => x.Hash)
                .Not.Nullable();

            Map(x => x.CodigoUsuario)
                .Not.Nullable();

            Map(x => x.Ip)
                .Nullable();

            Map(x => x.Expiracao)
                .Nullable();
        }
    }
}
