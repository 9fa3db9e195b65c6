/*
 * Describes a product line outside stock, with its code, description, unit price and unit mapped
 * from JSON keys. The base class supplies only a product repository and no rules.
 */
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class ProdutoForaEstoque : DomainBaseNoRules<ProdutoForaEstoque, IProdutoRepository>
    {
        #region Propriedades Public 
        
        /// <summary>
        /// Has no JsonProperty, so Newtonsoft binds it by its own property name.
        /// </summary>
        public double Quantidade { get; set; }

        [JsonProperty("codigo")]
        public string Codigo { get; set; }
        
        [JsonProperty("descricao")]
        public string Descricao { get; set; }
        
        [JsonProperty("precounitario")]
        public double PrecoUnitario { get; set; }
        
        [JsonProperty("unidade")]
        public string Unidade { get; set; }

        #endregion
    }
}
