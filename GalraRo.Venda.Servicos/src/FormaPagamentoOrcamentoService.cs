/*
 * Exposes a budget's payment data as financial contracts. Each method loads the budget by its
 * identifier and asks it for one of four things: its payment forms, its document types, its chosen
 * payment form or its installments. The result is then mapped to the matching contract type. No
 * state is kept between calls, so every call loads the budget anew.
 */
using GalraRo.Core;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Financeiro.Contratos;
using GalraRo.Financeiro.Contratos.Parcelamento;
using System.Collections.Generic;

namespace GalraRo.Venda.Servicos
{
    public class FormaPagamentoOrcamentoService : IFormaPagamentoOrcamentoService
    {
        public IList<FormaPagamentoContract> ListarFormasPagamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);

            var itens = orcamento.ListarFormasPagamento();
            // A null list from the budget is passed on as null rather than as an empty list, so
            // callers must check for it.
            return itens != null ? itens.TransformList<FormaPagamentoContract>() : null;
        }

        public IList<TipoDocumentoContract> ListarTiposDocumento(string identificadorOrcamento, int codigoFormaPagamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);

            var itens = orcamento.ListarTiposDocumento(codigoFormaPagamento);
            return itens != null ? itens.TransformList<TipoDocumentoContract>() : null;
        }

        public FormaPagamentoContract ObterFormaPagamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);

            var itens = orcamento.ObterFormaPagamento();
            // Transform maps a single object here, unlike the list mappings in the other methods.
            return itens != null ? itens.Transform<FormaPagamentoContract>() : null;
        }

        public IList<ParcelaContract> ObterParcelas(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var itens = orcamento.ObterParcelas();
            return itens != null ? itens.TransformList<ParcelaContract>() : null; 
        }
    }
}
