/*
 * Serializable holder for an instalment count, with code and count mapped to the JSON fields "oid"
 * and "quantparcelas".
 */
using Newtonsoft.Json;
using GalraRo.Core;

namespace GalraRo.Entidades.Financeiro.Parcelamento
{
    public class ParcelaPlanoPagamento : ObjectBase
    {
        #region Propriedades

        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("quantparcelas")]
        public int Quantidade { get; set; }

        #endregion
    }
}
