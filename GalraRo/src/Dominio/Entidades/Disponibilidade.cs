/*
 * Availability option read from JSON; Codigo is a string here even though its JSON field is "oid".
 */
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class Disponibilidade: DomainBase<Disponibilidade, IProdutoRepository, IProdutoRules>
    {
        [JsonProperty("oid")]
        public string Codigo { get; set; }
        
        [JsonProperty("nome")]
        public string Nome { get; set; }
        
        /// <summary>
        /// Selecionado is held as an int, not a bool, so it takes whatever integer the JSON field
        /// carries.
        /// </summary>
        [JsonProperty("selecionado")]
        public int Selecionado { get; set; }
    }
}
