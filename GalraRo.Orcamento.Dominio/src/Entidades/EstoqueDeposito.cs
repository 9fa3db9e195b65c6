/*
 * Holds one branch's quantity, read from the JSON keys filial and quantidade; unlike Estoque, the
 * quantity here is a double rather than a decimal.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class EstoqueDeposito : DomainBase<EstoqueDeposito, IProdutoRepository, IProdutoRules>
    {
        #region Propriedades

        [JsonProperty("filial")]
        public string filial { get; set; }

        [JsonProperty("quantidade")]
        public double Quantidade { get; set; }

        #endregion
    }
}
