/*
 * Runs NHibernate QueryOver reads over order items for one customer's sales that are awaiting
 * billing, and for a single order's stock and transit state. ListarComprasCliente joins each item
 * to its order, sale, seller, product and optional lots, projects flat rows into
 * ItemPedidoContract and pages them. ListarUltimasComprasCliente reuses it with only a customer
 * code and page 1. The paged listing and the pending-stock lookup throw RegisterNotFoundException
 * when nothing matches. The other two reads return their result as it comes back.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Cliente.Contratos;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Fiscal.NotaFiscal.Entrada;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Entidades.Vendedor;
using GalraRo.Entidades.Venda;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace GalraRo.Venda.Repositorios
{
    using Comum=GalraRo.Entidades.Comum;

    public class ItemPedidoRepository : RepositoryBase<ItemPedido>, IItemPedidoRepository
    {
        /// <summary>
        /// Keeps only orders of the given customer in AguardandoFaturamento, ordered by sale date
        /// newest first and then by order number ascending within the same date.
        /// </summary>
        public PageMessage<ItemPedidoContract> ListarComprasCliente(ListarComprasContract filtros)
        {
            // Never assigned: it only names the target in WithAlias, so each projected column
            // lands on the ItemPedidoContract property of the same name.
            ItemPedidoContract itemPedido = null;
            ItemPedido itemPedidoAlias = null;
            Pedido pedidoAlias = null;
            Entidades.Vendedor.Vendedor vendedorAlias = null;
            Entidades.Venda.Venda vendaAlias = null;
            Entidades.Produto.Produto produtoAlias = null;


            // The reservation path and the exit path each join LoteProduto and Item, so each path
            // needs its own set of aliases to keep the two joins apart.
            LoteProduto loteProdutoReservaAlias = null;
            ReservaLoteProduto reservaLoteProdutoAlias = null;
            Comum.Item tonalidadeLoteReservaAlias = null;
            Comum.Item bitolaLoteReservaAlias = null;

            LoteProduto loteProdutoSaidaAlias = null;
            SaidaLoteProduto saidaLoteProdutoAlias = null;
            Comum.Item tonalidadeLoteSaidaAlias = null;
            Comum.Item bitolaLoteSaidaAlias = null;

            
            // Order, product, sale and seller are inner joins, so an item missing any of them is
            // dropped. The lot joins are left joins, so items with no reservation or exit lot
            // still appear, with those projected columns null.
            var query = Session.QueryOver(() => itemPedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Pedido, () => pedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Produto, () => produtoAlias)
                .JoinAlias(() => pedidoAlias.Venda, () => vendaAlias)
                .JoinAlias(() => pedidoAlias.Vendedor, () => vendedorAlias)
                .Left.JoinAlias(() => itemPedidoAlias.ReservaLote, () => reservaLoteProdutoAlias)
                .Left.JoinAlias(() => reservaLoteProdutoAlias.LoteProduto, () => loteProdutoReservaAlias)
                .Left.JoinAlias(() => loteProdutoReservaAlias.Tonalidade, () => tonalidadeLoteReservaAlias)
                .Left.JoinAlias(() => loteProdutoReservaAlias.Bitola, () => bitolaLoteReservaAlias)
                .Left.JoinAlias(() => itemPedidoAlias.SaidaLote, () => saidaLoteProdutoAlias)
                .Left.JoinAlias(() => saidaLoteProdutoAlias.LoteProduto, () => loteProdutoSaidaAlias)
                .Left.JoinAlias(() => loteProdutoSaidaAlias.Tonalidade, () => tonalidadeLoteSaidaAlias)
                .Left.JoinAlias(() => loteProdutoSaidaAlias.Bitola, () => bitolaLoteSaidaAlias)
                .Where(() => pedidoAlias.Cliente.Codigo == filtros.CodigoCliente)
                .Where(() => pedidoAlias.Situacao == GalraRo.Comum.SituacaoVenda.AguardandoFaturamento)
                .OrderBy(() => vendaAlias.Data).Desc
                .OrderBy(() => pedidoAlias.Numero).Asc;

            // Each date bound is added only when set. The start date passes through GetWithoutTime
            // and the end date through ToLastDayTime before comparing with the sale date.
            if (filtros.DataInicial != null) query.Where(() => vendaAlias.Data >= filtros.DataInicial.Value.GetWithoutTime());
            if (filtros.DataFinal != null) query.Where(() => vendaAlias.Data <= filtros.DataFinal.Value.ToLastDayTime());
            // The product filter is skipped for a null or empty list, which leaves every product
            // of the customer in the result.
            if (filtros.CodigosProdutos != null && filtros.CodigosProdutos.Any()) query.WhereRestrictionOn(() => itemPedidoAlias.Produto.Codigo).IsInG(filtros.CodigosProdutos);

            // The query is reassigned because SelectList returns the projected query.
            // AliasToBeanResultTransformer then fills one ItemPedidoContract per row.
            query = query.SelectList(s => 
                s.Select(()=>vendaAlias.Data).WithAlias(()=>itemPedido.DataVenda)
                 .Select(()=>pedidoAlias.Numero).WithAlias(()=>itemPedido.NumeroPedido)
                 .Select(()=>vendedorAlias.Nome).WithAlias(()=>itemPedido.NomeVendedor)
                 .Select(()=>itemPedidoAlias.Quantidade).WithAlias(()=>itemPedido.Quantidade)
                 .Select(()=>produtoAlias.Descricao).WithAlias(()=>itemPedido.DescricaoProduto)
                 .Select(()=>itemPedidoAlias.Preco).WithAlias(()=>itemPedido.Preco)

                 .Select(()=> loteProdutoReservaAlias.Nome).WithAlias(()=> itemPedido.LoteReserva)
                 .Select(()=> loteProdutoReservaAlias.Quantidade).WithAlias(()=> itemPedido.QuantidadeReservaLote)
                 .Select(()=> bitolaLoteReservaAlias.Nome).WithAlias(()=> itemPedido.NomeBitolaReserva)
                 .Select(()=> tonalidadeLoteReservaAlias.Nome).WithAlias(()=> itemPedido.NomeTonaliadeReserva)
                 .Select(()=> reservaLoteProdutoAlias.Quantidade).WithAlias(()=> itemPedido.QuantidadeItemReservaLote)

                 .Select(()=> loteProdutoSaidaAlias.Nome).WithAlias(()=> itemPedido.LoteSaida)
                 .Select(()=> loteProdutoSaidaAlias.Quantidade).WithAlias(()=> itemPedido.QuantidadeSaidaLote)
                 .Select(()=> bitolaLoteSaidaAlias.Nome).WithAlias(()=> itemPedido.NomeBitolaSaida)
                 .Select(()=> tonalidadeLoteSaidaAlias.Nome).WithAlias(()=> itemPedido.NomeTonaliadeSaida)
                 .Select(()=> saidaLoteProdutoAlias.Quantidade).WithAlias(()=> itemPedido.QuantidadeItemSaidaLote))
                .TransformUsing(new AliasToBeanResultTransformer(typeof(ItemPedidoContract)));

            // Page number and page size are passed straight from the filter to the paging call.
            var lista = query.Page<ItemPedidoContract, ItemPedido>(
                new PageMessage { ActualPage = filtros.NumeroPagina, PageSize = filtros.TamanhoPagina });

            // An empty page is reported as an exception rather than returned, so callers must
            // handle RegisterNotFoundException.
            if(lista == null || !lista.HasEntities) 
                throw new RegisterNotFoundException();

            return lista;
        }

        /// <summary>
        /// Returns full entities for unbilled items of the customer's orders that are awaiting
        /// billing. The order's operation type must have a HierarquiaNumero starting with "2",
        /// matched case-insensitively, and the product code must be in codigosProdutos.
        /// </summary>
        public IList<ItemPedido> ListarPendentesEntregaPorClienteProdutos(int codigoCliente, IList<string> codigosProdutos)
        {
            Pedido p = null;
            ItemPedido ip = null;
            Entidades.Produto.Produto prod = null;
            Comum.TipoOperacao tpo = null;

            return Session.QueryOver(() => ip)
                .JoinAlias(() => ip.Pedido, () => p)
                .JoinAlias(() => p.TipoOperacao, () => tpo)
                .JoinAlias(() => ip.Produto, () => prod)
                .Where(() => ip.SituacaoFaturamento == GalraRo.Comum.SituacaoDeFaturamento.NaoFaturado)
                .Where(() => p.Situacao == GalraRo.Comum.SituacaoVenda.AguardandoFaturamento)
                .WhereRestrictionOn(() => tpo.HierarquiaNumero).IsInsensitiveLike("2", MatchMode.Start)
                .Where(() => p.Cliente.Codigo == codigoCliente)
                .WhereRestrictionOn(()=> ip.Produto.Codigo).IsInG(codigosProdutos)
                .List<ItemPedido>();
        }

        /// <summary>
        /// Builds a filter with no dates and no products, so the result is the first page of all of
        /// the customer's awaiting-billing purchases, newest sale first. RegisterNotFoundException
        /// from the inner call passes through.
        /// </summary>
        public PageMessage<ItemPedidoContract> ListarUltimasComprasCliente(int codigoCliente, int tamanhoPagina)
        {
            var comprasContracts = new ListarComprasContract{CodigoCliente = codigoCliente};
            comprasContracts.NumeroPagina = 1;
            comprasContracts.TamanhoPagina = tamanhoPagina;
            return ListarComprasCliente(comprasContracts);
        }

        /// <summary>
        /// Items of the order with this number whose PendenteEstoque is "*". The item's branch is
        /// an inner join and must exist, while the pickup and transfer branches are optional.
        /// </summary>
        public IList<ItemPedido> ListarItensPendenteEstoque(int numeroPedido)
        {
            ItemPedido itemPedidoAlias = null;
            Pedido pedidoAlias = null;
            Entidades.Produto.Produto produtoAlias = null;
            Filial filialAlias = null;
            Filial filialRetirada = null;
            Filial filialTransferencia = null;

            var itensPedido = Session.QueryOver(() => itemPedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Pedido, () => pedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Produto, () => produtoAlias)
                .JoinAlias(() => itemPedidoAlias.Filial, () => filialAlias)
                .Left.JoinAlias(() => itemPedidoAlias.FilialRetirada, () => filialRetirada)
                .Left.JoinAlias(() => itemPedidoAlias.FilialTransferencia, () => filialTransferencia)
                .Where(()=>pedidoAlias.Numero == numeroPedido)
                .Where(()=>itemPedidoAlias.PendenteEstoque == "*")
                .List<ItemPedido>();

            // No flagged items, or no order with that number, both end in
            // RegisterNotFoundException.
            if(itensPedido == null || !itensPedido.Any()) 
                throw new RegisterNotFoundException();
            return itensPedido;
        }

        /// <summary>
        /// Returns the number of the item's transfer invoice, but only while its pickup invoice is
        /// not cancelled and has Atualizada equal to 0.
        /// </summary>
        public int ItemPedidoEmTransito(int codigoItem)
        {
            ItemPedido itemPedidoAlias = null;
            NotaFiscalSaida notaFiscalRetiradaAlias = null;
            NotaFiscalSaida notaFiscalsaidaTransferencia = null;
            NotaFiscalEntrada notaFiscalEntradaAlias = null;

            // Although the pickup invoice is left-joined, the Atualizada == 0 condition is false
            // for a null column in SQL. Items with no pickup invoice therefore never match.
            var query =
                Session.QueryOver(() => itemPedidoAlias)
                       .Left.JoinAlias(() => itemPedidoAlias.NotaFiscalRetirada, () => notaFiscalRetiradaAlias)
                       .Left.JoinAlias(() => itemPedidoAlias.NotaFiscalTransferencia, () => notaFiscalsaidaTransferencia)
                       .Left.JoinAlias(() => notaFiscalRetiradaAlias.NotaFiscalEntrada, () => notaFiscalEntradaAlias)
                       .Where(() => itemPedidoAlias.Codigo == codigoItem)
                       .WhereRestrictionOn(() => notaFiscalRetiradaAlias.DataCancelamento).IsNull
                       .Where(()=> notaFiscalRetiradaAlias.Atualizada == 0)
                       .Select(Projections.Property(() => notaFiscalsaidaTransferencia.Numero));

                // When no row matches, SingleOrDefault<int> yields 0, so callers read 0 as not in
                // transit.
                return query.SingleOrDefault<int>();
        }
    }
}
