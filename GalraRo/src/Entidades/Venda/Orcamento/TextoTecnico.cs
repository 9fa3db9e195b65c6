/*
 * Holds up to ten technical text lines for one product, each mapped to a key from "texto01" to
 * "texto10". Repository and rules access come from DomainBase, typed with the product repository
 * and product rules interfaces.
 */
using GalraRo.Regras.Produto;
using GalraRo.Repositorios.Produto;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class TextoTecnico : DomainBase<TextoTecnico, IProdutoRepository, IProdutoRules>
    {
        /// <summary>
        /// Non-nullable int, so a missing "codpro" key gives 0.
        /// </summary>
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
    }
}
