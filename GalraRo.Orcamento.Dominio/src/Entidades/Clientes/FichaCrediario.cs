/*
 * A description and value pair from a customer's credit file; Cliente keeps a list of these, and
 * the value stays as text rather than a number.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades.Clientes
{
    public class FichaCrediario : DomainBase<FichaCrediario, IClienteRepository, IClienteRules>
    {
        #region Properties

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        [JsonProperty("valor")]
        public string Valor { get; set; }

        #endregion Properties
    }
}
