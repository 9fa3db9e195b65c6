/*
 * Reads payment plans, their installments and the installments' grace periods through the Fenix
 * integration. Each method opens its own InvokeContext on the current FenixSession for one named
 * class and lists with paging ignored, so the whole result comes back at once. A method returns
 * null when the invoker gives no page message. Installments are filtered by plan code and grace
 * periods by installment code, so a caller goes from plan to installment to grace period.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Data.Pagging;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public class PlanoPagamentoRepository : RepositoryBase, IPlanoPagamentoRepository
    {
        /// <summary>
        /// Class names passed to InvokeContext that pick the Fenix class each method queries.
        /// </summary>
        private const string PlanoPagamentoClasse = "PlanoDePagamento";
        private const string ParcelaPlanoPagamentoClasse = "ParcelaPlano";
        private const string CarenciaParcelaClasse = "CarenciaParcela";

        #region Implantação

        public IList<Entidades.PlanoPagamento> Listar()
        {
            using (var invoker = new InvokeContext(FenixSession.GetCurrent(), PlanoPagamentoClasse))
            {
                var pageMessage = invoker.List<Entidades.PlanoPagamento>(
                    (o, c) => o.BuscarLista(),
                    ignorePagging: true);
                return pageMessage?.Entities.ToList();
            }
        }
        public IList<Entidades.ParcelaPlanoPagamento> ListarParcelas(int codigoPlanoPagamento)
        {
            using (var invoker = new InvokeContext(FenixSession.GetCurrent(), ParcelaPlanoPagamentoClasse))
            {
                var pageMessage = invoker.List<Entidades.ParcelaPlanoPagamento>(
                    (o, c) =>
                    {
                        o.LimparFiltro();
                        // Limits the installment list to the given plan code.
                        o.AdicionarFiltro(o.oEnum.ENum_PlanoDePagamento(), codigoPlanoPagamento);
                        return o.BuscarLista();
                    },
                    ignorePagging: true);
                return pageMessage?.Entities.ToList();
            }
        }
        public IList<CarenciaParcelaPlanoPagamento> ListarCarencias(int codigoParcela)
        {
            using (var invoker = new InvokeContext(FenixSession.GetCurrent(), CarenciaParcelaClasse))
            {
                var pageMessage = invoker.List<CarenciaParcelaPlanoPagamento>(
                    (o, c) =>
                    {
                        o.LimparFiltro();
                        // Limits the grace-period list to the given installment code.
                        o.AdicionarFiltro(o.oEnum.ENum_ParcelaPlano(), codigoParcela);
                        return o.BuscarLista();
                    },
                    ignorePagging: true);
                return pageMessage?.Entities.ToList();
            }
        }
 
        #endregion

    }
}
