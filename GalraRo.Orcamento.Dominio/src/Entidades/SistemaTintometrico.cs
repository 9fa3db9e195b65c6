/*
 * Tinting-system entry with an int code read from oid and a description, listed by
 * IProdutoRepository.ConsultarSistemaTintometrico and tied to IProdutoRules through its base type.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class SistemaTintometrico : DomainBase<SistemaTintometrico, IProdutoRepository, IProdutoRules>
    {
        #region Propriedades

        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        #endregion
    }
}
