/*
 * Describes an item sold outside stock, with code, description, unit price and unit bound from
 * JSON. Quantidade has no attribute and binds by its own name.
 */
namespace GalraRo.Entidades.Produto
{
    #region

    using GalraRo.Repositorios.Produto;
    using GalraRo.Spring.Data;

    using Newtonsoft.Json;

    #endregion

    public class ProdutoForaEstoque : DomainBaseNoRules<ProdutoForaEstoque, IProdutoRepository>
    {
        #region Properties

        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        [JsonProperty("precounitario")]
        public double PrecoUnitario { get; set; }

        public double Quantidade { get; set; }

        [JsonProperty("unidade")]
        public string Unidade { get; set; }

        #endregion
    }
}
