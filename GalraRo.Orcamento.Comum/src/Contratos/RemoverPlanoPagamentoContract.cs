/*
 * Carries the payment plan fields of a quote. Each property is tagged with exactly the
 * Parcelamento path used by the matching property of OrcamentoContract, so both types name the
 * same nested layout; a path changed in one must change in the other to stay aligned.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class RemoverPlanoPagamentoContract : ContractBase
    {
        [Map("Parcelamento.CodigoPlanoPagamento")]
        public int CodigoPlanoPagamento { get; set; }

        [Map("Parcelamento.DescricaoPlanoPagamento")]
        public string DescricaoPlanoPagamento { get; set; }

        [Map("Parcelamento.CodigoParcela")]
        public int CodigoParcelaPlanoPagamento { get; set; }

        [Map("Parcelamento.QuantidadeParcelas")]
        public int QuantidadeParcelasPlanoPagamento { get; set; }

        [Map("Parcelamento.CodigoCarencia")]
        public int CodigoCarenciaPlanoPagamento { get; set; }

        [Map("Parcelamento.DiasCarencia")]
        public int DiasCarenciaPlanoPagamento { get; set; }       

        [Map("Parcelamento.DocumentoPlanoPagamento.Codigo")]
        public int CodigoDocumentoPlanoPagamento { get; set; }

        [Map("Parcelamento.DocumentoPlanoPagamento.Nome")]
        public string NomeDocumentoPlanoPagamento { get; set; }

        /// <summary>
        /// The down-payment flag, document and value are separate properties and are not checked
        /// against each other here.
        /// </summary>
        [Map("Parcelamento.ComEntrada")]
        public bool PlanoPagamentoComEntrada { get; set; }

        [Map("Parcelamento.CodigoDocumentoEntrada")]
        public int CodigoDocumentoEntrada { get; set; }

        [Map("Parcelamento.NomeDocumentoEntrada")]
        public string NomeDocumentoEntrada { get; set; }

        [Map("Parcelamento.ValorEntrada")]
        public double ValorEntrada { get; set; }

        /// <summary>
        /// Instalment list; as a reference property it is null until set.
        /// </summary>
        [Map("Parcelamento.Parcelas")]
        public IList<ParcelaContract> Parcelas { get; set; }
    }
}
