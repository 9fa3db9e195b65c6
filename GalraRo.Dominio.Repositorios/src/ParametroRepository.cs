/*
 * Resolves configuration parameters by their internal name. The one-argument ObterParametro reads
 * the logged user's company, branch and user codes and asks ObterTipoParametro which scope the
 * parameter belongs to. It picks the code for that scope and passes it to the two-argument
 * overload. That overload reads the Aditivo text stored for that code or for code 1, preferring
 * the higher code. Each public method caches its result through Spring's CacheResult, and the
 * queries are also marked cacheable in NHibernate.
 */
using System.Collections.Generic;
using System.Linq;

using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Security;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;
using Spring.Caching;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;

namespace GalraRo.Dominio.Repositorios
{
    public class ParametroRepository : RepositoryBase<Parametro>, GalraRo.Repositorios.Comum.IParametroRepository
    {
        private const string ParametroClasse = "ParametroFenix";

        #region IParametroRepository Members

        /// <summary>
        /// The cache key holds the name plus the logged user's company, branch and user.
        /// </summary>
        [CacheResult("ObterParametroCache", "'nomeInterno=' + #nomeInterno + ((T(GalraRo.Security.UsuarioLogado).Current == null or T(GalraRo.Security.UsuarioLogado).Current.UserCredential == null) ? '' : (';empresa=' + T(GalraRo.Security.UsuarioLogado).Current.UserCredential.OidEmpresa + ';filial=' + T(GalraRo.Security.UsuarioLogado).Current.UserCredential.OidFilial + ';usuario=' + T(GalraRo.Security.UsuarioLogado).Current.UserCredential.OidUsuario))")]
        public string ObterParametro(string nomeInterno)
        {
            // Without a logged user or credential there is no scope to resolve, so the method
            // returns null; the cache key then holds only the name.
            if (UsuarioLogado.Current == null || UsuarioLogado.Current.UserCredential == null)
                return null;

            var userCredential = UsuarioLogado.Current.UserCredential;
            int codigoEmpresa = userCredential.GetData<int>("OidEmpresa");
            int codigoFilial = userCredential.GetData<int>("OidFilial");
            int codigoUsuario = userCredential.GetData<int>("OidUsuario");

            TipoParametro tipoParametro = ObterTipoParametro(nomeInterno);
            int oid = 0;

            // A type outside these four cases leaves oid at 0, so the lookup below searches codes
            // 1 and 0.
            switch (tipoParametro)
            {
                case TipoParametro.Gerais:
                    // Parameters of the general type are read from the entry stored against item
                    // code 1.
                    oid = 1;
                    break;
                case TipoParametro.Empresa:
                    oid = codigoEmpresa;
                    break;
                case TipoParametro.Filial:
                    oid = codigoFilial;
                    break;
                case TipoParametro.Usuario:
                    oid = codigoUsuario;
                    break;
            }

            return ObterParametro(nomeInterno, oid);
        }

        [CacheResult("ObterParametroOidCache", "'nomeInterno=' + #nomeInterno + ' oid=' + #oid")]
        public string ObterParametro(string nomeInterno, int oid)
        {
            Aditivo aditivoAlias = null;
            DadoAdicional dadoAdicionalAlias = null;
            Categoria categoriaAlias = null;

            //lista de valores decrescentes que serão buscados aplicando esse efeito cascata. Os critérios é da maior precedência para a menor
            List<int> listaValores = new List<int>() { 1, oid };

            // Rows for both code 1 and oid are fetched, sorted by item code descending and cut to
            // one. With oid 37, a value stored for 37 wins over the one for 1. When only code 1
            // has a value, that value is returned. When nothing matches, the result is null.
            return Session
                .QueryOver(() => aditivoAlias)
                .JoinAlias(() => aditivoAlias.DadoAdicional, () => dadoAdicionalAlias)
                .JoinAlias(() => dadoAdicionalAlias.Tipo, () => categoriaAlias)
                .WhereRestrictionOn(() => aditivoAlias.Item.Codigo).IsInG(listaValores)
                .Where(() => categoriaAlias.NomeInterno == nomeInterno)
                .OrderBy(() => aditivoAlias.Item.Codigo).Desc
                .Select(Projections.Property(() => aditivoAlias.ValorTexto))
                .Take(1)
                .Cacheable()
                .SingleOrDefault<string>();
        }

        [CacheResult("ObterTipoParametroCache", "'nome=' + #nome")]
        public TipoParametro ObterTipoParametro(string nome)
        {
            Aditivo aditivoAlias = null;
            DadoAdicional dadoAdicionalAlias = null;
            Categoria categoriaAlias = null;

            // Reads the Item code of the Categoria with this NomeInterno, found through any
            // Aditivo that uses it, and treats that code as the TipoParametro. With no matching
            // row, SingleOrDefault<int> gives 0.
            var tipoParametroCodigo = Session
                .QueryOver(() => aditivoAlias)
                .JoinAlias(() => aditivoAlias.DadoAdicional, () => dadoAdicionalAlias)
                .JoinAlias(() => dadoAdicionalAlias.Tipo, () => categoriaAlias)
                .Where(() => categoriaAlias.NomeInterno == nome)
                .Select(Projections.Property(() => categoriaAlias.Item.Codigo))
                .Take(1)
                .Cacheable()
                .SingleOrDefault<int>();

            // The cast does not check that the number is a defined TipoParametro member; such a
            // value matches no case in the switch of ObterParametro.
            return (TipoParametro)tipoParametroCodigo;
        }

        #endregion
    }
}
