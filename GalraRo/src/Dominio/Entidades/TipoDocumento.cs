/*
 * Document type record read from JSON, where Codigo maps to the oid key and Descricao to documen.
 * The Serializable attribute also allows standard .NET serialization, and the base class provides
 * a repository without rules.
 */
using System;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    [Serializable]
    public class TipoDocumento : DomainBaseNoRules<TipoDocumento, ITipoDocumentoRepository>
    {
        #region Propriedades Public   

        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("cid")]
        public int Cid { get; set; }

        [JsonProperty("tipo")]
        public int Tipo { get; set; }

        [JsonProperty("documen")]
        public string Descricao { get; set; }

        [JsonProperty("tipoparcela")]
        public int TipoParcela { get; set; }

        #endregion
    }
}
