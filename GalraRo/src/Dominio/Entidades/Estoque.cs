/*
 * Stock position of one product at one branch, deserialized from JSON through the product
 * repository and rules; every quantity is a decimal, so fractional amounts keep their exact value.
 */
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class Estoque : DomainBase<Estoque, IProdutoRepository, IProdutoRules>
    {
        [JsonProperty("filial")]
        public string Filial { get; set; }
        
        [JsonProperty("codpro")]
        public string Codigo { get; set; }
        
        [JsonProperty("desc")]
        public string Descricao { get; set; }

        /// <summary>
        /// Total, available, reserved, ordered, undelivered and in-transit amounts each come from
        /// their own JSON field; none is derived from the others here.
        /// </summary>
        [JsonProperty("quant")]
        public decimal Quantidade { get; set; }

        [JsonProperty("quantidadedisponivel")]
        public decimal QuantidadeDisponivel { get; set; }

        [JsonProperty("qtdereserv")]
        public decimal QuantidadeReservado { get; set; }

        [JsonProperty("qtdeped")]
        public decimal PedidosFornecedor { get; set; }

        [JsonProperty("entrexp")]
        public decimal QtdeNaoEntregueExpedicao { get; set; }

        [JsonProperty("entrfut")]
        public decimal QuantidadeNaoEntregueFutura { get; set; }

        [JsonProperty("qtdetransito")]
        public decimal QuantidadeEmTransito { get; set; }

        [JsonProperty("qtdisplote")]
        public decimal QuantidadeDisponivelLote { get; set; }

        /// <summary>
        /// R and T are taken as they come from the JSON fields "r" and "t".
        /// </summary>
        [JsonProperty("r")]
        public string R { get; set; }

        [JsonProperty("t")]
        public string T { get; set; }
    }
}
