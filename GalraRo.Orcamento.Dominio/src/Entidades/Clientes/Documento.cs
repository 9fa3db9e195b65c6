/*
 * Holds one receivable document of a customer, filled from JSON through the short keys on each
 * property. Amounts are decimals. The due date and the emission date are kept as strings, exactly
 * as received, with no date parsing or validation.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades.Clientes
{
    public class Documento : DomainBase<Documento, IClienteRepository, IClienteRules>
    {
        #region Properties

        [JsonProperty("codcli")]
        public string CodigoCliente { get; set; }

        [JsonProperty("numdup")]
        public string Numero { get; set; }

        [JsonProperty("dtvenc")]
        public string Vencimento { get; set; }

        [JsonProperty("valordup")]
        public decimal Valor { get; set; }

        [JsonProperty("atraso")]
        public decimal Atraso { get; set; }

        [JsonProperty("credexist")]
        public decimal Creditos { get; set; }

        [JsonProperty("juros")]
        public decimal Encargos { get; set; }

        [JsonProperty("valordesc")]
        public decimal Desconto { get; set; }

        [JsonProperty("vlrtot")]
        public decimal ValorTotal { get; set; }

        [JsonProperty("descr")]
        public string Descricao { get; set; }

        [JsonProperty("historico")]
        public string Historico { get; set; }

        [JsonProperty("dtemis")]
        public string DataEmissao { get; set; }

        [JsonProperty("numeroOrcamento")]
        public string NumeroOrcamento { get; set; }
        
        [JsonProperty("vendedor")]
        public string Vendedor { get; set; }

        [JsonProperty("localporta")]
        public string LocalPortador { get; set; }

        [JsonProperty("sitcob")]
        public string SituacaoCobranca { get; set; }

        [JsonProperty("situacaoprotesto")]
        public string CartorioProtesto { get; set; }

        /// <summary>
        /// TipoDocumento is the only property here without a JsonProperty key.
        /// </summary>
        public int TipoDocumento { get; set; }

        #endregion Properties
    }
}
