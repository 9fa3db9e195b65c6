using GalraRo.Core.Reflection;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Clientes
{
    /// <summary>
    /// Customer credit document; the amounts come from the JSON source and are not related to each
    /// other here.
    /// </summary>
    public class Credito : DomainBase<Credito, IClienteRepository, IClienteRules>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the codigo.
        /// </summary>
        [JsonProperty("oid")]
        public int Codigo { get; set; }

        /// <summary>
        /// Gets or sets the numero.
        /// </summary>
        [JsonProperty("numero")]
        public string Numero { get; set; }

        /// <summary>
        /// Gets or sets the serie.
        /// </summary>
        [JsonProperty("serie")]
        public string Serie { get; set; }

        /// <summary>
        /// Gets or sets the data vencimento.
        /// </summary>
        [JsonProperty("datavencimento")]
        public DateTime DataVencimento { get; set; }

        /// <summary>
        /// Gets or sets the credito total.
        /// </summary>
        [JsonProperty("creditototal")]
        public decimal CreditoTotal { get; set; }

        /// <summary>
        /// Gets or sets the credito utilizado.
        /// </summary>
        [Map("creditoutilizado")]
        public decimal CreditoUtilizado { get; set; }

        /// <summary>
        /// Gets or sets the credito disponivel.
        /// </summary>
        [JsonProperty("creditoDisponivel")]
        public decimal CreditoDisponivel { get; set; }

        #endregion Properties
    }
}
