/*
 * Reads an outgoing fiscal note in read-only transactions and maps parts of it to contracts:
 * financial entries, shipping history, items, batches, delivery data, and the notes of an order.
 * Most methods load the note by code. Batches come from a separate batch-output repository queried
 * by note code. A missing note is handled differently per method: a DomainLayerException, a
 * RegisterNotFoundException, or a null return.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Fiscal.NotaFiscal;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Fiscal.Contratos.NotaFiscal.Saida;
using GalraRo.Repositorios.Produto.Lote;
using GalraRo.Spring.Data;
using Spring.Transaction.Interceptor;

namespace GalraRo.Fiscal.Servicos
{
    public class NotaFiscalSaidaService : INotaFiscalSaidaService
    {
        [Transaction(ReadOnly = true)]
        public IList<ContaReceberNotaFiscalSaidaContract> ListarContasReceber(int codigoNotaFiscal)
        {
            var ef = NotaFiscalSaida.Repository.Get(codigoNotaFiscal);

            // A missing note raises DomainLayerException here, while ListarHistoricoExpedicao
            // raises RegisterNotFoundException.
            if (ef == null)
                throw new DomainLayerException($"Nota fiscal com o código {codigoNotaFiscal} não encontrada");

            // Entries are appended in a fixed order: the note's receivables, then the sale's
            // receivables, then the sale's cash entries, with no duplicate removal. For example,
            // 2, 1 and 0 entries give a three-item list in that order. With no entries the result
            // is an empty list.
            var contaReceberNotaFiscalSaidaContracts = new List<ContaReceberNotaFiscalSaidaContract>();

            if (ef.ContasReceber != null && ef.ContasReceber.Any())
                contaReceberNotaFiscalSaidaContracts.AddRange(ef.ContasReceber.TransformList<ContaReceberNotaFiscalSaidaContract>());


            // When Venda is null, both sale sources are skipped.
            if (ef.Venda?.ContasReceber != null && ef.Venda.ContasReceber.Any())
                contaReceberNotaFiscalSaidaContracts.AddRange(ef.Venda.ContasReceber.TransformList<ContaReceberNotaFiscalSaidaContract>());

            if (ef.Venda?.LancamentosCaixa != null && ef.Venda.LancamentosCaixa.Any())
                contaReceberNotaFiscalSaidaContracts.AddRange(ef.Venda.LancamentosCaixa.TransformList<ContaReceberNotaFiscalSaidaContract>());

            return contaReceberNotaFiscalSaidaContracts;
        }

        [Transaction(ReadOnly = true)]
        public IList<HistoricoExpedicaoNotaFiscalSaidaContract> ListarHistoricoExpedicao(int codigoNotaFiscal)
        {
            var ef = NotaFiscalSaida.Repository.Get(codigoNotaFiscal);

            // A missing note, or a null or empty history, raises RegisterNotFoundException, so a
            // returned list always has entries.
            if (ef?.HistoricoExpedicoes == null || !ef.HistoricoExpedicoes.Any())
                throw new RegisterNotFoundException();

            return ef?.HistoricoExpedicoes.TransformList<HistoricoExpedicaoNotaFiscalSaidaContract>();
        }

        [Transaction(ReadOnly = true)]
        public IList<ItemNotaFiscalSaidaContract> ListarItens(int codigoNotaFiscal)
        {
            var ef = NotaFiscalSaida.Repository.Get(codigoNotaFiscal);

            return ef?.Itens?.TransformList<ItemNotaFiscalSaidaContract>();
        }

        [Transaction(ReadOnly = true)]
        public IList<LoteItemNotaFiscalSaidaContract> ListarLotes(int codigoNotaFiscal)
        {
            // The batches are queried by note code without loading the note, and a null result is
            // returned as null.
            var ef = DomainBaseRepository<SaidaLoteProduto, ISaidaLoteProdutoRepository>.Repository.ListarPorNotaFiscal(codigoNotaFiscal);

            return ef?.TransformList<LoteItemNotaFiscalSaidaContract>();
        }

        [Transaction(ReadOnly = true)]
        public IList<NotaFiscalSaidaContract> ListarNotasFiscaisPedido(int numeroPedido)
        {
            var ef = NotaFiscalSaida.Repository.ListarPorPedido(numeroPedido);

            return ef?.TransformList<NotaFiscalSaidaContract>();
        }

        [Transaction(ReadOnly = true)]
        public EntregaNotaFiscalSaidaContract ObterEntrega(int codigoNotaFiscal)
        {
            var ef = NotaFiscalSaida.Repository.Get(codigoNotaFiscal);

            // The whole note is mapped to the delivery contract. An unknown code returns null
            // instead of throwing.
            return ef?.Transform<EntregaNotaFiscalSaidaContract>();
        }
    }
}
