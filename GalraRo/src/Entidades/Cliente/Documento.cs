/*
 * Represents a financial document row. Amounts, delay, discount, charges and totals are doubles,
 * and the dates DataEmissao and Vencimento are strings kept exactly as received, each bound to a
 * short JSON key. Only TipoDocumento has no JsonProperty, so Newtonsoft names it by its property
 * name.
 */
using GalraRo.Comum;
using GalraRo.Spring.Data;
using GalraRo.Repositorios.Cliente;
using GalraRo.Regras.Cliente;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Cliente
{
	public class Documento : DomainBase<Documento, IClienteRepository, IClienteRules>
	{
		[JsonProperty("atraso")]
		public double Atraso { get; set; }

		/// <summary>
		/// Named CartorioProtesto in code but bound to the JSON key "situacaoprotesto".
		/// </summary>
		[JsonProperty("situacaoprotesto")]
		public string CartorioProtesto { get; set; } 

		[JsonProperty("codcli")]
		public string CodigoCliente { get; set; }

		[JsonProperty("credexist")]
		public double Creditos { get; set; }

		[JsonProperty("dtemis")]
		public string DataEmissao { get; set; }

		[JsonProperty("valordesc")]
		public double Desconto { get; set; }

		[JsonProperty("descr")]
		public string Descricao { get; set; }

		/// <summary>
		/// Encargos reads and writes the JSON key "juros".
		/// </summary>
		[JsonProperty("juros")]
		public double Encargos { get; set; }

		[JsonProperty("historico")]
		public string Historico { get; set; }

		[JsonProperty("localporta")]
		public string LocalPortador { get; set; }

		[JsonProperty("numdup")]
		public string Numero { get; set; }

		[JsonProperty("numeroOrcamento")]
		public string NumeroOrcamento { get; set; }

		[JsonProperty("sitcob")]
		public string SituacaoCobranca { get; set; }

		public int TipoDocumento { get; set; }

		[JsonProperty("valordup")]
		public double Valor { get; set; }

		[JsonProperty("vlrtot")]
		public double ValorTotal { get; set; }

		[JsonProperty("dtvenc")]
		public string Vencimento { get; set; }

		[JsonProperty("vendedor")]
		public string Vendedor { get; set; }
	}
}
