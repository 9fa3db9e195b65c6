/*
 * A delivery type with a string code and description, mapped to JSON "codigo" and "descricao" and
 * tied to its own repository.
 */
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class TipoEntrega : DomainBaseNoRules<TipoEntrega, ITipoEntregaRepository>
    {

        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }
    }
}
