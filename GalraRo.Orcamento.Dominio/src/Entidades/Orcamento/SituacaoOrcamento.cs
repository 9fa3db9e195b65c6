/*
 * A budget situation with description and situation texts, both virtual and mapped to lowercase
 * JSON names.
 */
using GalraRo.Core;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class SituacaoOrcamento : ObjectBase
    {
        [JsonProperty("descricao")]
        public virtual string Descricao { get; set; }

        [JsonProperty("situacao")]
        public virtual string Situacao { get; set; }
    }
}
