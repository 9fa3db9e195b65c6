/*
 * Repository-backed document type mapped to JSON fields such as "cid", "oid", "tipo" and
 * "tipoparcela".
 */
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Financeiro
{
    public class TipoDocumento : DomainBaseNoRules<TipoDocumento, ITipoDocumentoRepository>
    {
        [JsonProperty("cid")]
        public int Cid { get; set; }

        [JsonProperty("oid")]
        public int Codigo { get; set; }

        [JsonProperty("documen")]
        public string Descricao { get; set; }

        [JsonProperty("tipo")]
        public int Tipo { get; set; }

        [JsonProperty("tipoparcela")]
        public int TipoParcela { get; set; }

        /// <summary>
        /// Neither instalment limit has a JsonProperty attribute, so Newtonsoft uses the property
        /// names; nothing here checks the minimum against the maximum.
        /// </summary>
        public int QuantidadeMinimaParcelaVista { get; set; }

        public int QuantidadeMaximaParcelaVista { get; set; }

    }
}
