/*
 * Lists the parcels of one payment plan for an orcamento by running a filtered query through
 * InvokeContext on the parcel-plan object reached from the orcamento's dynamic instance.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public partial class OrcamentoRepository : RepositoryBase, Dominio.Repositorios.IOrcamentoRepository
    {
        public IList<Dominio.Entidades.ParcelaPlanoPagamento> ListarParcelasPlanoPagamento(Dominio.Entidades.Orcamento.Orcamento orcamento, int codigoPlanoPagamento)
        {
            using (InvokeContext context = new InvokeContext(orcamento, true))
            {
                var query = (Func<dynamic, GalraRo.Integracao.Fenix.FenixContext, string>)((o, ctx) =>
                {
                    // Clears earlier filters first, so that only the plan-code filter applies to
                    // this search.
                    o.LimparFiltro();
                    o.AdicionarFiltro(o.oEnum.ENum_PlanoDePagamento(), codigoPlanoPagamento);

                    return o.BuscarLista();
                });

                // The dynamic path is only resolved at run time.
                var lista = context.List<Dominio.Entidades.ParcelaPlanoPagamento>(query, ((dynamic)orcamento.DynamicInstance).oParcelamento.oControlePlanodePagamento.oParcelaPlano);

                // Returns null, not an empty list, when context.List yields null.
                return lista != null ? lista.Entities.ToList() : null;
            }
        }
    }
}
