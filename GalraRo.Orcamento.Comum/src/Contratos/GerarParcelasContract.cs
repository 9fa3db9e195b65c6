/*
 * Carries IdentificadorOrcamento with CodigoPlanoPagamento, CodigoParcela, CodigoCarencia and
 * CodigoDocumentoEntrada as plain ints, so unset codes read 0 rather than null.
 */
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class GerarParcelasContract : Core.ContractBase
    {
        public string IdentificadorOrcamento { get; set; }
        public int CodigoPlanoPagamento { get; set; }
        public int CodigoParcela { get; set; }
        public int CodigoCarencia { get; set; }
        public string NomeDocumentoPlanoPagamento { get; set; }
        public bool ComEntrada { get; set; }
        public int CodigoDocumentoEntrada { get; set; }
        public double ValorEntrada { get; set; }
        /// <summary>
        /// Unlike in OperacoesPlanoPagamentoBaseContract, these fields carry no Map attributes and
        /// none of the codes is nullable.
        /// </summary>
        public IList<Contratos.Orcamento.ParcelaContract> Parcelas { get; set; }
    }
}
