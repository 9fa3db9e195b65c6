/*
 * Keeps a per-user, per-search-type history of filter strings and lets the user mark entries as
 * favourites through Selecionado. GravarPesquisa uses Obter to reuse the row with the same user,
 * type and filter text, refreshing its date, or creates a new row. Listar returns the favourites
 * first, then fills up to 20 entries with unselected ones. AtualizaPesquisaProduto flips one row's
 * favourite flag and refuses a new favourite once 10 are marked.
 */
using System.Collections.Generic;
using GalraRo.Entidades.Produto;
using GalraRo.Repositorios.Produto;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Linq;
using System;
using Spring.Transaction;
using Spring.Transaction.Interceptor;
using GalraRo.Core.Exceptions;
using System.Linq;

namespace GalraRo.Produto.Repositorios
{
    public class HistoricoPesquisaRepository : RepositoryBase<HistoricoPesquisa>, IHistoricoPesquisaRepository
    {
        public void AtualizaPesquisaProduto(int oidUsuario, int tipoPesquisa, int idFiltro)
        {
            // A non-positive id is ignored, and nothing is loaded or saved.
            if (idFiltro > 0)
            {
                var pesquisa = new HistoricoPesquisa();
                Load(pesquisa, idFiltro);

                // An Id still at 0 after Load is treated as no matching row, and the method
                // returns without saving.
                if (pesquisa.Id != 0)
                {
                    if (!pesquisa.Selecionado)
                    {
                        var quantidade = LoadAll().Where(o => o.Usuario == oidUsuario
                                                        && o.TipoPesquisa == tipoPesquisa)
                                                  .Where(o => o.Selecionado)
                                                  .Count();

                        // The limit applies only when selecting: with 10 favourites already marked
                        // for this user and type, another is refused, while unselecting is never
                        // limited.
                        if (quantidade == 10)
                            throw new DomainLayerException("Somente 10 filtros podem ser marcados como favorito.");
                    }

                    pesquisa.Selecionado = !pesquisa.Selecionado;
                    SaveOrUpdate(pesquisa);
                }
            }
        }

        public IList<HistoricoPesquisa> Listar(int oidUsuario, int tipoPesquisa)
        {
            HistoricoPesquisa hp = null;

            var pesquisas = Session.QueryOver<HistoricoPesquisa>(() => hp)
                                   .Where(() => hp.Usuario == oidUsuario
                                             && hp.TipoPesquisa == tipoPesquisa
                                             && hp.Selecionado)
                                   .List<HistoricoPesquisa>();
            
            var quantidade = pesquisas != null ? pesquisas.Count : 0;

            // For example, 7 favourites leave room for 13 unselected entries. With 20 or more
            // favourites, no second query runs and all favourites are returned.
            if (quantidade < 20)
            {
                var pesquisas2 = Session.QueryOver<HistoricoPesquisa>(() => hp)
                                        .Where(() => hp.Usuario == oidUsuario
                                            && hp.TipoPesquisa == tipoPesquisa
                                            && !hp.Selecionado)
                                        .Take(20 - quantidade)
                                        .List<HistoricoPesquisa>();
                if (pesquisas == null)
                    pesquisas = new List<HistoricoPesquisa>();

                ((List<HistoricoPesquisa>)pesquisas).AddRange(pesquisas2);
            }

            // An empty combined result is reported as RegisterNotFoundException rather than
            // returned as an empty list.
            if (pesquisas == null || !pesquisas.Any())
                throw new RegisterNotFoundException();

            return pesquisas;
        }

        /// <summary>
        /// RequiresNew runs the save in its own transaction, so it commits independently of any
        /// surrounding transaction.
        /// </summary>
        [Transaction(TransactionPropagation.RequiresNew)]
        public void GravarPesquisa(int oidUsuario, int tipoPesquisa, string filtro)
        {
            // Repeating the same search with the same filter text updates the existing row's Data
            // instead of adding a duplicate, and its Selecionado flag is left as it was.
            var pesquisa = Obter(oidUsuario, tipoPesquisa, filtro) ?? new HistoricoPesquisa();

            pesquisa.Usuario = oidUsuario;
            pesquisa.Filtro = filtro;
            pesquisa.TipoPesquisa = tipoPesquisa;
            pesquisa.Data = DateTime.Now;

            SaveOrUpdate(pesquisa);
        }

        public HistoricoPesquisa Obter(int oidUsuario, int tipoPesquisa, string filtro)
        {
            HistoricoPesquisa hp = null;

            // SingleOrDefault yields null when no row matches, and GravarPesquisa relies on that
            // to create a new entry.
            var pesquisa = Session.QueryOver<HistoricoPesquisa>(() => hp)
                                .Where(() => hp.Usuario == oidUsuario
                                    && hp.TipoPesquisa == tipoPesquisa
                                    && hp.Filtro == filtro)
                                .SingleOrDefault<HistoricoPesquisa>();

            return pesquisa;
        }
    }
}
