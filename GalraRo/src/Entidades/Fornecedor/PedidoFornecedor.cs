/*
 * Supplier purchase-order record filled from JSON by Newtonsoft keys, with order, expected receipt
 * and undelivered quantity; its base class is typed with the product repository and product rules.
 */
using System;
using GalraRo.Regras.Produto;
using GalraRo.Repositorios.Produto;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
namespace GalraRo.Entidades.Fornecedor
{
    public class PedidoFornecedor : DomainBase<PedidoFornecedor, IProdutoRepository, IProdutoRules>
    {
        [JsonProperty("codfor")]
        public int CodigoFornecedor { get; set; }

        [JsonProperty("outroorcamento")]
        public int CodigoOutroOrcamento { get; set; }

        [JsonProperty("dtpedido")]
        public DateTime DataPedido { get; set; }

        /// <summary>
        /// This property is nullable, so a null or absent "dtprevrec" leaves no expected receipt
        /// date. DataPedido is not nullable and stays DateTime.MinValue when its key is absent.
        /// </summary>
        [JsonProperty("dtprevrec")]
        public DateTime? DataPrevisaoRecebimento { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("numped")]
        public int NumeroPedido { get; set; }

        [JsonProperty("pedidoCompraOrcamento")]
        public int PedidoCompraOrcamento { get; set; }

        /// <summary>
        /// The undelivered quantity is a double, so fractional quantities are kept.
        /// </summary>
        [JsonProperty("naoentr")]
        public double QuantidadeNaoEntregue { get; set; }
    }
}
