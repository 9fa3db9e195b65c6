/*
 * Disponibilidade is an availability option with a code, a name and an integer selection flag,
 * each bound to a JSON key.
 */
using GalraRo.Entidades.Produto;
using GalraRo.Regras.Produto;
using GalraRo.Repositorios.Produto;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Produto
{
    public class Disponibilidade : DomainBase<Disponibilidade, IProdutoRepository, IProdutoRules>
    {
        [JsonProperty("oid")]
        public string Codigo { get; set; }
        [JsonProperty("nome")]
        public string Nome { get; set; }
        [JsonProperty("selecionado")]
        public int Selecionado { get; set; }
    }
}
