/*
 * Per-branch stock quantity from JSON; unlike Estoque, Quantidade is a double and the branch
 * property is the lowercase filial.
 */
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class EstoqueDeposito : DomainBase<EstoqueDeposito, IProdutoRepository, Regras.IProdutoRules>
    {
        [JsonProperty("filial")]
        public string filial { get; set; }

        [JsonProperty("quantidade")]
        public double Quantidade { get; set; }
    }
}
