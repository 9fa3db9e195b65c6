/*
 * Holds one product's stock figures as read from JSON. Newtonsoft attributes map the short source
 * keys onto the properties. It has no behaviour of its own, and persistence and rules come only
 * through its DomainBase type arguments.
 */
namespace GalraRo.Entidades.Produto.Estoque
{
    #region

    using GalraRo.Regras.Produto;
    using GalraRo.Repositorios.Produto;
    using GalraRo.Spring.Data;

    using Newtonsoft.Json;

    #endregion

    public class Estoque : DomainBase<Estoque, IProdutoRepository, IProdutoRules>
    {
        #region Properties

        [JsonProperty("codpro")]
        public string Codigo { get; set; }

        [JsonProperty("desc")]
        public string Descricao { get; set; }

        [JsonProperty("filial")]
        public string Filial { get; set; }

        [JsonProperty("qtdeped")]
        public decimal PedidosFornecedor { get; set; }

        [JsonProperty("entrexp")]
        public decimal QtdeNaoEntregueExpedicao { get; set; }

        [JsonProperty("quant")]
        public decimal Quantidade { get; set; }

        [JsonProperty("quantidadedisponivel")]
        public decimal QuantidadeDisponivel { get; set; }

        [JsonProperty("qtdisplote")]
        public decimal QuantidadeDisponivelLote { get; set; }

        [JsonProperty("qtdetransito")]
        public decimal QuantidadeEmTransito { get; set; }

        [JsonProperty("entrfut")]
        public decimal QuantidadeNaoEntregueFutura { get; set; }

        [JsonProperty("qtdereserv")]
        public decimal QuantidadeReservado { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, so Newtonsoft binds it by its own name. Unlike the other
        /// quantities it is a double rather than a decimal.
        /// </summary>
        public double QuantidadeRMA { get; set; }

        [JsonProperty("r")]
        public string R { get; set; }

        [JsonProperty("t")]
        public string T { get; set; }

        #endregion
    }
}
