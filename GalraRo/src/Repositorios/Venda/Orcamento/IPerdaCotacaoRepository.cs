/*
 * Extends IRepositoryBase for PerdaCotacao with a paged filtered listing, a list per Pedido
 * number, and two Obter overloads.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Venda.Contratos.CotacoesPerdidas;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("PerdaCotacaoRepository")]
    public interface IPerdaCotacaoRepository : IRepositoryBase<PerdaCotacao>
    {
        PageMessage<PerdaCotacao> Listar(FiltrosCotacaoPerdidaContract filtrosCotacaoPerdidaContract);

        IList<PerdaCotacao> ListarPorPedido(int numeroPedido);

        PerdaCotacao Obter(int codigoCotacao);

        /// <summary>
        /// Composite lookup by filial, pedido number, client and product code, as opposed to the
        /// single codigoCotacao overload.
        /// </summary>
        PerdaCotacao Obter(string codigoFilial, int numeroPedido, int codigoCliente, string codigoProduto);
    }
}
