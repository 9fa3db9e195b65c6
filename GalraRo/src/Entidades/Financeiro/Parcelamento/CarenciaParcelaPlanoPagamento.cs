/*
 * Serializable holder for a grace period, with code and days mapped to the JSON fields "oid" and
 * "dias".
 */
using Newtonsoft.Json;
using GalraRo.Core;

namespace GalraRo.Entidades.Financeiro.Parcelamento
{
    public class CarenciaParcelaPlanoPagamento : ObjectBase
    {
        #region Propriedades

        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("dias")]
        public int Dias { get; set; }

        #endregion
    }
}
