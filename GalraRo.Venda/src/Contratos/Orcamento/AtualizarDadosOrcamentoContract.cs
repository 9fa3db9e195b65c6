/*
 * Holds the editable header fields of an existing quote: validity date, sale purpose, customer
 * purchase order, status, operation type, the authorised-sale flag, and the invoice and quote
 * notes with a free-text option.
 */
using GalraRo.Comum;
using GalraRo.Core;
using System;

namespace GalraRo.Venda.Contratos.Orcamento
{
    public class AtualizarDadosOrcamentoContract : ContractBase
    {
        public DateTime? DataValidade { get; set; }
        public string FinalidadeVenda { get; set; }
        public string PedidoCompraCliente { get; set; }
        /// <summary>
        /// Nullable, so a request can leave the status unset while changing other fields.
        /// </summary>
        public SituacaoVenda? Situacao { get; set; }
        public int TipoOperacao { get; set; }
        public bool VendaComAutorizado { get; set; }
        public string ObservacaoNF { get; set; }
        public string ObservacaoOrcamento { get; set; }
        public bool UsarObservacaoTextoLivreNF { get; set; }
    }
}
