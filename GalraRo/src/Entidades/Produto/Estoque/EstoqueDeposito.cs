/*
 * Carries a branch and quantity pair deserialized from JSON under the keys "filial" and
 * "quantidade", with no logic beyond its DomainBase base.
 */
namespace GalraRo.Entidades.Produto.Estoque
{
    #region

    using GalraRo.Regras.Produto;
    using GalraRo.Repositorios.Produto;
    using GalraRo.Spring.Data;

    using Newtonsoft.Json;

    #endregion

    public class EstoqueDeposito : 
        DomainBase<EstoqueDeposito, IProdutoRepository, IProdutoRules>
    {
        #region Properties

        [JsonProperty("filial")]
        public string filial { get; set; }
        
        [JsonProperty("quantidade")]
        public double Quantidade { get; set; }

        #endregion
    }
}
