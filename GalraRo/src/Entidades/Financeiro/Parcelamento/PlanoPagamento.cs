/*
 * Repository-backed plan with a text code and a name, read and written as the JSON fields "oid"
 * and "nome"; unlike FormaPagamento's, its code is a string.
 */
using GalraRo.Repositorios.Financeiro.Parcelamento;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Financeiro.Parcelamento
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
