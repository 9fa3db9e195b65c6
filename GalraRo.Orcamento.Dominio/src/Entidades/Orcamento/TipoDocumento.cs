/*
 * Document type read from JSON and tied to IOrcamentoRepository and IOrcamentoRules through its
 * base type; Descricao comes from the documen key and the three int codes from oid, cid and tipo.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
	public class TipoDocumento : DomainBase<TipoDocumento, IOrcamentoRepository, IOrcamentoRules>
    {
		[JsonProperty("oid")]
		public int Codigo { get; set; }

        [JsonProperty("cid")]
        public int Cid { get; set; }

        [JsonProperty("tipo")]
        public int Tipo { get; set; }

        [JsonProperty("documen")]
        public string Descricao { get; set; }
    }
}
