/*
 * Carries a credit limit read from three JSON keys. Limite and TipoCredito are text as received,
 * and only LimiteMensal is numeric.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades.Clientes
{
    public class LimiteCredito : DomainBase<LimiteCredito, IClienteRepository, IClienteRules>
    {
        [JsonProperty("limitedecredito")]
        public string Limite { get; set; }

        [JsonProperty("Descr_TipoCredito")]
        public string TipoCredito { get; set; }

        [JsonProperty("limitemensal")]
        public decimal LimiteMensal { get; set; }
    }
}
