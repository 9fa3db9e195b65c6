using Newtonsoft.Json;


using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    /// <summary>
    /// The "profissional" JSON key fills Nome. Identificador and Externo have no JSON names.
    /// </summary>
    public class Profissional : DomainBaseNoRules<Profissional, IProfissionalRepository>
    {
        #region Propriedades
        [JsonProperty("oid")]
        public int Codigo { get; set; }

        public int Identificador { get; set; }

        [JsonProperty("profissional")]
        public string Nome { get; set; }

        public bool Externo { get; set; }

        #endregion
    }
}
