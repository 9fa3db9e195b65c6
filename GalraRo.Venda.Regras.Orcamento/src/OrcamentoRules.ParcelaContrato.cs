/*
 * Writes the document number, bank, agency and account of one contract installment into an
 * orcamento's financing data through an InvokeContext. It walks a chain of dynamic objects: the
 * orcamento's oParcelamento, the entry returned by Obter for the installment count, that entry's
 * oParcelasFinanciamento, and then the installment whose id matches parcelaContrato.Codigo. It
 * throws if the count is not positive or if any lookup yields null or DBNull, so no field is
 * written unless the whole chain resolves.
 */
using System;
using GalraRo.Core;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Venda.Orcamento;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        /// <summary>
        /// Atualizar Parcela Contrato.
        /// </summary>

        public void AtualizarParcelaContrato(Entidades.Venda.Orcamento.Orcamento orcamento, ParcelaContract parcelaContrato)
        {

            // All reads and writes below go through this context, which is disposed when the block
            // ends.
            using (var contexto = new InvokeContext(orcamento))
            {
                dynamic contrato = new object();
                dynamic parcelas = new object();
                dynamic parcela = new object();

                int quantParcelas = 0;

                string codigoModelo = contexto.Read(i => i.ObterParcelamento(), s => s.oParcelamento);
                quantParcelas = contexto.Read(i => i.ObterQuantidade(), s => s.oParcelamento);

                if (quantParcelas <= 0)
                    throw new Exception("Falha ao obter a parcelas do orçamento para edição");

               
                // The count itself is the argument to Obter, so with 3 installments the lookup is
                // Obter(3).
                contrato = contexto.Read(i => i.Obter(quantParcelas), s => s.oParcelamento);

                if (contrato == null || contrato is System.DBNull)
                    throw new Exception($"Falha ao obter a parcela {quantParcelas} para edição");


                parcelas = contexto.Read(i => i.oParcelasFinanciamento, s => contrato);

                if (parcelas == null || parcelas is System.DBNull)
                    throw new Exception("Falha ao obter parcelas do contrato de financiamento para edição");


                // The installment is found by parcelaContrato.Codigo, and an unknown id leads to
                // the exception below.
                parcela = contexto.Read(i => i.ObterPorId(parcelaContrato.Codigo), s => parcelas);


                if (parcela == null || parcela is System.DBNull)
                    throw new Exception($"Falha ao obter a parcela: {parcelaContrato.Codigo} para edição");


                // The error log is cleared before the four field assignments that follow.
                contexto.Call(i => i.LimparLogErro(), s => parcela, true, false, null, true);
                contexto.Call(i => i.cNumeroDocumento = parcelaContrato.NumeroDocumento, s => parcela, true, false, null, true);
                contexto.Call(i => i.cNumeroBanco = parcelaContrato.NumeroBanco, s => parcela, true, false, null, true);
                contexto.Call(i => i.cNumeroAgencia = parcelaContrato.NumeroAgencia, s => parcela, true, false, null, true);
                contexto.Call(i => i.cNumeroConta = parcelaContrato.NumeroConta, s => parcela, true, false, null, true);
            }
        }
    }
}
