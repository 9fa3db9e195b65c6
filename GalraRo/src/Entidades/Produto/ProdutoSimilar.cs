/*
 * Describes a product similar to another, read from JSON with its supplier, reference, units and
 * sale price. Preco has no attribute, so it binds by name, separately from PrecoVenda, which maps
 * "precoven".
 */
namespace GalraRo.Entidades.Produto
{
    #region


    using GalraRo.Core;

    using Newtonsoft.Json;

    #endregion

    public class ProdutoSimilar : ObjectBase
    {
        #region Properties

        [JsonProperty("codpro")]
        public virtual string Codigo { get; set; }

        [JsonProperty("descr")]
        public virtual string Descricao { get; set; }

        [JsonProperty("nomefor")]
        public virtual string Fornecedor { get; set; }

        public virtual double Preco { get; set; }

        [JsonProperty("precoven")]
        public virtual double PrecoVenda { get; set; }

        [JsonProperty("produto")]
        public virtual string Referencia { get; set; }

        [JsonProperty("und")]
        public virtual string Unidade { get; set; }

        [JsonProperty("unid1")]
        public virtual string Unidade1 { get; set; }


        #endregion
    }
}
