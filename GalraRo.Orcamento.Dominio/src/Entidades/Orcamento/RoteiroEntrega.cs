/*
 * A delivery route with a string code and a name, where the name is read from the JSON field
 * "roteiro". Its base class ties it to the delivery repository.
 */
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class RoteiroEntrega : DomainBaseNoRules<RoteiroEntrega, IEntregaRepository>
    {
        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        [JsonProperty("roteiro")] 
        public string Nome { get; set; }
    }
}
