/*
 * Repository contract for LoteProduto entities in which each of the four calls takes the same
 * FiltrosListarLotesProdutoConsultaContract: two return paged lots, plain or reserved, and two
 * return totals contracts.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Produto.Contratos.Lote;
using GalraRo.Data.Pagging;

namespace GalraRo.Repositorios.Produto.Lote
{
    [ObjectMap("LoteProdutoRepository")]
    public interface ILoteProdutoRepository : IRepositoryBase<LoteProduto>
    {
        PageMessage<LoteProduto> Listar(FiltrosListarLotesProdutoConsultaContract filtros);
        PageMessage<LoteReservadoProdutoConsultaContract> ListarLotesReservados(FiltrosListarLotesProdutoConsultaContract filtros);
        /// <summary>
        /// Totals come back as a separate contract, so a page and its totals are fetched with two
        /// calls using the same filter.
        /// </summary>
        TotaisLotesProdutoConsultaContract ObterTotais(FiltrosListarLotesProdutoConsultaContract filtros);
        TotaisLotesReservadosProdutoConsultaContract ObterTotaisReservaConsulta(FiltrosListarLotesProdutoConsultaContract filtros);
    }
}
