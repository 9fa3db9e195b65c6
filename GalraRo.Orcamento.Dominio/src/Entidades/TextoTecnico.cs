using Newtonsoft.Json;


using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Entidades
{
   /// <summary>
   /// Up to ten technical text lines for one product, keyed by codpro. It uses the product
   /// repository and rules.
   /// </summary>
   public class TextoTecnico : DomainBase<TextoTecnico, IProdutoRepository, IProdutoRules>
    {
        #region Propriedades
        [JsonProperty("codpro")]
        public int CodigoProduto { get; set; }

        [JsonProperty("texto01")]
        public string Texto01 { get; set; }

        [JsonProperty("texto02")]
        public string Texto02 { get; set; }

        [JsonProperty("texto03")]
        public string Texto03 { get; set; }

        [JsonProperty("texto04")]
        public string Texto04 { get; set; }

        [JsonProperty("texto05")]
        public string Texto05 { get; set; }

        [JsonProperty("texto06")]
        public string Texto06 { get; set; }

        [JsonProperty("texto07")]
        public string Texto07 { get; set; }

        [JsonProperty("texto08")]
        public string Texto08 { get; set; }

        [JsonProperty("texto09")]
        public string Texto09 { get; set; }

        [JsonProperty("texto10")]
        public string Texto10 { get; set; }

        #endregion
    }
}
