/*
 * An installment plan choice for a budget. It holds the plan, installment and grace codes, an
 * optional down payment with its document and value, the installment list, grace days and
 * installment count. It has no JSON attributes, so serializers use the property names.
 */
using System;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class Parcelamento
    {
        public int? CodigoPlanoPagamento { get; set; }
        public string DescricaoPlanoPagamento { get; set; }
        public int? CodigoParcela { get; set; }
        public int? CodigoCarencia { get; set; }
        public DocumentoPlanoPagamento DocumentoPlanoPagamento { get; set; }
        public bool ComEntrada { get; set; }
        public int CodigoDocumentoEntrada { get; set; }
        public double ValorEntrada { get; set; }
        public IList<Parcela> Parcelas { get; set; }
        public int DiasCarencia { get; set; }
        public int QuantidadeParcelas { get; set; }
        public string NomeDocumentoEntrada { get; set; }
    }
}
