/*
 * Updates one installment of a budget through a dynamic object reached via an InvokeContext built
 * on the budget. The installment is looked up by its Codigo, and a null or DBNull result stops the
 * method with an exception. Each field of the ParcelaContract is then written to that object by
 * its own Call. After that, any pending user message and then any errors are raised as exceptions.
 */
using System;
using GalraRo.Core;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
  public partial class OrcamentoRules : IOrcamentoRules
  {
    public void AtualizarParcela(global::GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, ParcelaContract parcela)
    {
      // The context is disposed when the block ends, whether it completes or one of the checks
      // throws.
      using (InvokeContext invoke = new InvokeContext(orcamento))
      {
        dynamic parcelaDynamic = new System.Object();

        // Reads through the context, pairing the ObterPorId lookup by the contract's Codigo with
        // the oParcelamento member.
        parcelaDynamic = invoke.Read(
            (dynamic i) => i.ObterPorId(parcela.Codigo),
            (dynamic i) => i.oParcelamento);

        // Se o objeto for nulo (não deveria ocorrer mas isso deve ser testado)
        if (
          parcelaDynamic == null ||
          (
            parcelaDynamic is System.DBNull
          )
        )
        {
          throw new System.Exception(string.Format("Falha ao obter a parcela: {0} para edição", parcela.Codigo));
        }

        // Each Call below pairs one action with a selector returning the fetched installment.
        // LimparLogErro runs first, ahead of every assignment and of the final checks.
        invoke.Call(
            (dynamic i) => i.LimparLogErro(),
            i => parcelaDynamic);

        invoke.Call(
            (dynamic i) => i.dDataVencimento = parcela.Vencimento,
            i => parcelaDynamic);

        invoke.Call(
            (dynamic i) => i.nValorParcela = parcela.Valor,
            i => parcelaDynamic);

        invoke.Call(
            (dynamic i) => i.nOIDTipoDocumento = parcela.IdTipoDocumento,
            i => parcelaDynamic);

        // Tipo is sent as its numeric value written as text, so a value of 2 becomes "2".
        invoke.Call(
            (dynamic i) => i.cTipoParcela = parcela.Tipo.ToInt32().ToString(),
            i => parcelaDynamic);

        invoke.Call(
            (dynamic i) => i.cNumeroDocumento = parcela.NumeroDocumento,
            i => parcelaDynamic);

        invoke.Call(
            (dynamic i) => i.lEntregarDocPagtoNaEntregaMercadoria = parcela.EntregarDocumentoPagamentoNaEntrega,
            i => parcelaDynamic);

        invoke.Call(
            (dynamic i) => i.cCodigoCMC7 = parcela.CodigoCMC7,
            i => parcelaDynamic);

        invoke.Call(
            (dynamic i) => i.cNumeroBanco = parcela.NumeroBanco,
            i => parcelaDynamic);

        invoke.Call(
            (dynamic i) => i.cNumeroAgencia = parcela.NumeroAgencia,
            i => parcelaDynamic);

        invoke.Call(
            (dynamic i) => i.cNumeroConta = parcela.NumeroConta,
            i => parcelaDynamic);

        // A ContaPortadora without a value is written as 0.
        invoke.Call(
            (dynamic i) => i.nContaPortadora = parcela.ContaPortadora.HasValue ? parcela.ContaPortadora.Value : 0,
            i => parcelaDynamic);

        // Sempre verificar se existe mensagem pra ser lançada para o usuário
        invoke.ThrowUserMessageIfExists<AtualizarParcelaContract>(orcamento);
        // Verificar se existe erros no Fenix
        invoke.ThrowErrorsIfExists();

      }
    }
  }
}
