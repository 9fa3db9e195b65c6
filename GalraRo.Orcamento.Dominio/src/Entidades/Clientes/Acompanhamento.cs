using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Clientes
{
    /// <summary>
    /// Entidade Acompanhamento
    /// </summary>
    public class Acompanhamento : DomainBase<Acompanhamento, IClienteRepository, IClienteRules>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the codigo.
        /// </summary>
        [JsonProperty("oid")]
        public int Codigo { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        [JsonProperty("data")]
        public DateTime Data { get; set; }

        /// <summary>
        /// Gets or sets the observacao.
        /// </summary>
        [JsonProperty("observacao")]
        public string Observacao { get; set; }

        /// <summary>
        /// Gets or sets the usuario.
        /// </summary>
        [JsonProperty("usuario")]
        public string Usuario { get; set; }

        /// <summary>
        /// Free-text entry type as sent by the source; the values are not checked here.
        /// </summary>
        [JsonProperty("tipo")]
        public string Tipo { get; set; }

        #endregion Properties
    }
}
