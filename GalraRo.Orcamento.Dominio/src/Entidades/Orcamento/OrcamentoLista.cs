/*
 * One row of a budget listing as read from JSON. It holds the order date and number, branch,
 * customer, seller, value, assembly and sale situations, and whether the budget may be changed or
 * duplicated, each with a justification text. It holds data only, and its base class ties it to
 * the budget repository and rules.
 */
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    public class OrcamentoLista : DomainBase<OrcamentoLista, IOrcamentoRepository, IOrcamentoRules>
    {
        [JsonProperty("dtpedido")]
        public DateTime DataPedido { get; set; }

        /// <summary>
        /// Nullable, so a missing value stays null rather than reading as zero.
        /// </summary>
        [JsonProperty("entregaexpressa")]
        public int? EntregaExpressa { get; set; }

        [JsonProperty("filial")]
        public string Filial { get; set; }

        [JsonProperty("numped")]
        public int NumeroPedido { get; set; }

        [JsonProperty("oidtpo")]
        public int OidTpO { get; set; }

        [JsonProperty("razaocli")]
        public string RazaoSocialCliente { get; set; }

        [JsonProperty("sitmon")]
        public string SituacaoMontagem { get; set; }

        [JsonProperty("descricaositven")]
        public string SituacaoVenda { get; set; }

        /// <summary>
        /// Typed as an int, not a bool.
        /// </summary>
        [JsonProperty("temconjunto")]
        public int TemConjunto { get; set; }

        /// <summary>
        /// Decimal here, while the markup types hold their figures as double.
        /// </summary>
        [JsonProperty("valped")]
        public decimal ValorPedido { get; set; }

        [JsonProperty("vendedo")]
        public string Vendedor { get; set; }

        /// <summary>
        /// Paired with JustificativaAlterar, just as PermiteDuplicar is paired with
        /// JustificativaDuplicar below.
        /// </summary>
        [JsonProperty("permitealterar")]
        public bool PermiteAlterar { get; set; }

        [JsonProperty("justificativaalterar")]
        public string JustificativaAlterar { get; set; }

        [JsonProperty("permiteduplicar")]
        public bool PermiteDuplicar { get; set; }

        [JsonProperty("justificativaduplicar")]
        public string JustificativaDuplicar { get; set; }
    }
}
