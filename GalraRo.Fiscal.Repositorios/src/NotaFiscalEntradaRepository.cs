/*
 * Reads incoming invoices that return goods from outgoing invoices. One method finds return
 * invoices through the sale order of the notes they return; the other finds an outgoing note that
 * an incoming invoice's items point back to.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Empresa.Franquia;
using GalraRo.Entidades.Fiscal.NotaFiscal.Entrada;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using GalraRo.Entidades.Venda;
using GalraRo.Repositorios.Fiscal.NotaFiscal.Entrada;
using NHibernate.Transform;
using GalraRo.Entidades.Cliente;
using NHibernate.Criterion;

namespace GalraRo.Fiscal.Repositorios
{
    public class NotaFiscalEntradaRepository : RepositoryBase<NotaFiscalEntrada>, INotaFiscalEntradaRepository
    {
        /// <summary>
        /// Walks incoming invoice, its items, the returned outgoing note, that note's order, and
        /// the client as inner joins, so a note missing any link is left out.
        /// </summary>
        public IList<NotaFiscalEntrada> ListarNotasDevolucaoPedido(int numeroPedido)
        {
            NotaFiscalEntrada notaFiscalEntradaAlias = null;
            ItemNotaFiscalEntrada itemNotaFiscalEntradaAlias = null;
            NotaFiscalSaida notaFiscalSaidaAlias = null;
            Entidades.Cliente.Cliente clienteAlias = null;
            Pedido pedidoAlias = null;

            var notasFiscaisEntrada = Session.QueryOver(() => notaFiscalEntradaAlias)
                .JoinAlias(() => notaFiscalEntradaAlias.Itens, () => itemNotaFiscalEntradaAlias)
                .JoinAlias(() => itemNotaFiscalEntradaAlias.NotaDevolvida, () => notaFiscalSaidaAlias)
                .JoinAlias(() => notaFiscalSaidaAlias.Pedido, () => pedidoAlias)
                .JoinAlias(() => notaFiscalEntradaAlias.Cliente, () => clienteAlias)
                .Where(() => pedidoAlias.Numero == numeroPedido)
                .TransformUsing(new DistinctRootEntityResultTransformer()).List();

            // An empty result is reported by throwing RegisterNotFoundException, not by returning
            // an empty list.
            if (notasFiscaisEntrada == null || !notasFiscaisEntrada.Any())
                throw new RegisterNotFoundException();

            return notasFiscaisEntrada;
        }

        /// <summary>
        /// Returns an outgoing note that some item of the given incoming invoice names as
        /// NotaDevolvida, or null when none does.
        /// </summary>
        public NotaFiscalSaida ObterNotaDevolucaoPrimeiroItem(int codigoNotaFiscalEntrada)
        {
            ItemNotaFiscalEntrada itemNotaFiscalEntradaAlias = null;
            NotaFiscalSaida notaFiscalSaidaAlias = null;

            // The correlated EXISTS subquery keeps outgoing notes whose Codigo matches an item's
            // NotaDevolvida; Take(1) on both levels yields at most one note.
            var notaFiscal = Session.QueryOver(() => notaFiscalSaidaAlias)
                .WithSubquery.WhereExists(
                    QueryOver.Of(() => itemNotaFiscalEntradaAlias)
                        .Where(() => itemNotaFiscalEntradaAlias.NotaDevolvida.Codigo == notaFiscalSaidaAlias.Codigo)
                        .Where(() => itemNotaFiscalEntradaAlias.NotaFiscal.Codigo == codigoNotaFiscalEntrada)
                        .Select(Projections.Property(() => itemNotaFiscalEntradaAlias.Codigo))
                        .Take(1))
                    .Take(1)
                    .SingleOrDefault();

            return notaFiscal;
        }
    }
}
