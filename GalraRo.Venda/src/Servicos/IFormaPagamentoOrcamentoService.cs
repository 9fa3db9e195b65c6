/*
 * Interface, registered under FormaPagamentoOrcamentoService, for a quote's payment method data.
 * Every operation is keyed by the quote's string identifier, and document types are listed per
 * payment method code.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Financeiro.Contratos;
using GalraRo.Financeiro.Contratos.Parcelamento;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// A quote's payment methods, document types and instalments (cut from
    /// FormaPagamentoOrcamentoService).
    /// </summary>
    [ObjectMap("FormaPagamentoOrcamentoService")]
    public interface IFormaPagamentoOrcamentoService
    {
        IList<FormaPagamentoContract> ListarFormasPagamento(string identificadorOrcamento);

        IList<TipoDocumentoContract> ListarTiposDocumento(string identificadorOrcamento, int codigoFormaPagamento);

        FormaPagamentoContract ObterFormaPagamento(string identificadorOrcamento);

        IList<ParcelaContract> ObterParcelas(string identificadorOrcamento);
    }
}
