/*
 * Carries a budget item's lot control data from JSON, bound through short source keys. It holds
 * the branch, product and item position concerned, how much was ordered and how much is already
 * reserved in lots.
 */
namespace GalraRo.Entidades.Produto.Lote
{
    #region

    using GalraRo.Core;

    using Newtonsoft.Json;
    #endregion

    public class ProdutoControleLote : ObjectBase
    {
        #region Properties

        [JsonProperty("idfilial")]
        public int CodigoFilial { get; set; }

        [JsonProperty("iditem")]
        public int CodigoObjetoItemOrcamento { get; set; }

        [JsonProperty("idproduto")]
        public int CodigoProduto { get; set; }

        [JsonProperty("produto")]
        public string DescricaoProduto { get; set; }

        [JsonProperty("item")]
        public int IndiceItemOrcamento { get; set; }

        [JsonProperty("qtdepedido")]
        public double QuantidadePedida { get; set; }

        [JsonProperty("qtdereservalote")]
        public double QuantidadeReservada { get; set; }

        #endregion
    }
}
