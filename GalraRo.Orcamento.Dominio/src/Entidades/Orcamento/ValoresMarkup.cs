/*
 * Budget-level totals of a markup result. It holds previous, current, real and gross markups in
 * several variants, cost, net sale price, present value, profit margins, contribution and
 * commission. Every value is a nullable double, so absent JSON fields stay null. Most JSON keys
 * repeat the property names exactly.
 */
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class ValoresMarkup
    {
        [JsonProperty("MarkupAnterior")]
        public double? MarkupAnterior { get; set; }

        [JsonProperty("MarkupAtual")]
        public double? MarkupAtual { get; set; }

        [JsonProperty("CustoOrcamento")]
        public double? CustoOrcamento { get; set; }

        /// <summary>
        /// The property and the JSON key share the spelling "MakupMargemZero", so changing the key
        /// breaks the mapping.
        /// </summary>
        [JsonProperty("MakupMargemZero")]
        public double? MakupMargemZero { get; set; }

        [JsonProperty("MarkupReal")]
        public double? MarkupReal { get; set; }

        [JsonProperty("MarkupRealVrPresente")]
        public double? MarkupRealValorPresente { get; set; }

        [JsonProperty("MarkupRealPorML")]
        public double? MarkupRealPorMl { get; set; }

        [JsonProperty("MarkupBruto")]
        public double? MarkupBruto { get; set; }

        [JsonProperty("MarkupBrutoAVista")]
        public double? MarkupBrutoAVista { get; set; }

        /// <summary>
        /// Here and below, some keys are abbreviated: "CustoUltPesq", "TotVrPresente" and the
        /// "Tot..." margin keys map to longer property names.
        /// </summary>
        [JsonProperty("CustoUltPesq")]
        public double? CustoUltimaPesquisa { get; set; }

        [JsonProperty("PrecoVendaLiquida")]
        public double? PrecoVendaLiquida { get; set; }

        [JsonProperty("TotVrPresente")]
        public double? TotalValorPresente { get; set; }

        [JsonProperty("MargemLucro")]
        public double? MargemLucro { get; set; }

        [JsonProperty("MargemLucroReal")]
        public double? MargemLucroReal { get; set; }

        [JsonProperty("TotMargemLucroAnterior")]
        public double? TotalMargemLucroAnterior { get; set; }

        [JsonProperty("TotMargemLucroMargemZero")]
        public double? TotalMargemLucroMargemZero { get; set; }

        [JsonProperty("Contribuicao")]
        public double? Contribuicao { get; set; }

        [JsonProperty("Comissao")]
        public double? Comissao { get; set; }
    }

}
