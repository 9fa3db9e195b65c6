/*
 * Branch record tied to IFilialRepository and IFilialRules by its base type's arguments;
 * IFilialRepository fetches one of these by code string or lists them all.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
	public class Filial : DomainBase<Filial, IFilialRepository, IFilialRules>
    {
	    public int Oid { get; set; }

        [JsonProperty("oid")]
        public string Codigo { get; set; }

        [JsonProperty("Identificador")]
        public string Identificador { get; set; }

        [JsonProperty("nome")]
        public string Descricao { get; set; }
    }
}
