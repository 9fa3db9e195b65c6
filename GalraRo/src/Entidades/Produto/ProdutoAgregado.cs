/*
 * Holds an aggregated product from JSON with its code, description, reference and unit. Preco and
 * Quantidade carry no attribute, so Newtonsoft binds them by property name.
 */
namespace GalraRo.Entidades.Produto
{
    #region

    using GalraRo.Core;

    using Newtonsoft.Json;
    #endregion

    public class ProdutoAgregado : ObjectBase
    {
        #region Properties

        [JsonProperty("codpro")]
        public virtual string Codigo { get; set; }

        [JsonProperty("descr")]
        public virtual string Descricao { get; set; }

        public virtual double Preco { get; set; }

        public virtual double Quantidade { get; set; }

        [JsonProperty("produto")]
        public virtual string Referencia { get; set; }

        [JsonProperty("und")]
        public virtual string UnidadeAgregado { get; set; }

        #endregion
    }
}
