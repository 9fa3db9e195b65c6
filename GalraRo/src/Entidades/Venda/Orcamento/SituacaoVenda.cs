/*
 * A sale situation's code and description, read from "situacao" and "descricao". It is a class
 * distinct from the GalraRo.Comum.SituacaoVenda enum that OrcamentoLista uses.
 */
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class SituacaoVenda : DomainBaseNoRules<SituacaoVenda, IOrcamentoRepository>
    {
        [JsonProperty("situacao")]
        public String Codigo { get; set; }

        [JsonProperty("descricao")]
        public String Descricao { get; set; }
    }
}
