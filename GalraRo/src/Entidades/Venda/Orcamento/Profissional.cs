/*
 * A professional linked to quotes. Codigo and Nome are read from the JSON keys "oid" and
 * "profissional", while Externo and Identificador use their own names. Repository access comes
 * from DomainBaseNoRules, with no rules type.
 */
using GalraRo.Core.Contexts;
using GalraRo.Entidades.Comum;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class Profissional : DomainBaseNoRules<Profissional, IProfissionalRepository>
    {
        [JsonProperty("oid")]
        public Int32 Codigo { get; set; }

        public Boolean Externo { get; set; }
        
        public int Identificador { get; set; }

        [JsonProperty("profissional")]
        public String Nome { get; set; }
    }
}
