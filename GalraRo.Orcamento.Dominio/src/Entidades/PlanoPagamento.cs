/*
 * Payment plan with a name. Unlike the sibling entities, its Codigo is a string, so an "oid" value
 * keeps leading zeros or letters exactly as sent.
 */
using Newtonsoft.Json;


using GalraRo.Core;
using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Entidades
{
   public class PlanoPagamento : DomainBaseNoRules<PlanoPagamento, IPlanoPagamentoRepository>
    {
        #region Propriedades
        [JsonProperty("oid")]
        public string Codigo { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        #endregion
    }
}
