/*
 * Loads branch records: the two single lookups and the full list go through an InvokeContext bound
 * to the current Fenix session, with each result cached under a key built from its argument. The
 * user's priority branch is instead queried through the NHibernate Session. Inside each context
 * the value is set first, and the fields are read from that same context before it is disposed.
 */
using GalraRo.Dominio;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Core;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using Spring.Caching;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Dominio.Repositorio.Fenix
{
    public class FilialRepository : RepositoryBase<Filial>, IFilialRepository
    {
        private const string FilialClasse = "Filial";

        /// <summary>
        /// The key is built from the argument, so an oidFilial of 5 is cached under "oidFilial=5",
        /// apart from every other oid.
        /// </summary>
        [CacheResult("ObterFilialIntCache", "'oidFilial=' + #oidFilial")]
        public Filial ObterFilial(int oidFilial)
        {
            using (var ctx = new InvokeContext(FenixSession.GetCurrent(), FilialClasse))
            {
                ctx.Call(i => i.DefinirValor(oidFilial));
                // Any user message raised by DefinirValor surfaces here, before reads run against
                // a context that found nothing.
                ctx.ThrowUserMessageIfExists();
                return new Filial()
                {
                    Codigo = ctx.Read(i => (string)i.ObterCodigo()),
                    Nome = ctx.Read(i => (string)i.ObterNome()),
                    Identificador = ctx.Read(i => (string)i.ObterIdentificador()),
                    Oid = ctx.Read(i => (int)i.ObterOID())
                };
            }
        }

        [CacheResult("ObterFilialCache", "'codigoFilial=' + #codigoFilial")]
        public Filial ObterFilial(string codigoFilial)
        {
            // A null or empty code returns null without opening a Fenix context.
            if (string.IsNullOrEmpty(codigoFilial))
            {
                return null;
            }
            using (var ctx = new InvokeContext(FenixSession.GetCurrent(), FilialClasse, true))
            {
                ctx.Call(i => i.DefinirValorPorCodigo(codigoFilial));
                // Codigo is taken from the argument rather than read back from the context.
                return new Filial()
                {
                    Codigo = codigoFilial,
                    Nome = ctx.Read(i => (string)i.ObterNome()),
                    Identificador = ctx.Read(i => (string)i.ObterIdentificador()),
                    Oid = ctx.Read(i => (int)i.ObterOID())
                };
            }
        }

        [CacheResult("ListarFiliaisCache", "'ListarFiliais'")]
        public IList<Filial> ListarFiliais()
        {
            using (var ctx = new InvokeContext(FenixSession.GetCurrent(), FilialClasse))
            {
                var result = ctx.List<Filial>((o, c) => o.BuscarLista());
                // A null result or a null Entities yields null, not an empty list.
                return result?.Entities?.ToList();
            }
        }

        public Filial ObterFilialPrioritariaUsuario(Usuario usuario)
        {
            Filial filialAlias = null;
            Aditivo aditivoAlias1 = null, aditivoAlias2 = null;

            int dadodAdicionalOrdemRetiradaProdutos = 32002, dadoAdicionalCentroDistribuicao = 26804;

            // FiliaisAutorizadas is split on commas, so "3,9,12" becomes 3, 9 and 12.
            var filiaisUsuario = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            // Joins each authorized branch with Oid above 7 to its aditivo of the first code,
            // keeps it only if it also has an aditivo of the second code whose ValorTexto matches
            // "S" case-insensitively, and takes the one with the lowest ValorNumerico, or null if
            // none match.
            return Session.QueryOver(() => filialAlias)
                .JoinAlias(() => filialAlias.Aditivos, () => aditivoAlias2)
                .WhereRestrictionOn(q => q.Oid).IsInG(filiaisUsuario)
                .And(() => filialAlias.Oid > 7)
                .And(() => aditivoAlias2.DadoAdicional.Codigo == dadodAdicionalOrdemRetiradaProdutos)
                .WithSubquery.WhereExists(QueryOver.Of<Aditivo>(() => aditivoAlias1)
                    .Where(() => aditivoAlias1.Item.Codigo == filialAlias.Oid &&
                                 aditivoAlias1.DadoAdicional.Codigo == dadoAdicionalCentroDistribuicao)
                    .WhereRestrictionOn(() => aditivoAlias1.ValorTexto).IsNotNull
                    .WhereRestrictionOn(() => aditivoAlias1.ValorTexto).IsInsensitiveLike("S", MatchMode.Exact)
                    .Select(Projections.Property(() => aditivoAlias1.Codigo))
                )
                .OrderBy(() => aditivoAlias2.ValorNumerico).Asc
                .Take(1).Cacheable()
                .SingleOrDefault();
        }
    }
}
