/*
 * CorProduto is a colour component of a product, read from JSON through lowercase keys, and it
 * adds no behaviour to its base class.
 */
using GalraRo.Entidades.Produto;
using GalraRo.Repositorios.Produto;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Produto
{
    public class CorProduto : DomainBaseNoRules<CorProduto, IProdutoRepository>
    {
        [JsonProperty("codcomponente")]
        public string Codigo { get; set; }
        [JsonProperty("codcomponenteexterno")]
        public string CodigoExterno { get; set; }
        [JsonProperty("codcomponenteexterno2")]
        public string CodigoExterno2 { get; set; }
        /// <summary>
        /// These booleans fall back to false when their keys are absent.
        /// </summary>
        [JsonProperty("exigefundoloc")]
        public bool ExigeFundoLoc { get; set; }
        [JsonProperty("inativo")]
        public bool Inativo { get; set; }
        [JsonProperty("nomecomponente")]
        public string Nome { get; set; }
    }
}
