using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade FormaPagamento
    /// </summary>
    [System.Serializable]
    public class FormaPagamento : DomainBaseNoRules<FormaPagamento, IFormaPagamentoRepository>
    {
        #region Properties
        /// <summary>
        /// Obtém/Define o valor da propriedade Codigo
        /// </summary>
        [JsonProperty("oid")]
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Nome
        /// </summary>
        [JsonProperty("nome")]
        public virtual string Nome { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade TaxaPadrao
        /// </summary>
        [JsonProperty("taxapadrao")]
        public virtual decimal TaxaPadrao { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade AreaVenda
        /// </summary>
        [JsonProperty("rareavenda")]
        public virtual decimal AreaVenda { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Avista
        /// </summary>
        [JsonProperty("avista")]
        public virtual string Avista { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Entrada
        /// </summary>
        [JsonProperty("entrada")]
        public virtual int Entrada { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade QuantidadeParcelasPrazo
        /// </summary>
        [JsonProperty("quantparcelasaprazo")]
        public virtual int QuantidadeParcelasPrazo { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade CodigoTipoDocumento
        /// </summary>
        public virtual int? CodigoTipoDocumento { get; set; }
        
        #endregion
    }
}
