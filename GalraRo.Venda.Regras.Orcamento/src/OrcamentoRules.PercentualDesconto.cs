/*
 * Sets an orcamento's installment plan, customer purchase-order number and discount percentage.
 * Each method opens an InvokeContext over the orcamento, disposed when the using block ends, and
 * works on its sub-objects through selector lambdas. After a change to the installment or the
 * discount, the derived values are copied back onto the entity.
 */
using System;
using GalraRo.Core;
using GalraRo.Entidades.Venda;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Spring.Data;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void DefinirParcelaPlanoPagamento(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, Int32? codigoParcela)
        {
            using (InvokeContext contexto = new InvokeContext(orcamento))
            {
                // A null code clears the installment-plan properties instead of setting a value.
                if (codigoParcela != null)
                {
                    contexto.Call(i => i.DefinirValor(codigoParcela), i => i.oParcelamento.oControlePlanodePagamento.oParcelaPlano);
                }
                else
                {
                    contexto.Call(i => i.LimparPropriedades(), i => i.oParcelamento.oControlePlanodePagamento.oParcelaPlano);
                }

                // This is reloaded from the repository after either branch, so Parcelamento
                // matches the plan choice just made.
                orcamento.Parcelamento = DomainBase<Entidades.Venda.Orcamento.Orcamento, GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
            }
        }

        public void DefinirPedidoCompraOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, string pedidoCompra)
        {
            using (InvokeContext contexto = new InvokeContext(orcamento))
            {
                contexto.Call(i => i.cNumeroPedidoCompraDoCliente = pedidoCompra);
            }
        }

        public void DefinirPercentualDesconto(Entidades.Venda.Orcamento.Orcamento orcamento, Double? percentualDesconto)
        {
            using (InvokeContext contexto = new InvokeContext(orcamento))
            {
                Double nPercentualDesconto = contexto.Read(i => i.nPercentualDesconto, i => i.oDesconto);

                // The discount is cleared only when one already exists and the new value is null
                // or zero. For example, 5 then null clears it, while 0 then null does not.
                if (nPercentualDesconto > 0 && (!percentualDesconto.HasValue || percentualDesconto.Value == 0))
                {
                    contexto.Call(i => i.LimparPropriedades(), i => i.oDesconto);
                }

                // The new value, null included, is still assigned after any clearing.
                contexto.CallWithouException(i => i.nPercentualDesconto = percentualDesconto, m => m.oDesconto);

                // These are read back from oDesconto rather than taken from the argument, so the
                // entity holds oDesconto's resulting and accumulated figures.
                orcamento.PercentualDesconto = contexto.Read(i => i.nPercentualDesconto, i => i.oDesconto);
                orcamento.ValorDesconto = contexto.Read(i => i.nValorDesconto, i => i.oDesconto);
                orcamento.DescontoAcumulado = contexto.Read(i => i.nValorDescontoAcumulado, i => i.oDesconto);
                orcamento.PercentualDescontoAcumulado = contexto.Read(i => i.nPercentualDescontoAcumulado, i => i.oDesconto);

                // Totals are recalculated last, after all four discount fields are stored.
                AtualizarTotaisOrcamento(orcamento);
            }
        }
    }
}
