/*
 * One row of a supplier-order query, returned in pages by ConsultarPedidoFornecedor.
 */
using GalraRo.Core;
using System;

namespace GalraRo.Fornecedor.Contratos
{
    public class PedidoFornecedorContract : ContractBase
    {
        public int CodigoFornecedor { get; set; }

        public int CodigoOutroOrcamento { get; set; }

        public DateTime DataPedido { get; set; }

        /// <summary>
        /// This date is nullable, so an order may have no expected receipt date.
        /// </summary>
        public DateTime? DataPrevisaoRecebimento { get; set; }

        public string Nome { get; set; }

        public int NumeroPedido { get; set; }

        public int PedidoCompraOrcamento { get; set; }

        /// <summary>
        /// The quantity is a double, so it can hold fractional amounts.
        /// </summary>
        public double QuantidadeNaoEntregue { get; set; }

    }
}
