/*
 * A sale situation whose code comes from JSON "situacao" and description from "descricao". Its
 * base class ties it to the budget repository.
 */
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class SituacaoVenda : DomainBaseNoRules<SituacaoVenda, IOrcamentoRepository>
    {
        [JsonProperty("situacao")]
        public string Codigo { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }
    }
}
