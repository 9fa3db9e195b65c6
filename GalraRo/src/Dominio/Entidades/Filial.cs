using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade Filial
    /// </summary>
    [System.Serializable]
    public class Filial : DomainBase<Filial, IFilialRepository, IFilialRules>
    {
        #region Properties
        /// <summary>
        /// Oid da Filial no Fenix
        /// </summary>
        [JsonProperty("oid")]
        public virtual int Oid { get; set; }

        /// <summary>
        /// Obtém/Define o valor do codigo da Filial
        /// </summary>
        [JsonProperty("filial")]
        public virtual string Codigo { get; set; }

        /// <summary>
        /// Obtém/Define o valor do identificador da Filial
        /// </summary>
        [JsonProperty("Identificador")]
        public virtual string Identificador { get; set; }

        /// <summary>
        /// Obtém/Define o valor do nome da Filial
        /// </summary>
        [JsonProperty("nome")]
        public virtual string Nome { get; set; }
                
        /// <summary>
        /// Obtém/Define o valor da propriedade Aditivos
        /// </summary>
        public virtual IList<Aditivo> Aditivos { get; set; }

        #endregion Properties
    }
}
