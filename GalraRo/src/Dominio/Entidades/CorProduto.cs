/*
 * Product color component read from JSON, using the product repository without a rules type; each
 * property maps to one named JSON field.
 */
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class CorProduto : DomainBaseNoRules<CorProduto, IProdutoRepository>
    {
        #region Properties
        [JsonProperty("codcomponente")]
        public string Codigo { get; set; }
        
        [JsonProperty("nomecomponente")]
        public string Nome { get; set; }

        [JsonProperty("codcomponenteexterno")]
        public string CodigoExterno { get; set; }
        
        [JsonProperty("codcomponenteexterno2")]
        public string CodigoExterno2 { get; set; }

        /// <summary>
        /// ExigeFundoLoc and Inativo are bool, so both stay false when their JSON fields are
        /// absent.
        /// </summary>
        [JsonProperty("exigefundoloc")]
        public bool ExigeFundoLoc { get; set; }

        [JsonProperty("inativo")]
        public bool Inativo { get; set; }
        #endregion
    }
}
