/*
 * Looks up branches in two ways. Distribution-centre and priority queries, and lookup by branch
 * code, go through the NHibernate session. The full list and lookup by Oid go through a Fenix
 * InvokeContext on the "Filial" class. Distribution centres are branches with a 26804 additive
 * whose text is "S". The priority branch among a user's authorized ones is the one with the lowest
 * numeric value on its 32002 additive. Three methods cache their results through Spring's
 * CacheResult, and the two NHibernate join queries are also marked cacheable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Seguranca;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Empresa;
using GalraRo.Spring.Data.NHibernate;
using Spring.Caching;
using Usuario = GalraRo.Entidades.Seguranca.Usuario;

namespace GalraRo.Empresa.Repositorios
{
    public class FilialRepository : RepositoryBase<Filial>, IFilialRepository
    {
        /// <summary>
        /// Fenix class name passed to every InvokeContext opened here.
        /// </summary>
        private const string FilialClasse = "Filial";

        public IList<Filial> ListarCentrosDistribuicao(List<int> filiaisAutorizadas)
        {
            Filial filialAlias = null;
            Aditivo aditivoAlias = null;

            // The join yields one row per matching additive; results are limited to the given Oids
            // above 7 and ordered by the additive's code.
            return Session.QueryOver(() => filialAlias)
                .JoinAlias(() => filialAlias.Aditivos, () => aditivoAlias)
                .WhereRestrictionOn(() => filialAlias.Oid).IsInG(filiaisAutorizadas)
                .Where(() => filialAlias.Oid > 7)
                .Where(() => aditivoAlias.DadoAdicional.Codigo == 26804) //CD-Centro de Distribuição
                .WhereRestrictionOn(() => aditivoAlias.ValorTexto).IsIn(new object[] { "S", "s" })
                .OrderBy(() => aditivoAlias.Codigo).Asc
                .Cacheable().List();
        }

        /// <summary>
        /// The cache key is fixed, so every call shares one cached list.
        /// </summary>
        [CacheResult("ListarFiliaisCache", "'ListarFiliais'")]
        public IList<Filial> ListarFiliais()
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(true), FilialClasse, false))
            {
                // The null-conditional operators return null instead of throwing when Fenix gives
                // back no result or no entity list.
                return context.List<Filial>(
                    (o, c) => ((dynamic)o).BuscarLista(), 0, 0, true)?.Entities?.ToList();
            }
        }

        /// <summary>
        /// Each Oid gets its own cache entry, for example 'oidFilial=12'.
        /// </summary>
        [CacheResult("ObterFilialIntCache", "'oidFilial=' + #oidFilial")]
        public Filial ObterFilial(int oidFilial)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(true), FilialClasse, false))
            {
                // Called with oidFilial before the reads below, which all query the same context
                // object.
                context.Call(o => ((dynamic)o).DefinirValor(oidFilial), true, false, null, true);

                // Only Codigo, Nome, Identificador and Oid are filled; collections such as
                // Aditivos are not loaded here.
                var filial = new Filial();
                filial.Codigo = context.Read(o => ((dynamic)o).ObterCodigo());
                filial.Nome = context.Read(o => ((dynamic)o).ObterNome());
                filial.Identificador = context.Read(o => ((dynamic)o).ObterIdentificador());
                filial.Oid = context.Read(o => ((dynamic)o).ObterOID());

                return filial;
            }
        }

        [CacheResult("ObterFilialCache", "'codigoFilial=' + #codigoFilial")]
        public Filial ObterFilial(string codigoFilial)
        {
            // Null or empty codes return null without querying the database.
            if (string.IsNullOrEmpty(codigoFilial))
                return null;

            return Session.QueryOver<Filial>()
                .Where(q => q.Codigo == codigoFilial)
                .SingleOrDefault();
        }

        public Filial ObterFilialPrioritariaUsuario(Usuario usuario)
        {
            Filial filialAlias = null;
            Aditivo aditivoAlias1 = null;
            Aditivo aditivoAlias2 = null;
            // FiliaisAutorizadas is split on commas, so "8,12" becomes 8 and 12.
            var filiaisAutorizadasUsuario = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            return Session.QueryOver(() => filialAlias)
                .JoinAlias(() => filialAlias.Aditivos, () => aditivoAlias2)
                .WhereRestrictionOn(q => q.Oid).IsInG(filiaisAutorizadasUsuario)
                .Where(() => filialAlias.Oid > 7)
                .Where(() => aditivoAlias2.DadoAdicional.Codigo == 32002) //FilialPrioritaria
                .WithSubquery
                .WhereExists(NHibernate.Criterion.QueryOver.Of<Aditivo>(() => aditivoAlias1)
                    .Where(() => aditivoAlias1.Item.Codigo == filialAlias.Oid)
                    .Where(() => aditivoAlias1.DadoAdicional.Codigo == 26804) //CD-Centro de Distribuição
                    .WhereRestrictionOn(() => aditivoAlias1.ValorTexto).IsNotNull
                    .WhereRestrictionOn(() => aditivoAlias1.ValorTexto).IsInsensitiveLike("S", NHibernate.Criterion.MatchMode.Exact)
                    .Select(NHibernate.Criterion.Projections.Property(() => aditivoAlias1.Codigo)))
                .OrderBy(() => aditivoAlias2.ValorNumerico).Asc
                .Take(1)
                .Cacheable()
                .SingleOrDefault();
        }
    }
}
