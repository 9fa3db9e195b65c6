using GalraRo.Core;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade que representa a classificacao do endereco
    /// </summary>
    public class ClassificacaoEndereco : ObjectBase
    {
        /// <summary>
        /// Binds the service fields to Codigo and Nome; the attribute names must match the incoming
        /// JSON.
        /// </summary>
        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("classificacao")]
        public string Nome { get; set; }
    }
}
