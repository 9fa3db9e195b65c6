/*
 * Contract for payment plans that lists the plans, the parcels of one plan by its code, and the
 * carências of one parcel by its code.
 */
using GalraRo.Core;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Financeiro.Contratos.Parcelamento;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Financeiro.Parcelamento
{
    [ObjectMap("PlanoPagamentoRepository")]
    public interface IPlanoPagamentoRepository
    {
        IList<PlanoPagamento> Listar();
        IList<ParcelaPlanoPagamento> ListarParcelas(int codigoPlanoPagamento);
        /// <summary>
        /// Takes and returns the same SimularFinanciamentoContract type, so the simulation's input
        /// and result share one shape.
        /// </summary>
        SimularFinanciamentoContract SimularFinanciamento(SimularFinanciamentoContract simularFinanciamento);
        IList<CarenciaParcelaPlanoPagamento> ListarCarencias(int codigoParcela);
    }
}
