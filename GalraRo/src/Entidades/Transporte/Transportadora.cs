/*
 * Carrier entity mapped from JSON by "codigo" and "nome"; Placa has no attribute and serializes
 * under its own name.
 */
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Transporte
{
    public class Transportadora : DomainBaseNoRules<Transportadora, ITransportadoraOrcamentoRepository>
    {
        [JsonProperty("codigo")]
        public virtual string Codigo { get; set; }

        [JsonProperty("nome")]
        public virtual string Nome { get; set; }

        public virtual string Placa { get; set; }
    }
}
