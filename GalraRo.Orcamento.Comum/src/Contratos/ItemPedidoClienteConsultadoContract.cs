/*
 * Holds two order summaries, one for a customer order and one for a supplier order, each with
 * order number, name, undelivered quantity and dates.
 */
using System;

namespace GalraRo.Orcamento.Comum.Contratos
{

    public class PedidoClienteContract
    {
        public int CodigoCliente { get; set; }
        /// <summary>
        /// Customer order dates are strings, while supplier order dates below are non-nullable
        /// DateTime and default to DateTime.MinValue when never set.
        /// </summary>
        public string DataPedido { get; set; }

        public string DataPrevisaoEntrega { get; set; }
        public string Filial { get; set; }
        public string FilialRetirada { get; set; }
        public int QuantidadeNaoEntregue { get; set; }
        public string Nome { get; set; }
        public int NumeroPedido { get; set; }
        public string RazaoSocialCliente { get; set; }
        public string Situacao { get; set; }
        public string Vendedor { get; set; }
    }


    public class PedidoFornecedorContract
    {
        public int CodigoFornecedor { get; set; }
        public DateTime DataPedido { get; set; }

        public DateTime DataPrevisaoRecebimento { get; set; }
        public int QuantidadeNaoEntregue { get; set; }
        public string Nome { get; set; }
        public int NumeroPedido { get; set; }
        public int CodigoOutroOrcamento { get; set; }
        public int PedidoCompraOrcamento { get; set; }
    }
}
