using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade sem regras que representa um bairro
    /// </summary>
    public class Bairro : DomainBaseNoRules<Bairro, IEnderecoRepository>
    {
        /// <summary>
        /// JSON field names bind to the repository's data; renaming them silently leaves these
        /// properties empty.
        /// </summary>
        [JsonProperty("oid")]
        public int Codigo { get; set; }
        
        [JsonProperty("bairro")]
        public string Nome { get; set; }
    }
}
