/*
 * Resolves a named parameter's text value for the logged-in user. ObterParametro first asks
 * ObterTipoParametro which scope the name belongs to (general, company, branch or user). It maps
 * that scope to an id from the user's credential, then queries Aditivo rows joined to their
 * category. Between the general row and the scoped row, it prefers the scoped one. Both methods
 * cache through Spring attributes and NHibernate's query cache.
 */
using System.Collections.Generic;
using GalraRo.Comum.Enum;
using GalraRo.Core.Security.Credentials;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Security;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;
using Spring.Caching;

namespace GalraRo.Dominio.Repositorio.Fenix
{
    public class ParametroRepository : RepositoryBase<Parametro>, IParametroRepository
    {
        private const string ParametroClasse = "ParametroFenix";

        /// <summary>
        /// Cache key holds the parameter name plus the logged user's company, branch and user,
        /// and ignores usarCache.
        /// </summary>
        [CacheResult("ObterParametroCache", "'nomeInterno=' + #nomeInterno + ((T(GalraRo.Security.UsuarioLogado).Current == null or T(GalraRo.Security.UsuarioLogado).Current.UserCredential == null) ? '' : (';empresa=' + T(GalraRo.Security.UsuarioLogado).Current.UserCredential.OidEmpresa + ';filial=' + T(GalraRo.Security.UsuarioLogado).Current.UserCredential.OidFilial + ';usuario=' + T(GalraRo.Security.UsuarioLogado).Current.UserCredential.OidUsuario))")]
        public string ObterParametro(string nomeInterno, bool usarCache = true)
        {
            // Without a logged user there is no company, branch or user to scope by, so null is
            // returned before any query runs.
            if (UsuarioLogado.Current == null || UsuarioLogado.Current.UserCredential == null)
                return null;

            UserCredential usuario = UsuarioLogado.Current.UserCredential;
            int empresa = usuario.OidEmpresa;
            int filial = usuario.OidFilial;
            int usuarioLogado = usuario.OidUsuario;

            TipoParametro tipoParametro = ObterTipoParametro(nomeInterno);
            int idAssociado = 0;

            // A type outside these four cases leaves idAssociado at 0, so only rows for id 1 or id
            // 0 can match.
            switch (tipoParametro)
            {
                case TipoParametro.Gerais:
                    idAssociado = 1;
                    break;
                case TipoParametro.Empresa:
                    idAssociado = empresa;
                    break;
                case TipoParametro.Filial:
                    idAssociado = filial;
                    break;
                case TipoParametro.Usuario:
                    idAssociado = usuarioLogado;
                    break;
            }

            Aditivo aditivoAlias = null;
            DadoAdicional dadoAdicionalAlias = null;
            Categoria categoriaAlias = null;

            // Id 1 is always included so the general value acts as a fallback. For example, a
            // Filial parameter with branch 5 gives {1, 5}, and the descending order on Item.Codigo
            // picks the branch row when it exists, else the general one.
            IList<int> associados = new List<int>() { 1, idAssociado };

            string parametro = Session.QueryOver<Aditivo>(() => aditivoAlias)
                .JoinAlias(() => aditivoAlias.DadoAdicional, () => dadoAdicionalAlias)
                .JoinAlias(() => dadoAdicionalAlias.Tipo, () => categoriaAlias)
                .WhereRestrictionOn(() => aditivoAlias.Item.Codigo).IsInG<int>(associados)
                .Where(() => categoriaAlias.NomeInterno == nomeInterno)
                .OrderBy(() => aditivoAlias.Item.Codigo).Desc
                .Select(Projections.Property(() => aditivoAlias.ValorTexto))
                .Take(1)
                .Cacheable()
                .SingleOrDefault<string>();

            // Null and empty text both come back as null, and any other value is upper-cased, so
            // callers must compare against upper-case strings.
            if (string.IsNullOrEmpty(parametro))
                return null;

            return parametro.ToUpper();
        }

        /// <summary>
        /// Reads the scope code from the first matching category's Item.Codigo and casts it to
        /// TipoParametro. Take(1) keeps SingleOrDefault from throwing when several rows match, and
        /// with no match the int default 0 is cast as is.
        /// </summary>
        [CacheResult("ObterTipoParametroCache", "'nome=' + #nome")]
        public TipoParametro ObterTipoParametro(string nome)
        {
            Aditivo aditivoAlias = null;
            DadoAdicional dadoAdicionalAlias = null;
            Categoria categoriaAlias = null;

            return (TipoParametro)Session.QueryOver<Aditivo>(() => aditivoAlias)
                .JoinAlias(() => aditivoAlias.DadoAdicional, () => dadoAdicionalAlias)
                .JoinAlias(() => dadoAdicionalAlias.Tipo, () => categoriaAlias)
                .Where(() => categoriaAlias.NomeInterno == nome)
                .Select(Projections.Property(() => categoriaAlias.Item.Codigo))
                .Take(1)
                .Cacheable()
                .SingleOrDefault<int>();
        }
    }
}
