/*
 * Delivery route with a string code and name mapped to the JSON keys "codigo" and "roteiro",
 * reached through the delivery repository.
 */
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Transporte
{
    public class RoteiroEntrega : DomainBaseNoRules<RoteiroEntrega, IEntregaRepository>
    {
        [JsonProperty("codigo")]
        public virtual string Codigo { get; set; }

        [JsonProperty("roteiro")]
        public virtual string Nome { get; set; }
    }
}
