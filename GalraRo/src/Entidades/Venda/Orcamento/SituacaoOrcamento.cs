/*
 * A quote situation with a code, description and situation text, built on Core.ObjectBase with
 * virtual properties. Codigo has no JsonProperty and keeps its own name.
 */
using Newtonsoft.Json;
using System;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class SituacaoOrcamento : Core.ObjectBase
    {
        public virtual int Codigo { get; set; }

        [JsonProperty("descricao")]
        public virtual String Descricao { get; set; }

        [JsonProperty("situacao")]
        public virtual String Situacao { get; set; }
    }
}
