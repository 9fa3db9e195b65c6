/*
 * Read model for a customer order whose properties are filled from JSON keys such as "numped" and
 * "codclie". Dates arrive as strings and are kept as strings, with no parsing here, and the
 * undelivered quantity is a double. The type is bound to the product repository and rules
 * (IProdutoRepository, IProdutoRules) rather than to a repository of its own.
 */
using Newtonsoft.Json;
using GalraRo.Regras.Produto;
using GalraRo.Repositorios.Produto;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
    public class PedidoCliente : DomainBase<PedidoCliente, IProdutoRepository, IProdutoRules>
    {
        #region Atributos Privados
        #endregion

        #region Propriedades Públicas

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
        /// Quantity still undelivered, as sent under "naoentr"; it may be fractional.
        /// </summary>
        [JsonProperty("naoentr")]
        public double QuantidadeNaoEntregue { get; set; }
        [JsonProperty("razaocli")]
        public string RazaoSocialCliente { get; set; }
        [JsonProperty("sitven")]
        public string Situacao { get; set; }
        [JsonProperty("vendedor")]
        public string Vendedor { get; set; }
        #endregion
        #region Construtores

        #endregion
    }
}
