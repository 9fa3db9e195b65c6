/*
 * Entity pairing a code with an installment count, serialized as "oid" and "quantparcelas". It is
 * served by the payment-plan repository through DomainBaseNoRules.
 */
using Newtonsoft.Json;


using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Entidades
{
   public class ParcelaPlanoPagamento : DomainBaseNoRules<ParcelaPlanoPagamento, IPlanoPagamentoRepository>
    {
        #region Propriedades
        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("quantparcelas")]
        public int Quantidade { get; set; }

        #endregion
    }
}
