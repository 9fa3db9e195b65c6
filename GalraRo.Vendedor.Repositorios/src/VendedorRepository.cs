/*
 * Answers seller queries in two ways: direct NHibernate QueryOver queries on Session, and Fenix
 * InvokeContext calls that configure filters on a named Fenix class, call BuscarLista and page the
 * result. Every Fenix method clears the filters first, then adds only the filters its arguments
 * call for. The list methods return null, not an empty list, when Fenix gives no page, so callers
 * must check for null.
 */
using Fenix=GalraRo.Integracao.Fenix;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Vendedor;
using GalraRo.Repositorios.Vendedor;
using GalraRo.Spring.Data.NHibernate;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using Spring.Caching;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Vendedor.Repositorios
{
    /// <summary>
    /// Camada de acesso a dados do objeto Vendedor
    /// </summary>
    public class VendedorRepository : RepositoryBase<GalraRo.Entidades.Vendedor.Vendedor>, IVendedorRepository
    {
        /// <summary>
        /// Fenix class name that the seller list methods pass to InvokeContext.
        /// </summary>
        private const string VendedorClasse = "Vendedor";
        /// <summary>
        /// Fenix class name used only by ListarVendedoresRelacionados.
        /// </summary>
        private const string VendedorRelacionadoClasse = "VendedorRelacionado";

        public bool GerenteVendedor(string codigoGerente, string codigoVendedor)
        {
            // Counts sellers whose code and manager code both match, so seller "00012" managed by
            // "00003" gives a count of 1 and the result is true.
            var result = Session
                        .QueryOver<GalraRo.Entidades.Vendedor.Vendedor>()
                        .Where(q => q.Codigo == codigoVendedor)
                        .Where(q => q.Gerente.Codigo == codigoGerente)
                        .Select(Projections.RowCount())
                        .SingleOrDefault<int>();

            return result > 0;
        }

        public bool Gerente(string codigoVendedor)
        {
            // Counts sellers managed by this code, so any one subordinate is enough for true.
            var result = Session
                        .QueryOver<GalraRo.Entidades.Vendedor.Vendedor>()
                        .Where(q => q.Gerente.Codigo == codigoVendedor)
                        .Select(Projections.RowCount())
                        .SingleOrDefault<int>();

            return result > 0;
        }

        public PageMessage<GalraRo.Entidades.Vendedor.Vendedor> Listar(FiltrosListarVendedoresContract filtros)
        {
            using (Fenix.InvokeContext ctx = new Fenix.InvokeContext(Fenix.FenixSession.GetCurrent(),
                                                                     VendedorClasse))
            {
                // Clearing comes first so that only the filters added below apply to this search.
                ctx.Call((i) => i.LimparFiltro());

                // An empty or null code adds no filter. With both fields empty, the search runs
                // with no filter at all.
                if (!string.IsNullOrEmpty(filtros.Codigo))
                    ctx.Call((i) => i.AdicionarFiltro(i.Enum_CodigoVendedor.oEnum, filtros.Codigo));

                if (!string.IsNullOrEmpty(filtros.Nome))
                    ctx.Call((i) => i.AdicionarFiltro(i.Enum_NomeVendedor.oEnum, filtros.Nome));

                /** Integração com fenix */
                return ctx.List<GalraRo.Entidades.Vendedor.Vendedor>((o, c) => o.BuscarLista(), filtros.TamanhoPagina, filtros.NumeroPagina);
            }
        }

        public IList<GalraRo.Entidades.Vendedor.Vendedor> ListarPorFilial(string codigoFilial)
        {
            using (Fenix.InvokeContext ctx = new Fenix.InvokeContext(Fenix.FenixSession.GetCurrent(),
                                                                     VendedorClasse))
            {
                // Page size and page number are both passed as 0 here, unlike Listar, which takes
                // them from the filters.
                var page = ctx.List<GalraRo.Entidades.Vendedor.Vendedor>((o, c) =>
                {
                    o.LimparFiltro();
                    /** Filtro */
                    o.AdicionarFiltro(o.Enum_CodigoFilial.oEnum, codigoFilial);

                    /** Integração com fenix */
                    string sql = o.BuscarLista();
                    /** Apenas para visualizar o sql gerado */
                    return sql;
                }, 0, 0);

                // A null page gives a null list, not an empty one.
                return (page != null) ? page.Entities.ToList() : null;
            }
        }

        /// <summary>
        /// Case-insensitive prefix match, so "ana" matches "Ana Paula" but not "Mariana".
        /// </summary>
        public IList<GalraRo.Entidades.Vendedor.Vendedor> ListarPorNome(string nome)
        {
            GalraRo.Entidades.Vendedor.Vendedor vendedorAlias = null;

            return Session.QueryOver<GalraRo.Entidades.Vendedor.Vendedor>(() => vendedorAlias)
                    .WhereRestrictionOn(() => vendedorAlias.Nome).IsInsensitiveLike(nome, MatchMode.Start)
                    .List();
        }


        /// <summary>
        /// Lists sellers by manager code through Fenix rather than through the Gerente mapping.
        /// </summary>
        public IList<GalraRo.Entidades.Vendedor.Vendedor> ListarSubordinadosVendedor(string codigoVendedor)
        {
            using (Fenix.InvokeContext ctx = new Fenix.InvokeContext(Fenix.FenixSession.GetCurrent(),
                                                                     VendedorClasse))
            {
                var page = ctx.List<GalraRo.Entidades.Vendedor.Vendedor>((o, c) =>
                    {
                        o.LimparFiltro();

                        // With an empty code no manager filter is added, so the search is not
                        // limited to one manager.
                        if (!string.IsNullOrEmpty(codigoVendedor))
                            o.AdicionarFiltro(o.Enum_CodigoVendedorGerente.oEnum, codigoVendedor);

                        /** Integração com fenix */
                        string sql = o.BuscarLista();
                        /** Apenas para visualizar o sql gerado */
                        return sql;
                    }, 0, 0);

                return (page != null) ? page.Entities.ToList() : null;
            }
        }

        /// <summary>
        /// The branch filter is always added, even when codigoFilial is null. The manager filter is
        /// added only for a non-empty code.
        /// </summary>
        public IList<GalraRo.Entidades.Vendedor.Vendedor> ListarSubordinadosVendedorPorFilial(string codigoVendedor, object codigoFilial)
        {
            using (Fenix.InvokeContext ctx = new Fenix.InvokeContext(Fenix.FenixSession.GetCurrent(),
                                                                     VendedorClasse))
            {
                var page = ctx.List<GalraRo.Entidades.Vendedor.Vendedor>((o, c) =>
                {
                    o.LimparFiltro();
                    /** Filtro */
                    o.AdicionarFiltro(o.Enum_CodigoFilial.oEnum, codigoFilial);

                    if (!string.IsNullOrEmpty(codigoVendedor))
                        o.AdicionarFiltro(o.Enum_CodigoVendedorGerente.oEnum, codigoVendedor);

                    /** Integração com fenix */
                    string sql = o.BuscarLista();
                    /** Apenas para visualizar o sql gerado */
                    return sql;
                }, 0, 0);

                return (page != null) ? page.Entities.ToList() : null;
            }
        }

        /// <summary>
        /// The cache key is a fixed literal, so every call shares one cached list whatever the
        /// caller. Changes to related sellers are not seen while that entry remains cached.
        /// </summary>
        [CacheResult("ListarVendedoresRelacionadosCache", "'ListarVendedoresRelacionados'")]
        public IList<GalraRo.Entidades.Vendedor.Vendedor> ListarVendedoresRelacionados()
        {
            using (Fenix.InvokeContext ctx = new Fenix.InvokeContext(Fenix.FenixSession.GetCurrent(),
                                                                     VendedorRelacionadoClasse))
            {
                // No filters are cleared or added. The result depends only on the
                // VendedorRelacionado Fenix class.
                var page = ctx.List<GalraRo.Entidades.Vendedor.Vendedor>((o, c) => o.BuscarLista(), 0, 0);

                return (page != null) ? page.Entities.ToList() : null;
            }
        }

        /// <summary>
        /// Codigo is the mapped id, so at most one row matches.
        /// </summary>
        public GalraRo.Entidades.Vendedor.Vendedor Obter(string codigo)
        {
            return Session.QueryOver<GalraRo.Entidades.Vendedor.Vendedor>()
                          .Where(q => q.Codigo == codigo)
                          .SingleOrDefault<GalraRo.Entidades.Vendedor.Vendedor>();
        }

        /// <summary>
        /// If more than one seller shares the person code, SingleOrDefault fails instead of picking
        /// one.
        /// </summary>
        public GalraRo.Entidades.Vendedor.Vendedor Obter(double codigoPessoa)
        {
            return Session.QueryOver<GalraRo.Entidades.Vendedor.Vendedor>()
                          .Where(q => q.Pessoa.Codigo == codigoPessoa)
                          .SingleOrDefault<GalraRo.Entidades.Vendedor.Vendedor>();
        }

        /// <summary>
        /// Returns the first email-type contact value of the seller's person, or null when the
        /// seller has none.
        /// </summary>
        public string ObterEmailPrincipal(string codigoVendedor)
        {
            GalraRo.Entidades.Vendedor.Vendedor vendedorAlias = null;
            Comunicacao comunicacaoAlias = null;
            // Only these two contact types count as email. Their order in the result comes from
            // the ORDER BY below, not from this list.
            List<TipoComunicacao> tiposComunicacao
                         = new List<TipoComunicacao>() 
                        { 
                            TipoComunicacao.EmailComunicacao, //TC_Profissional_eMail = 1073
                            TipoComunicacao.EmailComunicacaoNFe //TC_eMail = 32979
                        };

            // Ordering by type and then by contact code, then taking one row, makes the choice
            // repeatable when a person has several emails.
            return Session.QueryOver<GalraRo.Entidades.Vendedor.Vendedor>(() => vendedorAlias)
                          .JoinAlias(() => vendedorAlias.Comunicacoes, () => comunicacaoAlias)
                          .Where(() => vendedorAlias.Codigo == codigoVendedor)
                          .Where(() => comunicacaoAlias.Item.Codigo == vendedorAlias.Pessoa.Codigo)
                          .WhereRestrictionOn(() => comunicacaoAlias.Tipo).IsInG<TipoComunicacao>(tiposComunicacao)
                          .Select(Projections.Property(() => comunicacaoAlias.Valor))
                          .OrderBy(() => comunicacaoAlias.Tipo).Asc
                          .OrderBy(() => comunicacaoAlias.Codigo).Asc
                          .Take(1)
                          .SingleOrDefault<string>();
        }

        /// <summary>
        /// Take(1) returns the first seller with this password, so duplicate passwords do not raise
        /// an error, and no match gives null.
        /// </summary>
        public GalraRo.Entidades.Vendedor.Vendedor ObterPorSenha(string senha)
        {
            return Session.QueryOver<GalraRo.Entidades.Vendedor.Vendedor>()
                          .Where(q => q.SenhaVendedor == senha)
                          .Take(1)
                          .SingleOrDefault();
        }
    }
}
