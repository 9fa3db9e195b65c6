/*
 * Holds one supplier purchase order as read from JSON. Each property is bound by JsonProperty to a
 * short lower-case key such as numped or dtprevrec. It has no logic of its own; the DomainBase
 * base class supplies access through the product repository and product rules types.
 */
using System;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class PedidoFornecedor : DomainBase<PedidoFornecedor, IProdutoRepository, IProdutoRules>
    {
        [JsonProperty("codfor")]
        public int CodigoFornecedor { get; set; }

        [JsonProperty("dtpedido")]
        public DateTime DataPedido { get; set; }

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
