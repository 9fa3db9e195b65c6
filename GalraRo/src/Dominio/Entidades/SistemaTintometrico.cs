/*
 * Code and description pair read from the oid and descricao keys; the base class ties it to the
 * product repository and rules.
 */
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class SistemaTintometrico : DomainBase<SistemaTintometrico, IProdutoRepository, IProdutoRules>
    {
        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }
    }
}
