/*
 * Lot-control row for one budget item. It links the item's position and object id to a branch and
 * a product, with the ordered quantity and the quantity reserved in lots.
 */
using Newtonsoft.Json;


using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Entidades
{
   public class ProdutoControleLote : DomainBaseNoRules<ProdutoControleLote, IOrcamentoRepository>
    {
        #region Propriedades
        /// <summary>
        /// The item's position ("item") and its object id ("iditem") are separate values read from
        /// different keys. Do not swap them.
        /// </summary>
        [JsonProperty("item")]
        public int IndiceItemOrcamento { get; set; }

        [JsonProperty("iditem")]
        public int CodigoObjetoItemOrcamento { get; set; }

        [JsonProperty("idfilial")]
        public int CodigoFilial { get; set; }

        [JsonProperty("idproduto")]
        public int CodigoProduto { get; set; }

        [JsonProperty("produto")]
        public string DescricaoProduto { get; set; }

        [JsonProperty("qtdepedido")]
        public double QuantidadePedida { get; set; }

        [JsonProperty("qtdereservalote")]
        public double QuantidadeReservada { get; set; }


        #endregion
    }
}
