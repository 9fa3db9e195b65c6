/*
 * Pairs an id, read from "oid", with a description, and has no logic beyond what its DomainBase
 * type arguments provide.
 */
namespace GalraRo.Entidades.Produto
{
    #region

    using GalraRo.Regras.Produto;
    using GalraRo.Repositorios.Produto;
    using GalraRo.Spring.Data;

    using Newtonsoft.Json;

    #endregion

    public class SistemaTintometrico : DomainBase<SistemaTintometrico, IProdutoRepository, IProdutoRules>
    {
        #region Properties

        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        #endregion
    }
}
