/*
 * Plain holder whose code and name are read and written as the JSON fields "oid" and "nome".
 */
using GalraRo.Repositorios.Financeiro.Parcelamento;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Financeiro
{
    public class ContaPortadora
    {
        #region Propriedades

        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        #endregion
    }
}
