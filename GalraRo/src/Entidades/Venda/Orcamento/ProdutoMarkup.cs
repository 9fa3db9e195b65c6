/*
 * A plain data carrier for one product's cost, price, margin and markup figures, with no base
 * class and no behaviour. Each property maps to a lower-case JSON key through JsonProperty. Nearly
 * every figure is a nullable Double, so an absent or null value stays null instead of turning into
 * zero.
 */
using GalraRo.Regras.Venda;
using GalraRo.Repositorios.Venda;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Entidades.Venda.Orcamento
{
    /// <summary>
    /// Unlike the DomainBase types in this namespace, it has no repository; whoever deserializes it
    /// creates and fills it.
    /// </summary>
    public class ProdutoMarkup
    {
        /// <summary>
        /// The product code arrives under "codigoproduto" as a string, not as a number.
        /// </summary>
        [JsonProperty("codigoproduto")]
        public String Codigo { get; set; }

        /// <summary>
        /// CodigoItem and CodigoObjeto are non-nullable ints, so missing "iditem" or "idobjeto"
        /// keys deserialize to 0.
        /// </summary>
        [JsonProperty("iditem")]
        public int CodigoItem { get; set; }

        [JsonProperty("idobjeto")]
        public int CodigoObjeto { get; set; }

        [JsonProperty("custoanterior")]
        public Double? CustoAnterior { get; set; }

        [JsonProperty("custoatual")]
        public Double? CustoAtual { get; set; }

        [JsonProperty("customargem")]
        public Double? CustoMargem { get; set; }

        [JsonProperty("custoreal")]
        public Double? CustoReal { get; set; }

        [JsonProperty("custoultpesquisa")]
        public Double? CustoUltimaPesquisa { get; set; }

        [JsonProperty("descricao")]
        public String Descricao { get; set; }

        [JsonProperty("margemlucro")]
        public Double? MargemLucro { get; set; }

        [JsonProperty("margemlucroanterior")]
        public Double? MargemLucroAnterior { get; set; }

        [JsonProperty("margemlucroreal")]
        public Double? MargemLucroReal { get; set; }

        [JsonProperty("margemlucrozeroporml")]
        public Double? MargemLucroZeroPorMl { get; set; }

        [JsonProperty("markupanterior")]
        public Double? MarkupAnterior { get; set; }

        [JsonProperty("markupbruto")]
        public Double? MarkupBruto { get; set; }

        [JsonProperty("markupbrutovrpresente")]
        public Double? MarkupBrutoValorPresente { get; set; }

        [JsonProperty("markupmargem")]
        public Double? MarkupMargem { get; set; }

        /// <summary>
        /// The property name and the key differ here: the data is read from "markupatual".
        /// </summary>
        [JsonProperty("markupatual")]
        public Double? MarkupMargemAtual { get; set; }

        [JsonProperty("markupmargempormargem")]
        public Double? MarkupMargemPorMargem { get; set; }

        [JsonProperty("markupmargemvrpresente")]
        public Double? MarkupMargemValorPresente { get; set; }

        [JsonProperty("markupreal")]
        public Double? MarkupReal { get; set; }

        /// <summary>
        /// The JSON key "markuprealpormagem" is what must match the incoming data. Renaming the
        /// property keeps the wire format, but editing the attribute string changes it.
        /// </summary>
        [JsonProperty("markuprealpormagem")]
        public Double? MarkupRealPorImagem { get; set; }

        [JsonProperty("markuprealvrpresente")]
        public Double? MarkupRealValorPresente { get; set; }

        [JsonProperty("precoanterior")]
        public Double? PrecoAnterior { get; set; }

        [JsonProperty("precoatual")]
        public Double? PrecoAtual { get; set; }

        [JsonProperty("precoatualvrpresente")]
        public Double? PrecoAtualValorPresente { get; set; }

        [JsonProperty("precocompra")]
        public Double? PrecoCompra { get; set; }

        [JsonProperty("precocustoml")]
        public Double? PrecoCustoMl { get; set; }

        [JsonProperty("precoliqml")]
        public Double? PrecoLiquidoMl { get; set; }

        [JsonProperty("precovendaml")]
        public Double? PrecoVendaMl { get; set; }

        /// <summary>
        /// Quantidade is also nullable, so a row without a quantity is told apart from a quantity
        /// of zero.
        /// </summary>
        [JsonProperty("quantidade")]
        public Double? Quantidade { get; set; }
    }
}
