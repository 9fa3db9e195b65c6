/*
 * Represents one entry in a quote's history: date, branch, user, releasing user, history text,
 * sale and checking statuses, password code, and fiscal coupon number and series.
 */
using GalraRo.Core;
using System;

namespace GalraRo.Venda.Contratos.Orcamento
{
    public class ItemHistoricoOrcamentoContract : ContractBase
    {
        public String CodigoSenha { get; set; }
        /// <summary>
        /// Unlike the other status fields, the checking status code is an int.
        /// </summary>
        public int CodigoSituacaoConferencia { get; set; }
        public String CodigoSituacaoVenda { get; set; }
        public DateTime Data { get; set; }
        public String Filial { get; set; }
        public String Historico { get; set; }
        public String NumeroCupomFiscal { get; set; }
        public String SerieCupomFiscal { get; set; }
        public String SituacaoConferencia { get; set; }
        public String SituacaoVenda { get; set; }
        public String Usuario { get; set; }
        public String UsuarioLiberacao { get; set; }
    }
}
