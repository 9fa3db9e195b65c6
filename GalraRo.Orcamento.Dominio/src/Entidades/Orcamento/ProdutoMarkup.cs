/*
 * One product row of a markup result. It holds product, item and object identifiers and a
 * description, then cost, profit margin, markup and price figures in previous, current, real,
 * present-value and per-Ml variants, plus quantity. Every figure is a nullable double, so a field
 * absent from the JSON stays null instead of reading as zero. It has no behavior and no repository
 * base class.
 */
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class ProdutoMarkup
    {
        /// <summary>
        /// The product code is a long, while the item and object ids are ints.
        /// </summary>
        [JsonProperty("codigoproduto")]
        public long Codigo { get; set; }

        [JsonProperty("iditem")]
        public int CodigoItem { get; set; }

        [JsonProperty("idobjeto")]
        public int CodigoObjeto { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        [JsonProperty("custoanterior")]
        public double? CustoAnterior { get; set; }

        [JsonProperty("custoatual")]
        public double? CustoAtual { get; set; }

        [JsonProperty("customargem")]
        public double? CustoMargem { get; set; }

        [JsonProperty("custoreal")]
        public double? CustoReal { get; set; }

        [JsonProperty("custoultpesquisa")]
        public double? CustoUltimaPesquisa { get; set; }

        [JsonProperty("margemlucro")]
        public double? MargemLucro { get; set; }

        [JsonProperty("margemlucroanterior")]
        public double? MargemLucroAnterior { get; set; }

        [JsonProperty("margemlucroreal")]
        public double? MargemLucroReal { get; set; }

        [JsonProperty("margemlucrozeroporml")]
        public double? MargemLucroZeroPorMl { get; set; }

        /// <summary>
        /// The JSON name and the property name differ here: "markupanterior" maps to
        /// MarkupMargemAnterior, and "markupatual" below maps to MarkupMargemAtual.
        /// </summary>
        [JsonProperty("markupanterior")]
        public double? MarkupMargemAnterior { get; set; }

        [JsonProperty("markupatual")]
        public double? MarkupMargemAtual { get; set; }

        [JsonProperty("markupbruto")]
        public double? MarkupBruto { get; set; }

        [JsonProperty("markupbrutovrpresente")]
        public double? MarkupBrutoValorPresente { get; set; }

        [JsonProperty("markupmargem")]
        public double? MarkupMargem { get; set; }

        [JsonProperty("markupmargempormargem")]
        public double? MarkupMargemPorMargem { get; set; }

        [JsonProperty("markupmargemvrpresente")]
        public double? MarkupMargemValorPresente { get; set; }

        [JsonProperty("markupreal")]
        public double? MarkupReal { get; set; }

        /// <summary>
        /// The JSON key "markuprealpormagem" maps to MarkupRealPorImagem, so the JSON string must
        /// stay as written for the value to be read.
        /// </summary>
        [JsonProperty("markuprealpormagem")]
        public double? MarkupRealPorImagem { get; set; }

        [JsonProperty("markuprealvrpresente")]
        public double? MarkupRealValorPresente { get; set; }

        [JsonProperty("precoanterior")]
        public double? PrecoAnterior { get; set; }

        [JsonProperty("precoatual")]
        public double? PrecoAtual { get; set; }

        [JsonProperty("precoatualvrpresente")]
        public double? PrecoAtualValorPresente { get; set; }

        [JsonProperty("precocompra")]
        public double? PrecoCompra { get; set; }

        [JsonProperty("precocustoml")]
        public double? PrecoCustoMl { get; set; }

        [JsonProperty("precoliqml")]
        public double? PrecoLiquidoMl { get; set; }

        [JsonProperty("precovendaml")]
        public double? PrecoVendaMl { get; set; }

        /// <summary>
        /// Quantity is a nullable double too, so fractional amounts are read as they are.
        /// </summary>
        [JsonProperty("quantidade")]
        public double? Quantidade { get; set; }

    }
}
