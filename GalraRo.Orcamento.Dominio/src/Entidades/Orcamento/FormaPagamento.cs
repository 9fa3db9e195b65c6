/*
 * Payment method read from JSON, carrying its default rate, sales-area value, cash flag, down
 * payment and installment count, and tied to IOrcamentoRepository and IOrcamentoRules by its base
 * type's arguments.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
	public class FormaPagamento : DomainBase<FormaPagamento, IOrcamentoRepository, IOrcamentoRules>
    {
		[JsonProperty("oid")]
		public int Codigo { get; set; }

		[JsonProperty("nome")]
		public string Nome { get; set; }

		[JsonProperty("taxapadrao")]
		public decimal TaxaPadrao { get; set; }

		[JsonProperty("rareavenda")]
		public decimal AreaVenda { get; set; }

		/// <summary>
		/// Avista is a string taken from the JSON, not a bool, so checks against it must compare
		/// its text.
		/// </summary>
		[JsonProperty("avista")]
		public string Avista { get; set; }

		[JsonProperty("entrada")]
		public int Entrada { get; set; }

		[JsonProperty("quantparcelasaprazo")]
		public int QuantidadeParcelasPrazo { get; set; }
	}
}
