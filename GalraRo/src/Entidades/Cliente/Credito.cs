/*
 * Carries credit figures (available, total, used), a due date, a number and a series as a
 * customer-domain entity. Every property but CreditoUtilizado binds through a JsonProperty name;
 * CreditoUtilizado carries a Map attribute naming "creditoutilizado" instead.
 */
using System;
using GalraRo.Core.Reflection;
using GalraRo.Spring.Data;
using GalraRo.Repositorios.Cliente;
using GalraRo.Regras.Cliente;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Cliente
{
	public class Credito : DomainBase<Credito, IClienteRepository, IClienteRules>
	{
		[JsonProperty("oid")]
		public int Codigo { get; set; }

		[JsonProperty("creditoDisponivel")]
		public decimal CreditoDisponivel { get; set; }

		[JsonProperty("creditototal")]
		public decimal CreditoTotal { get; set; }

		[Map("creditoutilizado")]
		public decimal CreditoUtilizado { get; set; }

		[JsonProperty("datavencimento")]
		public DateTime DataVencimento { get; set; }

		[JsonProperty("numero")]
		public string Numero { get; set; }

		[JsonProperty("serie")]
		public string Serie { get; set; }
	}
}
