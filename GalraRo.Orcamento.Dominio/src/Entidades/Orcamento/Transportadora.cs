/*
 * A carrier with a string code and name, mapped to JSON "codigo" and "nome". Its base class ties
 * it to the budget carrier repository.
 */
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class Transportadora : DomainBaseNoRules<Transportadora, ITransportadoraOrcamentoRepository> 
    {
        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }
    }
}
