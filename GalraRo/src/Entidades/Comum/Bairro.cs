/*
 * Holds a code and a name read from the JSON keys "oid" and "bairro", with no rules, and is
 * reached through IEnderecoRepository.
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Comum
{
	public class Bairro : DomainBaseNoRules<Bairro, IEnderecoRepository>
	{
		[JsonProperty("oid")]
		public int Codigo { get; set; }
		[JsonProperty("bairro")]
		public string Nome { get; set; }
	}
}
