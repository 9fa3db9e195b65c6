/*
 * Lists payment plans, the parcels of one plan by codigoPlanoPagamento, and the carencias of one
 * parcel by codigoParcela, without any Orcamento in scope. It has no ServiceContract.
 */
using GalraRo.Core;
using GalraRo.Dominio.Repositorios;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("PlanoPagamentoRepository")]
    public interface IPlanoPagamentoRepository
    {
        IList<Entidades.PlanoPagamento> Listar();

        IList<Entidades.ParcelaPlanoPagamento> ListarParcelas(int codigoPlanoPagamento);

        IList<Entidades.CarenciaParcelaPlanoPagamento> ListarCarencias(int codigoParcela);
    }
}
