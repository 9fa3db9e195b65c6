/*
 * Writes sale-quote values (accumulated discount, down payment, freight, item IPI) through an
 * InvokeContext opened on the quote, then copies the resulting values back onto the entity. Each
 * method writes inside its context, reads back what it needs, and then either refreshes totals
 * with AtualizarTotaisOrcamento or, for the down payment, reloads the installment plan from the
 * repository.
 */
using System;
using GalraRo.Core;
using GalraRo.Spring.Data;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Integracao.Fenix;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void DefinirValorDescontoAcumulado(Entidades.Venda.Orcamento.Orcamento orcamento, double? valorDescontoAcumulado)
        {
            using (var ct = new InvokeContext(orcamento))
            {
                // A null amount is written as 0.
                ct.CallWithouException(i => i.nValorDescontoAcumulado = valorDescontoAcumulado ?? 0, i => i.oDesconto);
                // Both null and 0 mean no discount, so the discount object's properties are
                // cleared before the read-back below.
                if (valorDescontoAcumulado == null || valorDescontoAcumulado == 0)
                    ct.Call(i => i.LimparPropriedades(), i => i.oDesconto, true, false, null, true);
                // These four reads run after the write, and after any clear, so the entity gets
                // the values as oDesconto holds them then.
                orcamento.PercentualDesconto = ct.Read(i => i.nPercentualDesconto, i => i.oDesconto);
                orcamento.ValorDesconto = ct.Read(i => i.nValorDesconto, i => i.oDesconto);
                orcamento.DescontoAcumulado = ct.Read(i => i.nValorDescontoAcumulado, i => i.oDesconto);
                orcamento.PercentualDescontoAcumulado = ct.Read(i => i.nPercentualDescontoAcumulado, i => i.oDesconto);
                AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void DefinirValorEntradaPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, double? valorEntrada)
        {
            using (var ct = new InvokeContext(orcamento))
            {
                // A null down payment is written as 0.
                ct.Call(i => i.nValorParcelaEntrada = valorEntrada ?? 0, i => i.oParcelamento.oControlePlanodePagamento, true, false, null, true);
                // The whole installment plan is reloaded from the repository rather than copied
                // field by field.
                orcamento.Parcelamento = DomainBase<Entidades.Venda.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
            }
        }

        public void DefinirValorFrete(Entidades.Venda.Orcamento.Orcamento orcamento, double valorFrete)
        {
            using (var ct = new InvokeContext(orcamento))
            {
                ct.Call(i => i.DefinirValor(valorFrete), i => i.oFrete, true, false, null, true);
                AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void DefinirValorIPIItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double valor)
        {
            using (var ct = new InvokeContext(orcamento))
            {
                // The item is found by itemOrcamento.Index, so that index must match its position
                // in oItens.
                var item = ct.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);
                ct.CallWithouException(i => i.nValorIPI = valor, i => item);
                // The rate is read back only after the IPI amount is set, so the entity stores
                // what the item holds after the write.
                itemOrcamento.AliquotaIPI = ct.Read(i => i.nAliquotaIPI, i => item);
                itemOrcamento.ValorIPI = ct.Read(i => i.nValorIPI, i => item);
                AtualizarTotaisOrcamento(orcamento);
            }
        }
    }
}
