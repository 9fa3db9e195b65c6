/*
 * A serializable record of one budget history entry. It holds the date, branch, user, free text,
 * sale and checking situation codes with their texts, fiscal receipt number and series, and the
 * UsuarioLiberacao user. Each property is mapped to a short lowercase JSON name. It has no
 * behavior of its own and reaches the budget repository and rules only through its base class.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class HistoricoOrcamento : DomainBase<HistoricoOrcamento, IOrcamentoRepository, IOrcamentoRules>
    {
        [DataMember]
        [JsonProperty("codsen")]
        public string CodigoSenha { get; set; }

        /// <summary>
        /// The checking situation is held as an integer code here and as text in
        /// SituacaoConferencia.
        /// </summary>
        [DataMember]
        [JsonProperty("codsitconf")]
        public int CodigoSituacaoConferencia { get; set; }

        /// <summary>
        /// The sale situation code is a string, unlike the integer checking code above.
        /// </summary>
        [DataMember]
        [JsonProperty("codsitven")]
        public string CodigoSituacaoVenda { get; set; }

        [DataMember]
        [JsonProperty("data")]
        public DateTime Data { get; set; }

        [DataMember]
        [JsonProperty("filial")]
        public string Filial { get; set; }

        [DataMember]
        [JsonProperty("historico")]
        public string Historico { get; set; }

        [DataMember]
        [JsonProperty("numcupomfiscal")]
        public string NumeroCupomFiscal { get; set; }

        [DataMember]
        [JsonProperty("seriecupomfiscal")]
        public string SerieCupomFiscal { get; set; }

        [DataMember]
        [JsonProperty("sitconf")]
        public string SituacaoConferencia { get; set; }

        [DataMember]
        [JsonProperty("sitven")]
        public string SituacaoVenda { get; set; }

        [DataMember]
        [JsonProperty("usuario")]
        public string Usuario { get; set; }

        [DataMember]
        [JsonProperty("usulib")]
        public string UsuarioLiberacao { get; set; }
    }
}
