/*
 * A supplier purchase order tied to a budget. It holds the supplier code and name, order number
 * and date, expected receipt date, undelivered quantity, and codes of another budget and of the
 * budget purchase order. It holds data only, and its base class ties it to the product repository
 * and rules.
 */
using System;
using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Dominio.Repositorios;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class PedidoFornecedor : DomainBase<PedidoFornecedor, IProdutoRepository, IProdutoRules>
    {
        [JsonProperty("codfor")]
        public int CodigoFornecedor { get; set; }

        [JsonProperty("dtpedido")]
        public DateTime DataPedido { get; set; }

        /// <summary>
        /// DateTime is not nullable, so an omitted field reads as DateTime.MinValue.
        /// </summary>
        [JsonProperty("dtprevrec")]
        public DateTime DataPrevisaoRecebimento { get; set; }

        [JsonProperty("naoentr")]
        public int QuantidadeNaoEntregue { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("numped")]
        public int NumeroPedido { get; set; }

        [JsonProperty("outroorcamento")] 
        public int CodigoOutroOrcamento { get; set; }

        [JsonProperty("pedidoCompraOrcamento")]
        public int PedidoCompraOrcamento { get; set; }


    }
}
