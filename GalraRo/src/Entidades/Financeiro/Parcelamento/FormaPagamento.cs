/*
 * Repository-backed payment form read and written as JSON, with fields mapped to names such as
 * "oid", "nome", "entrada" and "taxapadrao"; it holds a deferred instalment count and a default
 * rate but computes nothing.
 */
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Financeiro.Parcelamento
{
    public class FormaPagamento : DomainBaseNoRules<FormaPagamento, IFormaPagamentoRepository>
    {
        #region Propriedades

        [JsonProperty("rareavenda")]
        public virtual decimal AreaVenda { get; set; }

        [JsonProperty("avista")]
        public virtual string Avista { get; set; }

        [JsonProperty("oid")]
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, so Newtonsoft uses its property name; it is nullable
        /// while the other numbers are not.
        /// </summary>
        public virtual int? CodigoTipoDocumento { get; set; }

        [JsonProperty("entrada")]
        public virtual int Entrada { get; set; }

        [JsonProperty("nome")]
        public virtual string Nome { get; set; }

        [JsonProperty("quantparcelasaprazo")]
        public virtual int QuantidadeParcelasPrazo { get; set; }

        [JsonProperty("taxapadrao")]
        public virtual decimal TaxaPadrao { get; set; }
        #endregion
    }
}
