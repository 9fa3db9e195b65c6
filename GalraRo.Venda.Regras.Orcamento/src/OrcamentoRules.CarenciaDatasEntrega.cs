/*
 * Applies budget changes to the payment-plan grace setting and to item delivery dates through an
 * InvokeContext opened on the budget. Each method either writes a value to an object reached from
 * the budget or clears it, and then copies the resulting values back onto the local entities. The
 * entities therefore show what the underlying object holds after the change, not the raw argument.
 * Each context is disposed at the end of its method.
 */
using System;
using System.Linq;
using GalraRo.Core;
using GalraRo.Spring.Data;
using GalraRo.Integracao.Fenix;

using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Vendedor;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Comum;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules
    {
        public void DefinirCarenciaPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, int? codigoCarencia)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // Only codes above 7 are stored. A null code, or any code up to 7, clears the
                // grace properties instead, so 8 is set while 7 clears.
                if (codigoCarencia.HasValue && codigoCarencia.Value > 7)
                {
                    context.Call(i => i.DefinirValor(codigoCarencia),
                        i => i.oParcelamento.oControlePlanodePagamento.oCarenciaParcela, true, false, null, true);
                }
                else
                {
                    context.Call(i => i.LimparPropriedades(),
                        i => i.oParcelamento.oControlePlanodePagamento.oCarenciaParcela, true, false, null, true);
                }

                // Parcelamento is reloaded from the repository after the grace change so the
                // entity matches the installments as they stand now.
                orcamento.Parcelamento = GalraRo.Spring.Data.DomainBase<Entidades.Venda.Orcamento.Orcamento, GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository, GalraRo.Regras.Venda.Orcamento.IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
            }
        }

        public void DefinirDataMarcadaEntregaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, DateTime? dataMarcadaEntrega)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                var itemFenix = new object();
                // The item is found by the entity's Index within oItens. Every later write and
                // read in this method targets this same object.
                itemFenix = context.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                if (dataMarcadaEntrega.HasValue)
                {
                    context.CallWithouException(i => i.dEntregaMarcada = dataMarcadaEntrega.Value, i => itemFenix);
                }
                else
                {
                    // A null date clears the field by its name rather than assigning a value.
                    context.CallWithouException(i => i.LimparData("dEntregaMarcada"), i => itemFenix);
                }

                // Both dates are read back, so the entity's forecast date is also refreshed after
                // the marked date changes.
                itemOrcamento.DataMarcadaEntrega =
                    context.Read(i => i.dEntregaMarcada, i => itemFenix);
                itemOrcamento.DataPrevisaoEntrega =
                    context.Read(i => i.dPrevisaoEntrega, i => itemFenix);
            }
        }

        public void DefinirDataPrevisaoEntregaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, DateTime? dataPrevisaoEntrega)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                var itemFenix = new object();
                itemFenix = context.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                if (dataPrevisaoEntrega.HasValue)
                {
                    context.CallWithouException(i => i.dPrevisaoEntrega = dataPrevisaoEntrega.Value, i => itemFenix);
                }
                else
                {
                    context.CallWithouException(i => i.LimparData("dPrevisaoEntrega"), i => itemFenix);
                }

                // Only the forecast date is copied back here, and the marked date on the entity is
                // left as it was.
                itemOrcamento.DataPrevisaoEntrega =
                    context.Read(i => i.dPrevisaoEntrega, i => itemFenix);
            }
        }
    }
}
