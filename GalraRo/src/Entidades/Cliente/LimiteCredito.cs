/*
 * LimiteCredito carries a limit, a monthly limit and a credit type description, each bound by
 * JsonProperty to a fixed JSON key; IClienteRepository.ConsultarLimiteCredito returns this type.
 */
using GalraRo.Regras.Cliente;
using GalraRo.Repositorios.Cliente;
using Newtonsoft.Json;
using System;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Cliente
{
    public class LimiteCredito : DomainBase<LimiteCredito, IClienteRepository, IClienteRules>
    {
        [JsonProperty("limitedecredito")]
        public double Limite { get; set; }

        /// <summary>
        /// LimiteMensal is a decimal here, while Limite is a double.
        /// </summary>
        [JsonProperty("limitemensal")]
        public Decimal LimiteMensal { get; set; }
                
        [JsonProperty("Descr_TipoCredito")]
        public string TipoCredito { get; set; }
    }
}
