/*
 * Reads payment plans, their installments and the grace periods of an installment, and simulates a
 * financing, all through the Fenix integration. Each method opens an InvokeContext on the current
 * FenixSession for one of the class names below and works on a dynamic object inside it; the using
 * block disposes the context at the end of each call. The list methods filter by a parent code and
 * call BuscarLista. The simulation sets the plan, installment, grace period and down payment on a
 * control object, then derives either the installment value or the total financed.
 */
#region

using System.Collections.Generic;
using System.Linq;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Financeiro.Parcelamento;

#endregion

namespace GalraRo.Financeiro.Repositorios
{
    public class PlanoPagamentoRepository : RepositoryBase, IPlanoPagamentoRepository
    {
        #region Constantes

        /// <summary>
        /// Class names handed to InvokeContext; each one picks the Fenix class a method works on.
        /// </summary>
        private const string PlanoPagamentoClasse = "PlanoDePagamento";
        private const string ParcelaPlanoPagamentoClasse = "ParcelaPlano";
        private const string CarenciaParcelaClasse = "CarenciaParcela";
        private const string ControlePlanoDePagamentoClasse = "ControlePlanoDePagamento";

        #endregion

        #region IPlanoPagamentoRepository Members

        public IList<PlanoPagamento> Listar()
        {
            using (var cd = new InvokeContext(FenixSession.GetCurrent(), PlanoPagamentoClasse))
            {
                var results = cd.List<PlanoPagamento>(delegate(dynamic o, FenixContext c) { return o.BuscarLista(); });

                // A null result gives null rather than an empty list, so callers must check for
                // null.
                return results != null ? results.Entities.ToList() : null;
            }
        }

        public IList<CarenciaParcelaPlanoPagamento> ListarCarencias(int codigoParcela)
        {
            using (var cd = new InvokeContext(FenixSession.GetCurrent(), CarenciaParcelaClasse))
            {
                var results = cd.List<CarenciaParcelaPlanoPagamento>(delegate(dynamic o, FenixContext c)
                                                                     {
                                                                         // The filter is cleared before the installment code
                                                                         // is added, so the search runs with only that
                                                                         // filter.
                                                                         o.LimparFiltro();
                                                                         o.AdicionarFiltro(o.ENum_ParcelaPlano.oEnum, codigoParcela);

                                                                         return o.BuscarLista();
                                                                     });

                return results != null ? results.Entities.ToList() : null;
            }
        }

        public IList<ParcelaPlanoPagamento> ListarParcelas(int codigoPlanoPagamento)
        {
            using (var cd = new InvokeContext(FenixSession.GetCurrent(), ParcelaPlanoPagamentoClasse))
            {
                var results = cd.List<ParcelaPlanoPagamento>(delegate(dynamic o, FenixContext c)
                                                             {
                                                                 o.LimparFiltro();
                                                                 // Installments are filtered by the plan code, just
                                                                 // as grace periods are filtered by the installment
                                                                 // code above.
                                                                 o.AdicionarFiltro(o.ENum_PlanoDePagamento.oEnum, codigoPlanoPagamento);

                                                                 return o.BuscarLista();
                                                             });

                return results != null ? results.Entities.ToList() : null;
            }
        }

        public SimularFinanciamentoContract SimularFinanciamento(SimularFinanciamentoContract simularFinanciamento)
        {
            using (var cd = new InvokeContext(FenixSession.GetCurrent(), ControlePlanoDePagamentoClasse))
            {
                cd.Call(c => c.DefinirValor(simularFinanciamento.CodigoPlanoPagamento), c => c.oPlanoDePagamento);
                cd.Call(c => c.DefinirValor(simularFinanciamento.CodigoParcela), c => c.oParcelaPlano);
                cd.Call(c => c.DefinirValor(simularFinanciamento.CodigoCarencia), c => c.oCarenciaParcela);
                // The flag is set on oTipoDeDocumentoEntrada before its value is assigned to the
                // same member.
                cd.Call(c => c.lPodeAlterar = true, c => c.oTipoDeDocumentoEntrada);
                cd.Call(c => c.DefinirValor(11056), c => c.oTipoDeDocumentoEntrada);
                // lTemEntrada is true only for a positive down payment. With ValorEntrada 0 it is
                // false, and nValorParcelaEntrada is still set to 0 on the next line.
                cd.Call(c => c.lTemEntrada = (simularFinanciamento.ValorEntrada > 0));
                cd.Call(c => c.nValorParcelaEntrada = (simularFinanciamento.ValorEntrada));

                // A positive ValorFinanciado is taken as the total, and the installment value is
                // read back. Otherwise the total is derived from ValorParcela; for example,
                // ValorFinanciado 0 and ValorParcela 500 give a total computed from 500.
                if (simularFinanciamento.ValorFinanciado > 0)
                {
                    cd.Call(c => c.nValorTotal = simularFinanciamento.ValorFinanciado);
                    simularFinanciamento.ValorParcela = cd.Read(c => c.ObterValorParcelaFinanciamento());
                }
                else
                {
                    simularFinanciamento.ValorFinanciado = cd.Read(c => c.ObterValorTotalFinanciamento(simularFinanciamento.ValorParcela));
                }
            }

            // The contract passed in is changed in place and returned, with either ValorParcela or
            // ValorFinanciado filled in.
            return simularFinanciamento;
        }

        #endregion
    }
}
