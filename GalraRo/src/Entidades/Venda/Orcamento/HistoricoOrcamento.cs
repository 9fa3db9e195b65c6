/*
 * History entry of a quote, with sale and conference situation codes and texts, date, branch,
 * text, user, releasing user and the fiscal coupon number and series, all bound to lowercase JSON
 * keys. It is tied to the quote repository and rules types rather than types of its own.
 */
using System;
using Newtonsoft.Json;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Venda;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class HistoricoOrcamento : DomainBase<HistoricoOrcamento, IOrcamentoRepository, IOrcamentoRules>
    {
        [JsonProperty("codsen")]
        public string CodigoSenha { get; set; }

        /// <summary>
        /// The conference code is an int while the sale code is a string, so the JSON must carry a
        /// number here.
        /// </summary>
        [JsonProperty("codsitconf")]
        public int CodigoSituacaoConferencia { get; set; }

        [JsonProperty("codsitven")]
        public string CodigoSituacaoVenda { get; set; }

        /// <summary>
        /// Not nullable: when the key is absent from the JSON, Json.NET leaves default(DateTime).
        /// </summary>
        [JsonProperty("data")]
        public DateTime Data { get; set; }

        [JsonProperty("filial")]
        public string Filial { get; set; }

        [JsonProperty("historico")]
        public string Historico { get; set; }

        [JsonProperty("numcupomfiscal")]
        public string NumeroCupomFiscal { get; set; }

        [JsonProperty("seriecupomfiscal")]
        public string SerieCupomFiscal { get; set; }
        
        [JsonProperty("sitconf")]
        public string SituacaoConferencia { get; set; }

        [JsonProperty("sitven")]
        public string SituacaoVenda { get; set; }

        [JsonProperty("usuario")]
        public string Usuario { get; set; }
        
        [JsonProperty("usulib")]
        public string UsuarioLiberacao { get; set; }
    }
}
