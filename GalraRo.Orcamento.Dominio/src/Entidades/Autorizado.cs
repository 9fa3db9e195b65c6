/*
 * Entity with a code, name, CPF/CNPJ document and note, served by IAutorizadoRepository through
 * DomainBaseNoRules; only Codigo and Nome carry JSON names.
 */
using Newtonsoft.Json;


using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Entidades
{
   public class Autorizado : DomainBaseNoRules<Autorizado, IAutorizadoRepository>
    {
        #region Propriedades
        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        /// <summary>
        /// With no JsonProperty, Json.NET uses the property name itself as the JSON key.
        /// </summary>
        public string CpfCnpj { get; set; }

        public string Observacao { get; set; }

        #endregion
    }
}
