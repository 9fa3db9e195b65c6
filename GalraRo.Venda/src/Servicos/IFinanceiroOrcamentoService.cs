/*
 * Interface, registered under FinanceiroOrcamentoService, for editing a quote's instalments. Every
 * operation takes the quote's string identifier. Updating an instalment, updating it for a
 * contract and deleting instalments each return their own result contract; the rest return lookup
 * lists and values for the instalment editor.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Financeiro.Contratos;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Venda.Contratos.Orcamento;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// A quote's instalments (cut from FinanceiroOrcamentoService).
    /// </summary>
    [ObjectMap("FinanceiroOrcamentoService")]
    public interface IFinanceiroOrcamentoService
    {
        AtualizarParcelaContract AtualizarParcela(string identificadorOrcamento, ParcelaContract parcela);

        AtualizarParcelaContratoContract AtualizarParcelaContrato(string identificadorOrcamento, ParcelaContract parcela);

        ExcluirParcelasContract ExcluirParcelas(string identificadorOrcamento, IList<ParcelaContract> parcelas);

        IList<ContaPortadoraContract> ListarContasPortadoras(string identificadorOrcamento);

        /// <summary>
        /// tipoParcela defaults to null for callers compiled against this interface.
        /// </summary>
        IList<TipoDocumentoContract> ListarTiposDocumentoParaEdicao(string identificadorOrcamento, Financeiro.TipoParcela? tipoParcela = null);

        IList<TipoParcelaContract> ListarTiposParcelas(string identificadorOrcamento);

        TipoDocumentoContract ObterTipoDocumento(string identificadorOrcamento);

        double ObterValorRestanteParcela(string identificadorOrcamento);
    }
}
