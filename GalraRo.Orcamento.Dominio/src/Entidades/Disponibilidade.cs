/*
 * Availability option read from JSON through its JsonProperty keys and tied to IProdutoRepository
 * and IProdutoRules by its base type's arguments; IProdutoRepository.ConsultarDisponibilidade
 * returns the full list of these.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class Disponibilidade : DomainBase<Disponibilidade, IProdutoRepository, IProdutoRules>
    {
        #region Propriedades

        [JsonProperty("oid")]
        public string Codigo { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("selecionado")]
        public int Selecionado { get; set; }

        #endregion
    }
}
