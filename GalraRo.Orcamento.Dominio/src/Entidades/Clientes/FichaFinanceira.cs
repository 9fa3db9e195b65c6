/*
 * Carries a customer's financial summary as read from JSON: purchase counts and values, delay
 * figures, credit limit and open amounts. Every date field is a string kept as supplied, without
 * parsing. Three read-only properties at the end are computed on each read from the stored fields.
 * They have no JSON key and cache nothing, so they follow any change to their inputs at once.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades.Clientes
{
    public class FichaFinanceira : DomainBase<FichaFinanceira, IClienteRepository, IClienteRules>
    {
        #region Properties

        [JsonProperty("credito")]
        public string Credito { get; set; }

        [JsonProperty("diasatrasoduppago")]
        public int QuantidadeDiasAtrasoPago { get; set; }

        [JsonProperty("dtemisnfs")]
        public string DataEmissaoUltimaNotaFiscal { get; set; }

        [JsonProperty("dtlimicred")]
        public string DataLimiteCredito { get; set; }

        [JsonProperty("dtmaiatrasoduppago")]
        public string DataMaiorAtrasoPago { get; set; }

        [JsonProperty("dtmaicompr")]
        public string DataMaiorCompra { get; set; }

        [JsonProperty("dtmaisaldo")]
        public string DataMaiorCredito { get; set; }

        [JsonProperty("dtpricompr")]
        public string DataPrimeiraCompra { get; set; }

        [JsonProperty("dtultcompr")]
        public string DataUltimaCompra { get; set; }

        [JsonProperty("limitecred")]
        public decimal ValorLimiteCredito { get; set; }

        [JsonProperty("numatrasoduppago")]
        public int QuantidadeAtrasos { get; set; }

        [JsonProperty("numcprpraz")]
        public int QuantidadeComprasAPrazo { get; set; }

        [JsonProperty("numcprvist")]
        public int QuantidadeComprasAVista { get; set; }

        [JsonProperty("observacao")]
        public string Observacao { get; set; }

        [JsonProperty("valcprpra1")]
        public decimal ValorCompraPrazo { get; set; }

        [JsonProperty("valcprvis1")]
        public decimal ValorCompraAVista { get; set; }

        [JsonProperty("valcreditocalc")]
        public decimal ValorCredito { get; set; }

        [JsonProperty("valmaicomp")]
        public decimal ValorMaiorCompra { get; set; }

        [JsonProperty("valmaioratrasodupemaberto")]
        public decimal ValorMaiorAtrasoEmAberto { get; set; }

        [JsonProperty("valmaioratrasoduppago")]
        public decimal ValorMaiorAtrasoPago { get; set; }

        [JsonProperty("valmaisald")]
        public decimal ValorMaiorCredito { get; set; }

        [JsonProperty("valoravencer")]
        public decimal ValorAVencer { get; set; }

        [JsonProperty("valorvencido")]
        public decimal ValorVencido { get; set; }

        [JsonProperty("valpedidoagfat")]
        public decimal ValorPedidoAguardandoFaturamento { get; set; }

        [JsonProperty("valpricomp")]
        public decimal ValorPrimeiraCompra { get; set; }

        [JsonProperty("valultcomp")]
        public decimal ValorUltimaCompra { get; set; }

        [JsonProperty("diasmaioratraso")]
        public int QuantidadeDiasMaiorAtraso { get; set; }

        [JsonProperty("quantidadepagamentosatrasados")]
        public int QuantidadePagamentosAtrasados { get; set; }

        [JsonProperty("mediaatraso")]
        public decimal MediaAtraso { get; set; }

        [JsonProperty("pontualidade")]
        public decimal Pontualidade { get; set; }

        [JsonProperty("numerodiasultimacompra")]
        public int NumeroDiasUltimaCompra { get; set; }
        
        /// <summary>
        /// Cash and credit purchase counts added together, e.g. 3 cash plus 2 credit gives 5.
        /// </summary>
        public int QuantidadeTotalCompra => QuantidadeComprasAVista + QuantidadeComprasAPrazo;
        
        /// <summary>
        /// Sum of the two purchase values, e.g. 1200.00 + 800.50 = 2000.50.
        /// </summary>
        public decimal ValorTotalCompras => ValorCompraAVista + ValorCompraPrazo;

        /// <summary>
        /// Adds the amount still to fall due to the overdue amount, e.g. 300 + 120 = 420.
        /// </summary>
        public decimal Saldo => ValorAVencer + ValorVencido;

        [JsonProperty("valormediocompra")]
        public decimal ValorMedioCompra { get; set; }

        [JsonProperty("compraatualxmedio")]
        public decimal CompraAtualXMedio { get; set; }

        #endregion Properties
    }
}
