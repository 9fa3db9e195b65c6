/*
 * A serializable pair of integer code and name, mapped to the JSON fields "oid" and "nome".
 */
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class ContaPortadora
    {
        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }
    }
}
