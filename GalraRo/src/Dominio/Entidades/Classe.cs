/*
 * Product class record read from JSON, each property bound to a named JSON field, sharing the
 * product repository and rules through DomainBase like the other product-side entities.
 */
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class Classe :
        DomainBase<Classe, IProdutoRepository, IProdutoRules>
    {
        #region Properties
        /// <summary>
        /// Codigo has no JsonProperty attribute, so Json.NET binds it only by its own property
        /// name.
        /// </summary>
        public virtual string Codigo { get; set; }
        
        [JsonProperty("hierarquiamascara")]
        public virtual string Hierarquia { get; set; }
        
        [JsonProperty("nivel")]
        public virtual int Nivel { get; set; }
        
        [JsonProperty("nome")]
        public virtual string Nome { get; set; }
        
        [JsonProperty("clasprod")]
        public virtual string ClasseProduto { get; set; }

        [JsonProperty("atualizado")]
        public virtual string Atualizado { get; set; }
        
        [JsonProperty("descr")]
        public virtual string Descricao { get; set; }
        #endregion
    }
}
