/*
 * Reads an incoming fiscal note by its code, or the notes of an order, in read-only transactions
 * and maps the requested part to contracts. The payable and return-credit lookups throw when
 * nothing is found, while the item and order lookups return null.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Fiscal.NotaFiscal.Entrada;
using GalraRo.Fiscal.Contratos.NotaFiscal.Entrada;
using Spring.Transaction.Interceptor;

namespace GalraRo.Fiscal.Servicos
{
    public class NotaFiscalEntradaService : INotaFiscalEntradaService
    {
        [Transaction(ReadOnly = true)]
        public IList<ContaPagarNotaFiscalEntradaContract> ListarContasPagar(int codigoNotaFiscal)
        {
            var ef = NotaFiscalEntrada.Repository.Get(codigoNotaFiscal);

            // One test covers three cases: no note with this code, a null payables collection, or
            // an empty one. Each raises RegisterNotFoundException, so a returned list is never
            // empty.
            if (ef?.ContasPagar == null || !ef.ContasPagar.Any())
                throw new RegisterNotFoundException();

            return ef?.ContasPagar?.TransformList<ContaPagarNotaFiscalEntradaContract>();
        }

        [Transaction(ReadOnly = true)]
        public IList<ContaPagarNotaFiscalEntradaContract> ListarCreditoDevolucao(int codigoNotaFiscal)
        {
            var ef = NotaFiscalEntrada.Repository.Get(codigoNotaFiscal);

            // A missing note gives a null switch value, which matches no case and reaches the
            // not-found check below. Only the two listed credit forms stop with a message. Any
            // other form goes on to list receivables.
            switch (ef?.SituacaoDevolucao)
            {
                case SituacaoDevolucao.AbaterDuplicata:
                    throw new DomainLayerException("Forma de crédito escolhida: Abater em duplicata existente.");
                case SituacaoDevolucao.NaoAlterarfinanceiro:
                    throw new DomainLayerException("Forma de crédito escolhida: Não alterar o financeiro.");
            }

            if (ef?.ContasReceber == null || !ef.ContasReceber.Any())
                throw new RegisterNotFoundException();

            // Receivables are mapped to the same payable contract type that ListarContasPagar
            // returns.
            return ef?.ContasReceber?.TransformList<ContaPagarNotaFiscalEntradaContract>();
        }

        [Transaction(ReadOnly = true)]
        public IList<ItemNotaFiscalEntradaContract> ListarItens(int codigoNotaFiscal)
        {
            var ef = NotaFiscalEntrada.Repository.Get(codigoNotaFiscal);

            // Returns null when the note or its item collection is missing.
            return ef?.Itens?.TransformList<ItemNotaFiscalEntradaContract>();
        }

        [Transaction(ReadOnly = true)]
        public IList<NotaFiscalEntradaContract> ListarNotasDevolucaoPedido(int numeroPedido)
        {
            var ef = NotaFiscalEntrada.Repository.ListarNotasDevolucaoPedido(numeroPedido);

            return ef?.TransformList<NotaFiscalEntradaContract>();
        }
    }
}
