/*
 * A row of a quote listing: plain properties filled from JSON under the keys named by the
 * JsonProperty attributes, plus one computed flag, PermiteImprimir. That flag combines two system
 * parameters read through Parametro with the row's sale situation. Repository and rules access
 * come from DomainBase, typed with the quote repository and quote rules interfaces.
 */
using GalraRo.Comum;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Vendedor;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class OrcamentoLista : DomainBase<OrcamentoLista, IOrcamentoRepository, IOrcamentoRules>
    {
        [JsonProperty("dtpedido")]
        public DateTime DataPedido { get; set; }

        /// <summary>
        /// DataValidade, DataPrevisaoEntrega and DescricaoFormaPagamento have no JsonProperty, so
        /// Newtonsoft matches them by their own property names.
        /// </summary>
        public DateTime DataValidade { get; set; }

        public DateTime? DataPrevisaoEntrega { get; set; }

        [JsonProperty("descricaositven")]
        public string DescricaoSituacaoVenda { get; set; }

        public string DescricaoFormaPagamento { get; set; }

        [JsonProperty("entregaexpressa")]
        public int? EntregaExpressa { get; set; }

        [JsonProperty("filial")]
        public string Filial { get; set; }

        [JsonProperty("justificativaalterar")]
        public string JustificativaAlterar { get; set; }

        [JsonProperty("justificativaduplicar")]
        public string JustificativaDuplicar { get; set; }

        [JsonProperty("numped")]
        public int NumeroPedido { get; set; }

        [JsonProperty("oidtpo")]
        public int OidTpO { get; set; }

        [JsonProperty("permitealterar")]
        public bool PermiteAlterar { get; set; }

        [JsonProperty("permiteduplicar")]
        public bool PermiteDuplicar { get; set; }

        /// <summary>
        /// Evaluated on every read, so a parameter change takes effect at once. Printing is refused
        /// only when a block parameter is "S" and the situation matches it. Example:
        /// BLOQUEAR_IMPRESSAO_ORCAMENTO_PENDENTE is "S" and the situation is Pendente, so the
        /// second clause is false and the result is false. A null SituacaoVenda matches neither
        /// enum value, so it prints.
        /// </summary>
        public bool PermiteImprimir
        {
            get
            {
                return !(Parametro.Igual("BLOQUEAR_IMPRESSAO_ORCAMENTO_AGUARDANDO_LIBERACAO", "S") && SituacaoVenda == GalraRo.Comum.SituacaoVenda.AguardandoLiberacao) &&
                       !(Parametro.Igual("BLOQUEAR_IMPRESSAO_ORCAMENTO_PENDENTE", "S") && SituacaoVenda == GalraRo.Comum.SituacaoVenda.Pendente);
            }
        }

        [JsonProperty("razaocli")]
        public string RazaoSocialCliente { get; set; }

        [JsonProperty("sitmon")]
        public string SituacaoMontagem { get; set; }

        /// <summary>
        /// Nullable. A missing or null "sitven" leaves it null, which PermiteImprimir treats as
        /// printable.
        /// </summary>
        [JsonProperty("sitven")]
        public GalraRo.Comum.SituacaoVenda? SituacaoVenda { get; set; }

        [JsonProperty("temconjunto")]
        public int TemConjunto { get; set; }

        [JsonProperty("valped")]
        public decimal ValorPedido { get; set; }

        [JsonProperty("vendedo")]
        public string Vendedor { get; set; }
    }
}
