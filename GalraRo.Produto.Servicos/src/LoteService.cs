/*
 * Lists a product's lots and its reserved lots as paged results, each inside a read-only
 * transaction. Both methods fetch one page of entities from the lot repository and throw
 * RegisterNotFoundException when the page is null or empty. The contract they build combines the
 * transformed page, totals from a second repository query over the same filters, and sums computed
 * in memory over just the current page.
 */
using System.Linq;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Produto.Contratos.Lote;
using GalraRo.Spring.Data;
using Spring.Transaction.Interceptor;

namespace GalraRo.Produto.Servicos
{
    public class LoteService : ILoteService
    {
        [Transaction(ReadOnly = true)]
        public ListarLotesProdutoContract ListarLotesProduto(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            var lotes = DomainBaseNoRules<Entidades.Produto.Lote.LoteProduto, Repositorios.Produto.Lote.ILoteProdutoRepository>.Repository.Listar(filtros);
            if (lotes == null || !lotes.HasEntities)
                throw new RegisterNotFoundException();
            // The fields ending in Pagina sum only the rows of this page, while Totais comes from
            // a separate query. For example, a page with rows of 10 and 5 outgoing units gives
            // QuantidadeSaidaLotePagina 15, whatever Totais holds.
            return new ListarLotesProdutoContract
            {
                Lotes = lotes.Transform<Data.Pagging.PageMessage<LoteProdutoConsultaContract>>(),
                Totais = DomainBaseNoRules<Entidades.Produto.Lote.LoteProduto, Repositorios.Produto.Lote.ILoteProdutoRepository>.Repository.ObterTotais(filtros),
                QuantidadeSaidaLotePagina = lotes.Entities.Sum(i => i.QuantidadeSaidaLote),
                QuantidadeReservaLotePagina = lotes.Entities.Sum(i => i.QuantidadeReservaLote),
                QuantidadeDisponivelVendaPagina = lotes.Entities.Sum(i => i.QuantidadeDisponivelVenda),
                QuantidadeBloqueadoVendaPagina = lotes.Entities.Sum(i => i.QuantidadeBloqueadoVenda)
            };
        }

        [Transaction(ReadOnly = true)]
        public ListarLotesReservadosProdutoContract ListarLotesReservados(FiltrosListarLotesProdutoConsultaContract filtros)
        {
            var lotes = DomainBaseNoRules<Entidades.Produto.Lote.LoteProduto, Repositorios.Produto.Lote.ILoteProdutoRepository>.Repository.ListarLotesReservados(filtros);
            if (lotes == null || !lotes.HasEntities)
                throw new RegisterNotFoundException();

            // Collects the page's lot codes, skipping a code already collected, so
            // QuantidadeLotesPagina counts lots rather than rows; rows with lots A, A and B give
            // 2.
            var _lotes = new System.Collections.Generic.List<string>();

            foreach (Contratos.Lote.LoteReservadoProdutoConsultaContract lote in lotes.Entities)
            {
                string _lote = _lotes.FirstOrDefault(i => i == lote.Lote);
                if (string.IsNullOrEmpty(_lote))
                    _lotes.Add(lote.Lote);
            }

            // Units and boxes are summed separately for outgoing and reserved amounts, over this
            // page only.
            ListarLotesReservadosProdutoContract result = new ListarLotesReservadosProdutoContract
            {
                Lotes = lotes.Transform<Data.Pagging.PageMessage<LoteReservadoProdutoConsultaContract>>(),
                Totais = DomainBaseNoRules<Entidades.Produto.Lote.LoteProduto, Repositorios.Produto.Lote.ILoteProdutoRepository>.Repository.ObterTotaisReservaConsulta(filtros),
                QuantidadeLotesPagina = _lotes.Count,
                QuantidadeSaidaLotePagina = lotes.Entities.Sum(i => i.Quantidade),
                QuantidadeCaixasSaidaLotePagina = lotes.Entities.Sum(i => i.Caixas),
                QuantidadeReservaLotePagina = lotes.Entities.Sum(i => i.Reservado),
                QuantidadeCaixasReservaLotePagina = lotes.Entities.Sum(i => i.CaixasReservado),
            };
            return result;
        }
    }
}
