/*
 * A client order row filled from JSON under the keys given by the JsonProperty attributes. The
 * dates and the situation are kept as raw strings, so no parsing or validation happens here.
 * Repository and rules access come from DomainBase, typed with the product repository and product
 * rules interfaces.
 */
using GalraRo.Regras.Produto;
using GalraRo.Repositorios.Produto;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class PedidoCliente : DomainBase<PedidoCliente, IProdutoRepository, IProdutoRules>
    {
        [JsonProperty("codclie")]
        public int CodigoCliente { get; set; }

        [JsonProperty("dtpedido")]
        public string DataPedido { get; set; }

        [JsonProperty("dtprevent")]
        public string DataPrevisaoEntrega { get; set; }

        [JsonProperty("filial")]
        public string Filial { get; set; }

        [JsonProperty("filialretirada")]
        public string FilialRetirada { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("numped")]
        public int NumeroPedido { get; set; }

        /// <summary>
        /// Non-nullable double, so a missing "naoentr" key leaves 0.
        /// </summary>
        [JsonProperty("naoentr")]
        public double QuantidadeNaoEntregue { get; set; }

        [JsonProperty("razaocli")]
        public string RazaoSocialCliente { get; set; }

        [JsonProperty("sitven")]
        public string Situacao { get; set; }

        [JsonProperty("vendedor")]
        public string Vendedor { get; set; }
    }
}
