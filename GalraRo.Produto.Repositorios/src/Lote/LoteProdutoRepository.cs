/*
 * Reads product lots, their reservations and their shipments through NHibernate QueryOver, and
 * limits every query to the branches listed in the logged-in user's authorized-branch string. Two
 * listing methods return pages: one of lot entities, and one of unbilled order items with positive
 * lot reservations, projected into a flat contract. Two summary methods build totals contracts by
 * calling helper methods. Each helper rebuilds its own query with the same optional branch-code
 * and product-code filters and returns a single aggregate. Most reserved-lot helpers repeat the
 * joins and the exists subquery of ListarLotesReservados, so their figures describe the same rows
 * that listing pages through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Data.NHibernate;
using GalraRo.Data.NHibernate.Projections;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Produto.Lote;
using GalraRo.Repositorios.Produto;
using GalraRo.Regras.Seguranca;
using GalraRo.Spring.Data.NHibernate;
using NHibernate;
using NHibernate.SqlCommand;
using Spring.Transaction.Interceptor;
using GalraRo.Entidades.Venda;
using NHibernate.Transform;
using NHibernate.Criterion;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Produto.Contratos.Lote;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Estoque;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Vendedor;
using GalraRo.Comum.Contratos;
using GalraRo.Spring.Data;

namespace GalraRo.Produto.Repositorios.Lote
{
    #region Lote Produto Repository

    /// <summary>
    /// Declares no fields, so no state is shared between calls except the inherited Session. Each
    /// method reads the logged-in user and builds its queries from scratch on every call.
    /// </summary>
    public class LoteProdutoRepository : RepositoryBase<LoteProduto>, ILoteProdutoRepository
    {
        /// <summary>
        /// Loads whole LoteProduto entities rather than projections, so callers receive lot
        /// instances with the branch restriction already applied.
        /// </summary>
        public PageMessage<LoteProduto> Listar(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            // These alias locals stay null. QueryOver reads them only inside expressions, to name
            // the joined entities in the SQL, so they are never dereferenced at runtime.
            LoteProduto loteProdutoAlias = null;
            // The lot's branch is joined under this alias so that both the authorization
            // restriction on Oid and the optional filter on Codigo can address its columns.
            Filial filialAlias = null;

            // Fetched through the static DomainBase accessor on every call. The branch list
            // depends on this user, so the same filters return different rows for different users.
            Usuario usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();

            // FiliaisAutorizadas is read as a comma-separated list of branch ids. Every entry must
            // convert to an integer, because an empty or non-numeric entry goes through ToInt32.
            // The IN restriction built from this list limits rows to branches the logged-in user
            // may access.
            var filiaisIds = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            // Lots are ordered by branch, then by internal lot descending, so the newest internal
            // lots come first within each branch before paging.
            var query = this.Session.QueryOver<LoteProduto>(() => loteProdutoAlias)
                .JoinAlias(() => loteProdutoAlias.Filial, () => filialAlias)
                .WhereRestrictionOn(() => filialAlias.Oid).IsInG(filiaisIds)
                .OrderBy(() => loteProdutoAlias.Filial).Asc
                .OrderBy(() => loteProdutoAlias.LoteInterno).Desc;

            // An empty branch code or product code means no filter on that field. The branch
            // filter only narrows inside the branches already allowed above.
            if (!string.IsNullOrEmpty(filtros.Filial))
                query.Where(() => filialAlias.Codigo == filtros.Filial);

            // The product code must match exactly, and it is compared on the lot's own product.
            if (!string.IsNullOrEmpty(filtros.CodigoProduto))
                query.Where(() => loteProdutoAlias.Produto.Codigo == filtros.CodigoProduto);

            // Paging uses the page number and page size from the filters. The ordering set above
            // must stay in place for pages to be stable.
            return query.Page(new PageMessage { ActualPage = filtros.NumeroPagina, PageSize = filtros.TamanhoPagina }, null);
        }

        /// <summary>
        /// Lists unbilled order items whose lot reservation is above zero, one row per item,
        /// projected into LoteReservadoProdutoConsultaContract rather than loaded as entities. Rows
        /// are limited to lots in the user's branches that have at least one shipment with the same
        /// branch code, internal lot and product code.
        /// </summary>
        public PageMessage<LoteReservadoProdutoConsultaContract> ListarLotesReservados(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            Usuario usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();

            // Select is lazy, so the conversion of each entry runs only when the IN restriction
            // enumerates this sequence.
            var filiaisIds = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            ItemPedido itemPedidoAlias = null;
            Pedido pedidoAlias = null;
            Entidades.Vendedor.Vendedor vendedorAlias = null;
            GalraRo.Entidades.Produto.Produto produtoAlias = null;
            LoteProduto loteProdutoAlias = null;
            ReservaLoteProduto reservaLoteProdutoAlias = null;
            // Used only in the exists subquery. That subquery correlates on branch code, internal
            // lot and product code rather than on the lot's identity, so any shipment sharing
            // those three values satisfies it.
            SaidaLoteProduto saidaLoteProdutoAlias = null;
            EstoqueProdutoFilial estoqueAlias = null;
            // filialAlias is the lot's branch, and it drives the authorization restriction and the
            // branch filter. The three order-item branch aliases below only feed the projected
            // codes.
            Filial filialAlias = null;
            Filial filialSaidaLoteAlias = null;
            Filial filialItemPedidoAlias = null;
            Filial filialRetiradaItemPedidoAlias = null;
            Filial filialTransferenciaItemPedidoAlias = null;

            // These aliases are separate from the exists-subquery aliases because the projected
            // sum is a second correlated subquery, which needs its own names for its own join.
            SaidaLoteProduto saidaLoteProdutoAliasSum = null;
            Filial filialSaidaLoteAliasSum = null;

            // Stays null. It is referenced only so that WithAlias can name the target contract
            // properties in a type-checked way.
            LoteReservadoProdutoConsultaContract contract = null;

            // The inner joins require every item to have an order, a product, a reservation, a
            // seller, a lot, a stock record, a lot branch and a transfer branch; an item missing
            // any of them is dropped. Only Filial and FilialRetirada are left outer joins, so
            // those two projected codes can be null.
            var query = this.Session.QueryOver(() => itemPedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Pedido, () => pedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Produto, () => produtoAlias)
                .JoinAlias(() => itemPedidoAlias.ReservaLote, () => reservaLoteProdutoAlias)
                .JoinAlias(() => pedidoAlias.Vendedor, () => vendedorAlias)
                .JoinAlias(() => reservaLoteProdutoAlias.LoteProduto, () => loteProdutoAlias)
                .JoinAlias(() => reservaLoteProdutoAlias.Estoque, () => estoqueAlias)
                .JoinAlias(() => loteProdutoAlias.Filial, () => filialAlias)
                .JoinAlias(() => itemPedidoAlias.Filial, () => filialItemPedidoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialRetirada, () => filialRetiradaItemPedidoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialTransferencia, () => filialTransferenciaItemPedidoAlias)
                .Where(() => itemPedidoAlias.SituacaoFaturamento == SituacaoDeFaturamento.NaoFaturado)
                .WithSubquery
                    .WhereExists(QueryOver.Of(() => saidaLoteProdutoAlias)
                        .JoinAlias(() => saidaLoteProdutoAlias.Filial, () => filialSaidaLoteAlias)
                        .Where(() => filialSaidaLoteAlias.Codigo == filialAlias.Codigo)
                        .Where(() => saidaLoteProdutoAlias.LoteInterno == loteProdutoAlias.LoteInterno)
                        .Where(() => saidaLoteProdutoAlias.Produto.Codigo == loteProdutoAlias.Produto.Codigo)
                        .Select(Projections.Property(() => saidaLoteProdutoAlias.Codigo)))
                .WhereRestrictionOn(() => filialAlias.Oid).IsInG(filiaisIds)
                .Where(() => reservaLoteProdutoAlias.Quantidade > 0)
                .OrderBy(() => pedidoAlias.Numero).Asc
                .OrderBy(() => reservaLoteProdutoAlias.Filial).Asc
                .OrderBy(() => loteProdutoAlias.Nome).Asc;

            // The returned builder is ignored because QueryOver adds each restriction to the same
            // query object. These conditional calls therefore extend query in place, and they add
            // to the WHERE clause without disturbing the ordering set above.
            if(!string.IsNullOrEmpty(filtros.Filial))
                query.Where(() => filialAlias.Codigo == filtros.Filial);

            // Compared on the lot's product, not on the order item's product joined as
            // produtoAlias.
            if (!string.IsNullOrEmpty(filtros.CodigoProduto))
                query.Where(() => loteProdutoAlias.Produto.Codigo == filtros.CodigoProduto);

            // AliasToBean copies each column to the contract property of the same alias, so every
            // WithAlias must name a settable property. Quantidade is not the reservation: it is
            // the total shipped on the lot, summed by a correlated subquery on branch code,
            // internal lot and product code. Reservado carries the item's reservation. For
            // example, a lot with shipments of 30 and 20 shows Quantidade 50 on every reserved row
            // of that lot.
            return query.SelectList(s => s
                    .Select(() => filialItemPedidoAlias.Codigo).WithAlias(() => contract.Filial)
                    .Select(() => filialRetiradaItemPedidoAlias.Codigo).WithAlias(() => contract.FilialRetirada)
                    .Select(() => filialTransferenciaItemPedidoAlias.Codigo).WithAlias(() => contract.FilialTransferencia)
                    .Select(() => vendedorAlias.Nome).WithAlias(() => contract.Vendedor)
                    .Select(() => pedidoAlias.Numero).WithAlias(() => contract.Pedido)
                    .Select(() => loteProdutoAlias.Nome).WithAlias(() => contract.Lote)
                    .SelectSubQuery(QueryOver.Of(() => saidaLoteProdutoAliasSum)
                    .JoinAlias(() => saidaLoteProdutoAliasSum.Filial, () => filialSaidaLoteAliasSum)
                    .Where(() => filialSaidaLoteAliasSum.Codigo == filialAlias.Codigo)
                    .Where(() => saidaLoteProdutoAliasSum.LoteInterno == loteProdutoAlias.LoteInterno)
                    .Where(() => saidaLoteProdutoAliasSum.Produto.Codigo == loteProdutoAlias.Produto.Codigo)
                    .Select(Projections.Sum(() => saidaLoteProdutoAliasSum.Quantidade)))
                    .WithAlias(() => contract.Quantidade)
                    .Select(() => estoqueAlias.QuantidadeMinimaVenda).WithAlias(() => contract.QuantidadeMinimaVendaEstoque)
                    .Select(() => produtoAlias.QuantidadeMinimaVenda).WithAlias(() => contract.QuantidadeMinimaVendaProduto)
                    .Select(() => reservaLoteProdutoAlias.Quantidade).WithAlias(() => contract.Reservado)
                    .Select(() => pedidoAlias.Situacao).WithAlias(() => contract.Situacao)
                )
                .TransformUsing(Transformers.AliasToBean<LoteReservadoProdutoConsultaContract>())
                .Page<LoteReservadoProdutoConsultaContract, ItemPedido>(new PageMessage { ActualPage = filtros.NumeroPagina, PageSize = filtros.TamanhoPagina }, null);
        }

        /// <summary>
        /// Builds the summary for the lot listing. Each total runs its own query with the same
        /// filters.
        /// </summary>
        public TotaisLotesProdutoConsultaContract ObterTotais(FiltrosListarLotesProdutoConsultaContract filtros )
        {
            // The object initializer runs the three queries in written order: blocked, reserved,
            // shipped. Each helper reads the logged-in user again, so the three figures come from
            // separate reads with the same filters.
            return new TotaisLotesProdutoConsultaContract
            {
                QuantidadeBloqueadoVenda = ObterTotalBloqueado(filtros),
                QuantidadeReservaLote = ObterTotalReserva(filtros),
                QuantidadeSaidaLote = ObterTotalSaida(filtros)
            };
        }

        /// <summary>
        /// Builds the summary for the reserved-lot listing. Each figure runs its own query, so five
        /// round trips are made per call.
        /// </summary>
        public TotaisLotesReservadosProdutoConsultaContract ObterTotaisReservaConsulta(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            // The five figures do not all come from the same row set. The lot count, both box
            // totals and the reserve total use the exists-subquery shape of ListarLotesReservados.
            // ObterTotalSaidaLoteReservado instead left-joins the lot's shipments and has no
            // exists subquery.
            return new TotaisLotesReservadosProdutoConsultaContract
            {
                QuantidadeLotes = ObterQuantidadeLotesReservado(filtros),
                QuantidadeSaidaLote = ObterTotalSaidaLoteReservado(filtros),
                QuantidadeCaixasSaidaLote = QuantidadeCaixasSaidaLote(filtros),
                QuantidadeReservaLote = ObterTotalReservaLoteReservado(filtros),
                QuantidadeCaixasReservaLote = ObterTotalCaixasReservaLoteReservado(filtros)
            };
        }

        #region Auxiliares

        /// <summary>
        /// Counts the distinct reserved lot names using the same joins and filters as
        /// ListarLotesReservados, without ordering.
        /// </summary>
        private Int32 ObterQuantidadeLotesReservado(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            // Every helper repeats this user lookup and branch parsing, so any change to how
            // authorized branches are read must be made in each method.
            Usuario usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();

            var filiaisIds = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            // The aliases mirror ListarLotesReservados, including joins whose values are never
            // projected here. Those joins still act as inner joins and drop rows, which keeps the
            // rows being counted aligned with the listing.
            ItemPedido itemPedidoAlias = null;
            Pedido pedidoAlias = null;
            Entidades.Vendedor.Vendedor vendedorAlias = null;
            GalraRo.Entidades.Produto.Produto produtoAlias = null;
            LoteProduto loteProdutoAlias = null;
            ReservaLoteProduto reservaLoteProdutoAlias = null;
            SaidaLoteProduto saidaLoteProdutoAlias = null;
            EstoqueProdutoFilial estoqueAlias = null;
            Filial filialAlias = null;
            Filial filialSaidaLoteAlias = null;
            Filial filialItemPedidoAlias = null;
            Filial filialRetiradaItemPedidoAlias = null;
            Filial filialTransferenciaItemPedidoAlias = null;

            var query = this.Session.QueryOver(() => itemPedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Pedido, () => pedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Produto, () => produtoAlias)
                .JoinAlias(() => itemPedidoAlias.ReservaLote, () => reservaLoteProdutoAlias)
                .JoinAlias(() => pedidoAlias.Vendedor, () => vendedorAlias)
                .JoinAlias(() => reservaLoteProdutoAlias.LoteProduto, () => loteProdutoAlias)
                .JoinAlias(() => reservaLoteProdutoAlias.Estoque, () => estoqueAlias)
                .JoinAlias(() => loteProdutoAlias.Filial, () => filialAlias)
                .JoinAlias(() => itemPedidoAlias.Filial, () => filialItemPedidoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialRetirada, () => filialRetiradaItemPedidoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialTransferencia, () => filialTransferenciaItemPedidoAlias)
                .Where(() => itemPedidoAlias.SituacaoFaturamento == SituacaoDeFaturamento.NaoFaturado)
                .WithSubquery
                    .WhereExists(QueryOver.Of(() => saidaLoteProdutoAlias)
                        .JoinAlias(() => saidaLoteProdutoAlias.Filial, () => filialSaidaLoteAlias)
                        .Where(() => filialSaidaLoteAlias.Codigo == filialAlias.Codigo)
                        .Where(() => saidaLoteProdutoAlias.LoteInterno == loteProdutoAlias.LoteInterno)
                        .Where(() => saidaLoteProdutoAlias.Produto.Codigo == loteProdutoAlias.Produto.Codigo)
                        .Select(Projections.Property(() => saidaLoteProdutoAlias.Codigo)))
                .WhereRestrictionOn(() => filialAlias.Oid).IsInG(filiaisIds)
                .Where(() => reservaLoteProdutoAlias.Quantidade > 0);

            // An empty filter adds no condition. A branch code outside the user's authorized
            // branches yields a count of 0, because both restrictions must hold.
            if (!string.IsNullOrEmpty(filtros.Filial))
                query.Where(() => filialAlias.Codigo == filtros.Filial);

            if (!string.IsNullOrEmpty(filtros.CodigoProduto))
                query.Where(() => loteProdutoAlias.Produto.Codigo == filtros.CodigoProduto);

            // Lots are counted by distinct name, not by row. One lot reserved by several order
            // items counts once, and two lots sharing a name in different branches also count
            // once.
            return query.Select(Projections.CountDistinct(() => loteProdutoAlias.Nome)).SingleOrDefault<Int32>();
        }

        /// <summary>
        /// Sums over the join from lot to shipment, so each shipment row of a blocked lot counts
        /// once. Lots with no shipments drop out of the inner join and add nothing.
        /// </summary>
        public Double ObterTotalBloqueado(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            Usuario usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();

            var filiaisIds = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            LoteProduto loteProdutoAlias = null;
            Filial filialAlias = null;
            SaidaLoteProduto saidaAlias = null;

            // Blocked quantity is the sum of updated shipments (Atualizado == 1) on lots in the
            // Bloqueado situation, in the branches the user may see, as in ObterTotalReserva and
            // ObterTotalSaida.
            var query = this.Session.QueryOver(() => loteProdutoAlias)
                .JoinAlias(() => loteProdutoAlias.Filial, () => filialAlias)
                .JoinAlias(() => loteProdutoAlias.Saidas, () => saidaAlias)
                .Where(() => saidaAlias.Atualizado == 1)
                .WhereRestrictionOn(() => filialAlias.Oid).IsInG(filiaisIds)
                .Where(() => loteProdutoAlias.Situacao == SituacaoLote.Bloqueado);

            // Optional narrowing inside the authorized branches, as in the listing.
            if (!string.IsNullOrEmpty(filtros.Filial))
                query.Where(() => filialAlias.Codigo == filtros.Filial);

            if (!string.IsNullOrEmpty(filtros.CodigoProduto))
                query.Where(() => loteProdutoAlias.Produto.Codigo == filtros.CodigoProduto);

            // SingleOrDefault<double> gives 0 when the sum is null because no rows matched, so the
            // totals contract receives 0 rather than null.
            return query.Select(Projections.Sum(() => saidaAlias.Quantidade)).SingleOrDefault<double>();
        }

        /// <summary>
        /// Gives the box total for reserved quantities on the rows that ListarLotesReservados
        /// shows. The whole calculation is one aggregate computed in SQL.
        /// </summary>
        public Double ObterTotalCaixasReservaLoteReservado(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            Usuario usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();

            var filiaisIds = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            ItemPedido itemPedidoAlias = null;
            Pedido pedidoAlias = null;
            Entidades.Vendedor.Vendedor vendedorAlias = null;
            GalraRo.Entidades.Produto.Produto produtoAlias = null;
            LoteProduto loteProdutoAlias = null;
            ReservaLoteProduto reservaLoteProdutoAlias = null;
            SaidaLoteProduto saidaLoteProdutoAlias = null;
            EstoqueProdutoFilial estoqueAlias = null;
            Filial filialAlias = null;
            Filial filialSaidaLoteAlias = null;
            Filial filialItemPedidoAlias = null;
            Filial filialRetiradaItemPedidoAlias = null;
            Filial filialTransferenciaItemPedidoAlias = null;

            // Keeps the stock join from the listing, because the box formula reads the stock
            // minimum sale quantity through estoqueAlias.
            var query = this.Session.QueryOver(() => itemPedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Pedido, () => pedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Produto, () => produtoAlias)
                .JoinAlias(() => itemPedidoAlias.ReservaLote, () => reservaLoteProdutoAlias)
                .JoinAlias(() => pedidoAlias.Vendedor, () => vendedorAlias)
                .JoinAlias(() => reservaLoteProdutoAlias.LoteProduto, () => loteProdutoAlias)
                .JoinAlias(() => reservaLoteProdutoAlias.Estoque, () => estoqueAlias)
                .JoinAlias(() => loteProdutoAlias.Filial, () => filialAlias)
                .JoinAlias(() => itemPedidoAlias.Filial, () => filialItemPedidoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialRetirada, () => filialRetiradaItemPedidoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialTransferencia, () => filialTransferenciaItemPedidoAlias)
                .Where(() => itemPedidoAlias.SituacaoFaturamento == SituacaoDeFaturamento.NaoFaturado)
                .WithSubquery
                    .WhereExists(QueryOver.Of(() => saidaLoteProdutoAlias)
                        .JoinAlias(() => saidaLoteProdutoAlias.Filial, () => filialSaidaLoteAlias)
                        .Where(() => filialSaidaLoteAlias.Codigo == filialAlias.Codigo)
                        .Where(() => saidaLoteProdutoAlias.LoteInterno == loteProdutoAlias.LoteInterno)
                        .Where(() => saidaLoteProdutoAlias.Produto.Codigo == loteProdutoAlias.Produto.Codigo)
                        .Select(Projections.Property(() => saidaLoteProdutoAlias.Codigo)))
                .WhereRestrictionOn(() => filialAlias.Oid).IsInG(filiaisIds)
                .Where(() => reservaLoteProdutoAlias.Quantidade > 0);

            // Worked through the box sum below: a reservation of 24 with a stock minimum of 6 adds
            // 4 boxes. With a stock minimum of 0 and a product minimum of 10, it adds 2.4, since
            // no rounding is applied. With both minimums at 0, 24 / 24 adds 1.
            if (!string.IsNullOrEmpty(filtros.Filial))
                query.Where(() => filialAlias.Codigo == filtros.Filial);

            if (!string.IsNullOrEmpty(filtros.CodigoProduto))
                query.Where(() => loteProdutoAlias.Produto.Codigo == filtros.CodigoProduto);

            // Boxes are summed in SQL with the same precedence as in QuantidadeCaixasSaidaLote.
            // Each reserved quantity is divided by the stock minimum sale quantity if it is above
            // zero, else by the product minimum, else by the quantity itself. The final "else 1"
            // only applies when all three are zero or below, so the divisor is never zero.
            // {alias0}, {alias1} and {alias2} map in order to the three projections passed after
            // the type. Reordering them changes which value is divided.
            return query.Select(new AliasSqlProjection("sum({alias0} / (case \r\n" +
                                                                       "   when {alias1} > 0 then {alias1} \r\n" +
                                                                       "   when {alias2} > 0 then {alias2}\r\n" +
                                                                       "   when {alias0} > 0 then {alias0}\r\n" +
                                                                       "   else 1 end))", "Caixas", NHibernateUtil.Double,
                                                                        Projections.Property(() => reservaLoteProdutoAlias.Quantidade),
                                                                        Projections.Property(() => estoqueAlias.QuantidadeMinimaVenda),
                                                                        Projections.Property(() =>produtoAlias.QuantidadeMinimaVenda))).SingleOrDefault<Double>();
                }

        /// <summary>
        /// Sums reservation quantities over the join from lot to reservation, for lots in the
        /// Liberado situation only. It applies no billing, shipment or positive-quantity filter.
        /// For example, reservations of 10 and 5 on a released lot and 8 on a blocked lot give 15.
        /// </summary>
        public Double ObterTotalReserva(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            Usuario usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();

            var filiaisIds = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            LoteProduto loteProdutoAlias = null;
            Filial filialAlias = null;
            ReservaLoteProduto reservaAlias = null;

            // The inner join to Reservas drops released lots that have no reservations. They would
            // add nothing to the sum anyway.
            var query = this.Session.QueryOver(() => loteProdutoAlias)
                .JoinAlias(() => loteProdutoAlias.Filial, () => filialAlias)
                .JoinAlias(() => loteProdutoAlias.Reservas, () => reservaAlias)
                .WhereRestrictionOn(() => filialAlias.Oid).IsInG(filiaisIds)
                .Where(() => loteProdutoAlias.Situacao == SituacaoLote.Liberado);

            if (!string.IsNullOrEmpty(filtros.Filial))
                query.Where(() => filialAlias.Codigo == filtros.Filial);

            if (!string.IsNullOrEmpty(filtros.CodigoProduto))
                query.Where(() => loteProdutoAlias.Produto.Codigo == filtros.CodigoProduto);

            return query.Select(Projections.Sum(() => reservaAlias.Quantidade)).SingleOrDefault<double>();
        }

        /// <summary>
        /// The reserve total for the reserved-lot summary. Unlike ObterTotalReserva, it ignores the
        /// lot's situation and counts only unbilled items with positive reservations on lots that
        /// have matching shipments.
        /// </summary>
        public Double ObterTotalReservaLoteReservado(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            Usuario usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();

            var filiaisIds = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            // This query declares no stock alias and omits the Estoque join, so items here are not
            // required to have a stock record, unlike in the listing and the two box totals.
            ItemPedido itemPedidoAlias = null;
            Pedido pedidoAlias = null;
            Entidades.Vendedor.Vendedor vendedorAlias = null;
            GalraRo.Entidades.Produto.Produto produtoAlias = null;
            LoteProduto loteProdutoAlias = null;
            ReservaLoteProduto reservaLoteProdutoAlias = null;
            SaidaLoteProduto saidaLoteProdutoAlias = null;
            Filial filialAlias = null;
            Filial filialSaidaLoteAlias = null;
            Filial filialItemPedidoAlias = null;
            Filial filialRetiradaItemPedidoAlias = null;
            Filial filialTransferenciaItemPedidoAlias = null;

            var query = this.Session.QueryOver(() => itemPedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Pedido, () => pedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Produto, () => produtoAlias)
                .JoinAlias(() => itemPedidoAlias.ReservaLote, () => reservaLoteProdutoAlias)
                .JoinAlias(() => pedidoAlias.Vendedor, () => vendedorAlias)
                .JoinAlias(() => reservaLoteProdutoAlias.LoteProduto, () => loteProdutoAlias)
                .JoinAlias(() => loteProdutoAlias.Filial, () => filialAlias)
                .JoinAlias(() => itemPedidoAlias.Filial, () => filialItemPedidoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialRetirada, () => filialRetiradaItemPedidoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialTransferencia, () => filialTransferenciaItemPedidoAlias)
                .Where(() => itemPedidoAlias.SituacaoFaturamento == SituacaoDeFaturamento.NaoFaturado)
                .WithSubquery
                    .WhereExists(QueryOver.Of(() => saidaLoteProdutoAlias)
                        .JoinAlias(() => saidaLoteProdutoAlias.Filial, () => filialSaidaLoteAlias)
                        .Where(() => filialSaidaLoteAlias.Codigo == filialAlias.Codigo)
                        .Where(() => saidaLoteProdutoAlias.LoteInterno == loteProdutoAlias.LoteInterno)
                        .Where(() => saidaLoteProdutoAlias.Produto.Codigo == loteProdutoAlias.Produto.Codigo)
                        .Select(Projections.Property(() => saidaLoteProdutoAlias.Codigo)))
                .WhereRestrictionOn(() => filialAlias.Oid).IsInG(filiaisIds)
                .Where(() => reservaLoteProdutoAlias.Quantidade > 0);

            // The same optional branch and product filters as the listing, so this total follows
            // whatever the user has filtered on screen.
            if (!string.IsNullOrEmpty(filtros.Filial))
                query.Where(() => filialAlias.Codigo == filtros.Filial);

            if (!string.IsNullOrEmpty(filtros.CodigoProduto))
                query.Where(() => loteProdutoAlias.Produto.Codigo == filtros.CodigoProduto);

            // Sums reserved quantity per unbilled order item, on lots with shipments, as the
            // reserved listing shows them. Reservations of zero or less are already excluded by
            // the filter above.
            return query.Select(Projections.Sum(() => reservaLoteProdutoAlias.Quantidade)).SingleOrDefault<double>();
        }

        /// <summary>
        /// Sums every updated shipment (Atualizado == 1) in the user's branches, whatever the lot's
        /// situation. It therefore includes the blocked shipments that ObterTotalBloqueado also
        /// totals. For example, updated shipments of 40 on a blocked lot and 60 on a released lot
        /// give 100 here and 40 from ObterTotalBloqueado.
        /// </summary>
        public Double ObterTotalSaida(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            Usuario usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();

            var filiaisIds = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            LoteProduto loteProdutoAlias = null;
            Filial filialAlias = null;
            SaidaLoteProduto saidaAlias = null;

            // No filter on lot situation or reservation. The only conditions are the updated flag
            // and the branch restriction, plus the optional filters.
            var query = this.Session.QueryOver(() => loteProdutoAlias)
                .JoinAlias(() => loteProdutoAlias.Filial, () => filialAlias)
                .JoinAlias(() => loteProdutoAlias.Saidas, () => saidaAlias)
                .WhereRestrictionOn(() => filialAlias.Oid).IsInG(filiaisIds)
                .Where(() => saidaAlias.Atualizado == 1);

            if (!string.IsNullOrEmpty(filtros.Filial))
                query.Where(() => filialAlias.Codigo == filtros.Filial);

            if (!string.IsNullOrEmpty(filtros.CodigoProduto))
                query.Where(() => loteProdutoAlias.Produto.Codigo == filtros.CodigoProduto);

            return query.Select(Projections.Sum(() => saidaAlias.Quantidade)).SingleOrDefault<double>();
        }

        /// <summary>
        /// Sums shipment quantities for the lots reached by unbilled items with positive
        /// reservations. It left-joins the lot's shipments, so a lot without shipments yields a
        /// null quantity, which SUM ignores. It filters neither on Atualizado nor on the shipment's
        /// branch. Each shipment is summed once per order-item row joined to its lot; a lot with
        /// shipments of 30 and 20, reserved by two items, contributes 100.
        /// </summary>
        public Double ObterTotalSaidaLoteReservado(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            Usuario usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();

            var filiaisIds = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            // filialItemPedidoAlias is an inner join here, so items without a Filial are excluded,
            // while the listing keeps them through a left outer join.
            ItemPedido itemPedidoAlias = null;
            Pedido pedidoAlias = null;
            Entidades.Vendedor.Vendedor vendedorAlias = null;
            GalraRo.Entidades.Produto.Produto produtoAlias = null;
            LoteProduto loteProdutoAlias = null;
            ReservaLoteProduto reservaLoteProdutoAlias = null;
            SaidaLoteProduto saidaLoteProdutoAlias = null;
            Filial filialAlias = null;
            Filial filialItemPedidoAlias = null;
            Filial filialRetiradaItemPedidoAlias = null;
            Filial filialTransferenciaItemPedidoAlias = null;

            // The join to Saidas puts one row in the result for every pair of order item and
            // shipment on the lot. That pairing is why each shipment is added once per reserving
            // item.
            var query = this.Session.QueryOver(() => itemPedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Pedido, () => pedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Produto, () => produtoAlias)
                .JoinAlias(() => itemPedidoAlias.ReservaLote, () => reservaLoteProdutoAlias)
                .JoinAlias(() => pedidoAlias.Vendedor, () => vendedorAlias)
                .JoinAlias(() => reservaLoteProdutoAlias.LoteProduto, () => loteProdutoAlias)
                .JoinAlias(() => loteProdutoAlias.Filial, () => filialAlias)
                .JoinAlias(() => itemPedidoAlias.Filial, () => filialItemPedidoAlias)
                .JoinAlias(() => loteProdutoAlias.Saidas, () => saidaLoteProdutoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialRetirada, () => filialRetiradaItemPedidoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialTransferencia, () => filialTransferenciaItemPedidoAlias)
                .Where(() => itemPedidoAlias.SituacaoFaturamento == SituacaoDeFaturamento.NaoFaturado)
                .WhereRestrictionOn(() => filialAlias.Oid).IsInG(filiaisIds)
                .Where(() => reservaLoteProdutoAlias.Quantidade > 0);

            if (!string.IsNullOrEmpty(filtros.Filial))
                query.Where(() => filialAlias.Codigo == filtros.Filial);

            if (!string.IsNullOrEmpty(filtros.CodigoProduto))
                query.Where(() => loteProdutoAlias.Produto.Codigo == filtros.CodigoProduto);

            // SingleOrDefault<double> turns a null sum into 0, as in the other totals.
            return query.Select(Projections.Sum(() => saidaLoteProdutoAlias.Quantidade)).SingleOrDefault<double>();
        }

        /// <summary>
        /// Returns the box total of shipped quantity per reserved row. The per-row division is done
        /// in memory because the subquery result cannot be fed into the SQL template used for
        /// reserved boxes.
        /// </summary>
        public Double QuantidadeCaixasSaidaLote(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            // The same user lookup and branch parsing as the other helpers. Any change there must
            // be repeated here.
            Usuario usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();

            var filiaisIds = usuario.FiliaisAutorizadas.Split(',').Select(f => f.ToInt32());

            // The joins and filters match ListarLotesReservados exactly, so the box total is
            // computed over the same rows the reserved listing pages through.
            ItemPedido itemPedidoAlias = null;
            Pedido pedidoAlias = null;
            Entidades.Vendedor.Vendedor vendedorAlias = null;
            GalraRo.Entidades.Produto.Produto produtoAlias = null;
            LoteProduto loteProdutoAlias = null;
            ReservaLoteProduto reservaLoteProdutoAlias = null;
            SaidaLoteProduto saidaLoteProdutoAlias = null;
            EstoqueProdutoFilial estoqueAlias = null;
            Filial filialAlias = null;
            Filial filialSaidaLoteAlias = null;
            Filial filialItemPedidoAlias = null;
            Filial filialRetiradaItemPedidoAlias = null;
            Filial filialTransferenciaItemPedidoAlias = null;

            SaidaLoteProduto saidaLoteProdutoAliasSum = null;
            Filial filialSaidaLoteAliasSum = null;

            // Stays null and only names the aliases. The result is read by position from object
            // arrays, not through AliasToBean.
            LoteReservadoProdutoConsultaContract contract = null;

            // The ordering copied from the listing has no effect on the summed result. It only
            // changes the order in which rows arrive in memory.
            var query = this.Session.QueryOver(() => itemPedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Pedido, () => pedidoAlias)
                .JoinAlias(() => itemPedidoAlias.Produto, () => produtoAlias)
                .JoinAlias(() => itemPedidoAlias.ReservaLote, () => reservaLoteProdutoAlias)
                .JoinAlias(() => pedidoAlias.Vendedor, () => vendedorAlias)
                .JoinAlias(() => reservaLoteProdutoAlias.LoteProduto, () => loteProdutoAlias)
                .JoinAlias(() => reservaLoteProdutoAlias.Estoque, () => estoqueAlias)
                .JoinAlias(() => loteProdutoAlias.Filial, () => filialAlias)
                .JoinAlias(() => itemPedidoAlias.Filial, () => filialItemPedidoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialRetirada, () => filialRetiradaItemPedidoAlias, JoinType.LeftOuterJoin)
                .JoinAlias(() => itemPedidoAlias.FilialTransferencia, () => filialTransferenciaItemPedidoAlias)
                .Where(() => itemPedidoAlias.SituacaoFaturamento == SituacaoDeFaturamento.NaoFaturado)
                .WithSubquery
                    .WhereExists(QueryOver.Of(() => saidaLoteProdutoAlias)
                        .JoinAlias(() => saidaLoteProdutoAlias.Filial, () => filialSaidaLoteAlias)
                        .Where(() => filialSaidaLoteAlias.Codigo == filialAlias.Codigo)
                        .Where(() => saidaLoteProdutoAlias.LoteInterno == loteProdutoAlias.LoteInterno)
                        .Where(() => saidaLoteProdutoAlias.Produto.Codigo == loteProdutoAlias.Produto.Codigo)
                        .Select(Projections.Property(() => saidaLoteProdutoAlias.Codigo)))
                .WhereRestrictionOn(() => filialAlias.Oid).IsInG(filiaisIds)
                .Where(() => reservaLoteProdutoAlias.Quantidade > 0)
                .OrderBy(() => pedidoAlias.Numero).Asc
                .OrderBy(() => reservaLoteProdutoAlias.Filial).Asc
                .OrderBy(() => loteProdutoAlias.Nome).Asc;

            if (!string.IsNullOrEmpty(filtros.Filial))
                query.Where(() => filialAlias.Codigo == filtros.Filial);

            // Filters are applied before the projection, so the in-memory sum below covers only
            // the filtered rows.
            if (!string.IsNullOrEmpty(filtros.CodigoProduto))
                query.Where(() => loteProdutoAlias.Produto.Codigo == filtros.CodigoProduto);

            // Only the shipped sum and the two minimums are projected, and the row is read by
            // position, so this order must match the indexes used below.
            IList<Object> lista = query.SelectList(s => s
                    .SelectSubQuery(QueryOver.Of(() => saidaLoteProdutoAliasSum)
                    .JoinAlias(() => saidaLoteProdutoAliasSum.Filial, () => filialSaidaLoteAliasSum)
                    .Where(() => filialSaidaLoteAliasSum.Codigo == filialAlias.Codigo)
                    .Where(() => saidaLoteProdutoAliasSum.LoteInterno == loteProdutoAlias.LoteInterno)
                    .Where(() => saidaLoteProdutoAliasSum.Produto.Codigo == loteProdutoAlias.Produto.Codigo)
                    .Select(Projections.Sum(() => saidaLoteProdutoAliasSum.Quantidade)))
                    .WithAlias(() => contract.Quantidade)
                    .Select(() => estoqueAlias.QuantidadeMinimaVenda).WithAlias(() => contract.QuantidadeMinimaVendaEstoque)
                    .Select(() => produtoAlias.QuantidadeMinimaVenda).WithAlias(() => contract.QuantidadeMinimaVendaProduto)
                )
                .List<Object>();

            // Each row gives the summed shipped quantity, the stock minimum sale quantity and the
            // product minimum sale quantity, in that order. The shipped quantity is divided by the
            // first of the two minimums that is above zero, else by itself. For example, 120
            // shipped with a stock minimum of 0 and a product minimum of 12 gives 10 boxes. With
            // both minimums at 0 and 7 shipped, 7 / 7 gives 1 box. An empty result returns 0.
            return lista != null && lista.Any() ? lista.Cast<Object[]>().Sum(v => v[0].ToDouble() / (v[1].ToDouble() > 0 ? v[1].ToDouble() : v[2].ToDouble() > 0 ? v[2].ToDouble() : v[0].ToDouble())) : 0;
        }

        #endregion
    }
    #endregion
}
