/*
 * Holds a dated record with a code, observation text, type and user, each mapped to a lowercase
 * JSON name such as "oid" or "observacao" through Newtonsoft attributes.
 */
using System;
using GalraRo.Spring.Data;
using GalraRo.Repositorios.Cliente;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Cliente
{
	public class Acompanhamento : DomainBase<Acompanhamento, IClienteRepository, GalraRo.Regras.Cliente.IClienteRules>
	{
		[JsonProperty("oid")]
		public int Codigo { get; set; }

		[JsonProperty("data")]
		public DateTime Data { get; set; }

		[JsonProperty("observacao")]
		public string Observacao { get; set; }

		[JsonProperty("tipo")]
		public string Tipo { get; set; }

		[JsonProperty("usuario")]
		public string Usuario { get; set; }
	}
}
