/*
 * Result of PesquisarDocumentos: the open documents plus settable totals and two computed ones.
 */
using System.Collections.Generic;
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos
{
    public class PesquisarDocumentosAbertoContract : ContractBase
    {
        public IList<DocumentoContract> Documentos { get; set; }

        public double TotalCreditos { get; set; }

        public double TotalDescontos { get; set; }

        public double TotalDocumentoAVencer { get; set; }

        public double TotalDocumentoVencido { get; set; }

        public double TotalEncargos { get; set; }

        public double TotalFinal { get; set; }

        /// <summary>
        /// Computed on each read and never stored. For example, 100 still to fall due plus 50
        /// overdue gives TotalSubtotal 150; adding 10 of encargos gives TotalGeral 160.
        /// </summary>
        public double TotalGeral
        {
            get { return TotalSubtotal + TotalEncargos; }
        }

        /// <summary>
        /// Depends only on the two document totals, so setting them changes both computed totals.
        /// </summary>
        public double TotalSubtotal
        {
            get { return TotalDocumentoAVencer + TotalDocumentoVencido; }
        }

        public double TotalValorDocumento { get; set; }
    }
}
