/*
 * Reads the payment plans of a budget, and the installments of one plan, through dynamic members
 * reached from the budget's DynamicInstance. Each method opens an InvokeContext on the budget and
 * hands it a lambda that runs the search on the given object and returns BuscarLista's string. It
 * then returns the entities from the context's result.
 */
using System;
using System.Collections.Generic;
using Microsoft.CSharp.RuntimeBinder;
using GalraRo.Core;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        public IList<ParcelaPlanoPagamento> ListarParcelasPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, int codigoPlanoPagamento)
        {
            using (var context = new InvokeContext(orcamento, true))
            {
                // The filter is cleared before the plan code is added, so codigoPlanoPagamento is
                // the only filter this lambda sets.
                Func<object, FenixContext, string> predicate = (o, c) =>
                {
                    ((dynamic)o).LimparFiltro();
                    ((dynamic)o).AdicionarFiltro(((dynamic)o).oEnum.ENum_PlanoDePagamento(), codigoPlanoPagamento);
                    return ((dynamic)o).BuscarLista();
                };

                var list = context.List<ParcelaPlanoPagamento>(predicate, ((dynamic)orcamento.DynamicInstance).oParcelamento.oControlePlanodePagamento.oParcelaPlano);

                // A null result from List gives null, not an empty list.
                return list != null ? list.Entities : null;
            }
        }

        public IList<PlanoPagamento> ListarPlanosPagamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento, true))
            {
                Func<object, FenixContext, string> predicate = (o, c) =>
                {
                    // Unlike the installment search, no filter is set before the search.
                    return ((dynamic)o).BuscarLista();
                };

                var list = context.List<PlanoPagamento>(predicate, context.DynamicInstance.oParcelamento.oControlePlanodePagamento.oPlanoDePagamento);

                return list?.Entities;
            }
        }
    }
}
