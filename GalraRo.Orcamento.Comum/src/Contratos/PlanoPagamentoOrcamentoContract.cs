/*
 * Adds IdentificadorOrcamento and four lists to the inherited plan fields: PlanoPagamentoContract,
 * ParcelaPlanoPagamentoContract, CarenciaParcelaPlanoPagamentoContract and
 * Orcamento.TipoDocumentoContract entries.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class PlanoPagamentoOrcamentoContract : OperacoesPlanoPagamentoBaseContract
    {
        public string IdentificadorOrcamento { get; set; }

        /// <summary>
        /// Each of these lists is null until assigned.
        /// </summary>
        public IList<PlanoPagamentoContract> PlanosPagamento { get; set; }

        public IList<ParcelaPlanoPagamentoContract> ParcelasPlanoPagamento { get; set; }

        public IList<CarenciaParcelaPlanoPagamentoContract> Carencias { get; set; }

        public IList<Orcamento.TipoDocumentoContract> TiposDocumentoEntrada { get; set; }
    }
}
