/*
 * Reads ItemFaturado records tied to an order item by running NHibernate QueryOver queries on the
 * repository's Session. One query joins each record's NotaFiscalSaida and that note's items to
 * find the NumeroLista of an item's billing that is not cancelled. The other query fetches the
 * single ItemFaturado for the item.
 */
using NHibernate;
using NHibernate.Criterion;
using System.Linq;
using GalraRo.Spring.Data.NHibernate;
using Spring.Data.NHibernate;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using GalraRo.Entidades.Venda.Faturamento;

namespace GalraRo.Venda.Repositorios
{
    public class ItemFaturadoRepository : RepositoryBase<ItemFaturado>, IItemFaturadoRepository
    {
        public int ObterNumeroCargaMontadaProduto(int codigoItem)
        {                        
            ItemFaturado itemFaturadoAlias = null;
            NotaFiscalSaida notaFiscalSaidaAlias = null;
            ItemNotaFiscalSaida itemNotaFiscalSaidaAlias = null;

            // Left joins keep ItemFaturado rows that have no note or whose note has no items, and
            // the following null checks drop rows where either the note or the record has a
            // DataCancelamento.
            return Session.QueryOver(() => itemFaturadoAlias)
                          .Left.JoinAlias(() => itemFaturadoAlias.NotaFiscalSaida, () => notaFiscalSaidaAlias)
                          .Left.JoinAlias(() => notaFiscalSaidaAlias.Itens, () => itemNotaFiscalSaidaAlias)
                          .Where(Restrictions.IsNull(Projections.Property(() => notaFiscalSaidaAlias.DataCancelamento)))
                          .Where(Restrictions.IsNull(Projections.Property(() => itemFaturadoAlias.DataCancelamento)))
                          .Where(() => itemFaturadoAlias.NumeroLista != 0 && itemFaturadoAlias.NumeroLista != 7)
                          .Where(() => itemFaturadoAlias.ItemPedido.Codigo == codigoItem)
                          .Where(() => itemNotaFiscalSaidaAlias.ItemPedido == null || itemNotaFiscalSaidaAlias.ItemPedido.Codigo == itemFaturadoAlias.ItemPedido.Codigo)
                          .Select(Projections.Property(() => itemFaturadoAlias.NumeroLista))
                          .Take(1)
                          .SingleOrDefault<int>();
        }

        public ItemFaturado ObterPorItemPedido(int codigoItem)
        {
            ItemFaturado itemFaturadoAlias = null;


            // Returns null when no ItemFaturado references the item, and NHibernate throws if more
            // than one does.
            return Session.QueryOver(() => itemFaturadoAlias)
                          .Where(() => itemFaturadoAlias.ItemPedido.Codigo == codigoItem)
                          .SingleOrDefault();

        }
    }
}
