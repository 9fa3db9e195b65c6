/*
 * Carries a customer's financial summary as bound from JSON: purchase counts and values, delay
 * statistics, credit limits and outstanding balances, each stored property tied to a short JSON
 * key. Dates arrive and stay as strings, so no parsing or validation happens here. Three read-only
 * totals are computed from stored properties on every read and carry no JSON name attribute.
 */
using GalraRo.Core.Reflection;
using GalraRo.Spring.Data;
using GalraRo.Repositorios.Cliente;
using GalraRo.Regras.Cliente;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Cliente
{
	public class FichaFinanceira : DomainBase<FichaFinanceira, IClienteRepository, IClienteRules>
	{
		[JsonProperty("compraatualxmedio")]
		public decimal CompraAtualXMedio { get; set; }

		[JsonProperty("credito")]
		public string Credito { get; set; }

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

		[JsonProperty("mediaatraso")]
		public decimal MediaAtraso { get; set; }

		[JsonProperty("numerodiasultimacompra")]
		public int NumeroDiasUltimaCompra { get; set; }

		[JsonProperty("observacao")]
		public string Observacao { get; set; }

		[JsonProperty("pontualidade")]
		public decimal Pontualidade { get; set; }

		/// <summary>
		/// QuantidadeAtrasos reads the key "numatrasoduppago", while QuantidadePagamentosAtrasados
		/// reads a separate key, so the two counts come from different fields.
		/// </summary>
		[JsonProperty("numatrasoduppago")]
		public int QuantidadeAtrasos { get; set; }

		[JsonProperty("numcprpraz")]
		public int QuantidadeComprasAPrazo { get; set; }

		[JsonProperty("numcprvist")]
		public int QuantidadeComprasAVista { get; set; }

		[JsonProperty("diasatrasoduppago")]
		public int QuantidadeDiasAtrasoPago { get; set; }

		[JsonProperty("diasmaioratraso")]
		public int QuantidadeDiasMaiorAtraso { get; set; }

		[JsonProperty("quantidadepagamentosatrasados")]
		public int QuantidadePagamentosAtrasados { get; set; }

		/// <summary>
		/// Sum of cash and installment purchase counts; QuantidadeComprasAVista 4 and
		/// QuantidadeComprasAPrazo 6 give 10.
		/// </summary>
		public int QuantidadeTotalCompra { get { return QuantidadeComprasAVista + QuantidadeComprasAPrazo; } }
		/// <summary>
		/// Open balance as the sum of amounts not yet due and overdue; ValorAVencer 300 with
		/// ValorVencido 200 gives 500.
		/// </summary>
		public decimal Saldo { get { return ValorAVencer + ValorVencido; } }

		[JsonProperty("valoravencer")]
		public decimal ValorAVencer { get; set; }

		[JsonProperty("valcprvis1")]
		public decimal ValorCompraAVista { get; set; }

		[JsonProperty("valcprpra1")]
		public decimal ValorCompraPrazo { get; set; }

		[JsonProperty("valcreditocalc")]
		public decimal ValorCredito { get; set; }

		[JsonProperty("limitecred")]
		public decimal ValorLimiteCredito { get; set; }

		[JsonProperty("valmaioratrasodupemaberto")]
		public decimal ValorMaiorAtrasoEmAberto { get; set; }

		[JsonProperty("valmaioratrasoduppago")]
		public decimal ValorMaiorAtrasoPago { get; set; }

		[JsonProperty("valmaicomp")]
		public decimal ValorMaiorCompra { get; set; }

		[JsonProperty("valmaisald")]
		public decimal ValorMaiorCredito { get; set; }

		[JsonProperty("valormediocompra")]
		public decimal ValorMedioCompra { get; set; }

		[JsonProperty("valpedidoagfat")]
		public decimal ValorPedidoAguardandoFaturamento { get; set; }

		[JsonProperty("valpricomp")]
		public decimal ValorPrimeiraCompra { get; set; }

		/// <summary>
		/// Total purchased value, the sum of ValorCompraAVista and ValorCompraPrazo; 1000 and 250
		/// give 1250.
		/// </summary>
		public decimal ValorTotalCompras { get { return ValorCompraAVista + ValorCompraPrazo; } }

		[JsonProperty("valultcomp")]
		public decimal ValorUltimaCompra { get; set; }

		[JsonProperty("valorvencido")]
		public decimal ValorVencido { get; set; }
	}
}
