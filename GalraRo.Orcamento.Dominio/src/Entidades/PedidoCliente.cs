/*
 * Customer order record read from JSON, with the short JSON field names mapped to readable
 * properties. Through DomainBase it is bound to the product repository and to IProdutoRules.
 */
using Newtonsoft.Json;


using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Entidades
{
   public class PedidoCliente : DomainBase<PedidoCliente, IProdutoRepository, IProdutoRules>
    {
        #region Propriedades
        [JsonProperty("codclie")]
        public int CodigoCliente { get; set; }

        /// <summary>
        /// The order date and the expected delivery date stay as the raw JSON strings, and nothing
        /// in this class parses them.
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
        /// Integer read from "naoentr". The code here does not show what it counts, so check its
        /// source before changing its use.
        /// </summary>
        [JsonProperty("naoentr")]
        public int QuantidadeNaoEntregue { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("numped")]
        public int NumeroPedido { get; set; }

        [JsonProperty("razaocli")]
        public string RazaoSocialCliente { get; set; }

        [JsonProperty("sitven")]
        public string Situacao { get; set; }

        [JsonProperty("vendedor")]
        public string Vendedor { get; set; }

        #endregion
    }
}
