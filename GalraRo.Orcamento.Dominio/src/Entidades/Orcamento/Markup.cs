/*
 * Result of a markup query, with per-product rows read from JSON "retorno1" into Produtos and
 * budget totals from "retorno2" into Valores.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class Markup : DomainBase<Markup, IOrcamentoRepository, IOrcamentoRules> 
    {
        [JsonProperty("retorno1")]
        public IList<ProdutoMarkup> Produtos { get; set; }

        [JsonProperty("retorno2")]
        public ValoresMarkup Valores { get; set; }
    }
}
