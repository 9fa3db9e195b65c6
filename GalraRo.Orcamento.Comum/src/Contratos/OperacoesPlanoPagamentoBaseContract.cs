/*
 * Base for the Definir plan contracts and PlanoPagamentoOrcamentoContract: a UtilizaPlanoPagamento
 * flag plus thirteen properties, each tagged with a Map attribute from GalraRo.Core.Reflection
 * whose string is a dotted path under Parcelamento.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class OperacoesPlanoPagamentoBaseContract : ContractBase
    {
        public bool UtilizaPlanoPagamento { get; set; }

        /// <summary>
        /// CodigoPlanoPagamento and CodigoParcela are the only nullable ints here; the other int
        /// codes read 0 when unset.
        /// </summary>
        [Map("Parcelamento.CodigoPlanoPagamento")]
        public int? CodigoPlanoPagamento { get; set; }

        [Map("Parcelamento.DescricaoPlanoPagamento")]
        public string DescricaoPlanoPagamento { get; set; }

        [Map("Parcelamento.CodigoParcela")]
        public int? CodigoParcela { get; set; }

        /// <summary>
        /// Here and for DiasCarenciaPlanoPagamento, the property name differs from the path's last
        /// segment, so the attribute string, not the name, carries the path.
        /// </summary>
        [Map("Parcelamento.QuantidadeParcelas")]
        public int QuantidadeParcelasPlanoPagamento { get; set; }

        [Map("Parcelamento.CodigoCarencia")]
        public int CodigoCarencia { get; set; }

        [Map("Parcelamento.DiasCarencia")]
        public int DiasCarenciaPlanoPagamento { get; set; }

        /// <summary>
        /// These two paths go through DocumentoPlanoPagamento, one level deeper than the rest.
        /// </summary>
        [Map("Parcelamento.DocumentoPlanoPagamento.Codigo")]
        public int CodigoDocumentoPlanoPagamento { get; set; }

        [Map("Parcelamento.DocumentoPlanoPagamento.Nome")]
        public string NomeDocumentoPlanoPagamento { get; set; }

        [Map("Parcelamento.ComEntrada")]
        public bool ComEntrada { get; set; }

        [Map("Parcelamento.CodigoDocumentoEntrada")]
        public int CodigoDocumentoEntrada { get; set; }

        [Map("Parcelamento.NomeDocumentoEntrada")]
        public string NomeDocumentoEntrada { get; set; }

        [Map("Parcelamento.ValorEntrada")]
        public double ValorEntrada { get; set; }

        [Map("Parcelamento.Parcelas")]
        public IList<ParcelaContract> Parcelas { get; set; }
    }
}
