/*
 * Copies an installment contract onto an installment object fetched through an InvokeContext built
 * from the quote. The object is read by the contract's Codigo and rejected if it is null or
 * DBNull. Its error log is then cleared, and each field is written by a separate context call, all
 * inside one using block so the context is disposed at the end.
 */
using System;
using GalraRo.Core;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Comum.Servicos;


using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Venda;

using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Venda.Contratos.Orcamento;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        /// <summary>
        /// Changes the fetched object in place and returns nothing. Throws if no installment is
        /// found for parcela.Codigo.
        /// </summary>
        public void AtualizarParcela(Entidades.Venda.Orcamento.Orcamento orcamento, ParcelaContract parcela)
        {
            using (var context = new InvokeContext(orcamento))
            {
                dynamic oOrcamento = new object();

                #region Obter o Orçamento

                oOrcamento = context.Read(
                    i => i.ObterPorId(parcela.Codigo),
                    i => i.oParcelamento);

                // A DBNull result is handled the same way as null, and the exception message names
                // the code that could not be loaded.
                if (oOrcamento == null || oOrcamento is DBNull)
                    throw new Exception(string.Format("Falha ao obter a parcela: {0} para edição", parcela.Codigo));

                #endregion

                #region Limpar o Tratamento

                // The error log is cleared before any field is written.
                context.Call(i => i.LimparLogErro(), i => oOrcamento, true, false, null, true);

                #endregion

                context.Call(i => i.dDataVencimento = parcela.Vencimento, i => oOrcamento, true, false, null, true);
                context.Call(i => i.nValorParcela = parcela.Valor, i => oOrcamento, true, false, null, true);
                context.Call(i => i.nOIDTipoDocumento = parcela.IdTipoDocumento, i => oOrcamento, true, false, null, true);
                // The type is stored as the text of its integer value, so an enum value of 3
                // becomes "3".
                context.Call(i => i.cTipoParcela = parcela.Tipo.ToInt32().ToString(), i => oOrcamento, true, false, null, true);
                context.Call(i => i.cNumeroDocumento = parcela.NumeroDocumento, i => oOrcamento, true, false, null, true);

                context.Call(i => i.lEntregarDocPagtoNaEntregaMercadoria = parcela.EntregarDocumentoPagamentoNaEntrega, i => oOrcamento, true, false, null, true);

                context.Call(i => i.cCodigoCMC7 = parcela.CodigoCMC7, i => oOrcamento, true, false, null, true);
                context.Call(i => i.cNumeroBanco = parcela.NumeroBanco, i => oOrcamento, true, false, null, true);
                context.Call(i => i.cNumeroAgencia = parcela.NumeroAgencia, i => oOrcamento, true, false, null, true);
                context.Call(i => i.cNumeroConta = parcela.NumeroConta, i => oOrcamento, true, false, null, true);
                // A missing bearer account is written as 0, not as null.
                context.Call(i => i.nContaPortadora = parcela.ContaPortadora.HasValue ? (int)parcela.ContaPortadora : 0, i => oOrcamento, true, false, null, true);

                // When the type is 2 and the card installment count is zero or less, the count is
                // not written, and the object keeps its current value.
                if ((parcela.Tipo.ToInt32() != 2 || parcela.QuantidadeParcelasCartao > 0)) context.Call(i => i.nQtdeParcelasCartao = parcela.QuantidadeParcelasCartao, i => oOrcamento, true, false, null, true);
            }
        }
    }
}
