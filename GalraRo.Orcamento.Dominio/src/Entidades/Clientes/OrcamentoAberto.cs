using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Clientes
{
    /// <summary>
    /// Open quote for a customer, bound to the quote repository and rules rather than the customer
    /// ones.
    /// </summary>
    public class OrcamentoAberto : DomainBase<OrcamentoAberto, IOrcamentoRepository, IOrcamentoRules>
    {
        #region Properties

        /// <summary>
        /// Branch identifier kept as text as received.
        /// </summary>
        [JsonProperty("filial")]
        public string Filial { get; set; }

        /// <summary>Gets or sets the numero pedido.</summary>
        [JsonProperty("cnumped")]
        public int NumeroPedido { get; set; }

        /// <summary>Gets or sets the data pedido.</summary>
        [JsonProperty("cdtpedido")]
        public DateTime DataPedido { get; set; }

        /// <summary>Gets or sets the valor pedido.</summary>
        [JsonProperty("cvalped")]
        public decimal ValorPedido { get; set; }

        /// <summary>Gets or sets the codigo vendedor.</summary>
        [JsonProperty("ccodvend")]
        public string CodigoVendedor { get; set; }

        /// <summary>Gets or sets the nome vendedor.</summary>
        [JsonProperty("cnome")]
        public string NomeVendedor { get; set; }

        #endregion Properties
    }
}
