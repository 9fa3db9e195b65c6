/*
 * Customer order summary deserialized from JSON through the product repository and rules.
 */
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class PedidoCliente : DomainBase<PedidoCliente, IProdutoRepository, IProdutoRules>
    {
        [JsonProperty("codclie")]
        public int CodigoCliente { get; set; }
        
        /// <summary>
        /// Order and expected delivery dates stay strings as received; nothing here parses them.
        /// </summary>
        [JsonProperty("dtpedido")]
        public string DataPedido { get; set; }

        [JsonProperty("dtprevent")]
        public string DataPrevisaoEntrega { get; set; }

        [JsonProperty("filial")]
        public string Filial { get; set; }

        [JsonProperty("filialretirada")]
        public string FilialRetirada { get; set; }

        /// <summary>
        /// QuantidadeNaoEntregue and NumeroPedido are ints, so their JSON fields must hold whole
        /// numbers to deserialize.
        /// </summary>
        [JsonProperty("naoentr")]
        public int QuantidadeNaoEntregue { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("numped")]
        public int NumeroPedido { get; set; }

        [JsonProperty("razaocli")]
        public string RazaoSocialCliente { get; set; }

        /// <summary>
        /// Situacao keeps the status code from "sitven" as a string, without mapping it to an enum.
        /// </summary>
        [JsonProperty("sitven")]
        public string Situacao { get; set; }

        [JsonProperty("vendedor")]
        public string Vendedor { get; set; }
    }
}
