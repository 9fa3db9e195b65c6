/*
 * ValoresMarkup carries the markup, margin, cost and commission figures of a quote, each as a
 * nullable double bound to an explicit JSON key. An absent or null value therefore stays null
 * instead of becoming zero. The class has no logic, and several keys are abbreviated or spelled
 * differently from their property names, so the attributes, not the names, fix the JSON format.
 */
using Newtonsoft.Json;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class ValoresMarkup
    {
        [JsonProperty("Comissao")]
        public double? Comissao { get; set; }
        [JsonProperty("Contribuicao")]
        public double? Contribuicao { get; set; }
        [JsonProperty("CustoOrcamento")]
        public double? CustoOrcamento { get; set; }
        /// <summary>
        /// The key is the abbreviation CustoUltPesq, so renaming the property leaves the JSON
        /// format unchanged.
        /// </summary>
        [JsonProperty("CustoUltPesq")]
        public double? CustoUltimaPesquisa { get; set; }
        /// <summary>
        /// Both key and property use the spelling MakupMargemZero, and the key must keep that
        /// spelling to match the JSON.
        /// </summary>
        [JsonProperty("MakupMargemZero")]
        public double? MakupMargemZero { get; set; }
        [JsonProperty("MargemLucro")]
        public double? MargemLucro { get; set; }
        [JsonProperty("MargemLucroReal")]
        public double? MargemLucroReal { get; set; }
        [JsonProperty("MarkupAnterior")]
        public double? MarkupAnterior { get; set; }
        [JsonProperty("MarkupAtual")]
        public double? MarkupAtual { get; set; }
        [JsonProperty("MarkupBruto")]
        public double? MarkupBruto { get; set; }
        [JsonProperty("MarkupBrutoAVista")]
        public double? MarkupBrutoAVista { get; set; }
        [JsonProperty("MarkupReal")]
        public double? MarkupReal { get; set; }
        /// <summary>
        /// The key ends in "ML" while the property ends in "Ml", and the attribute sets the casing
        /// that gets written.
        /// </summary>
        [JsonProperty("MarkupRealPorML")]
        public double? MarkupRealPorMl { get; set; }
        /// <summary>
        /// The key abbreviates to VrPresente, which maps onto the spelled-out property name.
        /// </summary>
        [JsonProperty("MarkupRealVrPresente")]
        public double? MarkupRealValorPresente { get; set; }
        [JsonProperty("PrecoVendaLiquida")]
        public double? PrecoVendaLiquida { get; set; }
        [JsonProperty("TotMargemLucroAnterior")]
        public double? TotalMargemLucroAnterior { get; set; }
        [JsonProperty("TotMargemLucroMargemZero")]
        public double? TotalMargemLucroMargemZero { get; set; }
        [JsonProperty("TotVrPresente")]
        public double? TotalValorPresente { get; set; }
    }
}
