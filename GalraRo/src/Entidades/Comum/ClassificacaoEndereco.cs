/*
 * Code and name pair read from the JSON keys "oid" and "classificacao", with no repository of its
 * own.
 */
using GalraRo.Core;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Comum
{
	public class ClassificacaoEndereco : ObjectBase
	{
		[JsonProperty("oid")]
		public int Codigo { get; set; }
		[JsonProperty("classificacao")]
		public string Nome { get; set; }
	}
}
