/*
 * A delivery type as a code and description pair. TipoEntregaOrcamento looks it up by code to show
 * its description.
 */
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class TipoEntrega : DomainBaseNoRules<TipoEntrega, ITipoEntregaRepository>
    {
        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }
    }
}
