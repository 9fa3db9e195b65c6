/*
 * Entity pairing a code with a day count, serialized as "oid" and "dias". Its base class ties it
 * to the payment-plan repository, not to a repository of its own.
 */
using Newtonsoft.Json;


using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Entidades
{
   public class CarenciaParcelaPlanoPagamento : DomainBaseNoRules<CarenciaParcelaPlanoPagamento, IPlanoPagamentoRepository>
    {
        #region Propriedades
        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("dias")]
        public int Dias { get; set; }

        #endregion
    }
}
