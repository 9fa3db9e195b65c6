/*
 * Carries the validation result of a quote, keyed by its string IdentificadorOrcamento, with the
 * same issue list, flags and release fields as OrcamentoContract.
 */
using GalraRo.Core;
using System;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ValidarOrcamentoContract : ContractBase
    {
        public string IdentificadorOrcamento { get; set; }

        public DateTime? DataPrevisaoEntrega { get; set; }

        public DateTime? DataMarcadaEntrega { get; set; }

        public IList<TipoInconsistenciaContract> Inconsistencias { get; set; }

        public bool PossuiErros { get; set; }

        public bool PossuiPendencias { get; set; }

        public bool PossuiPerguntas { get; set; }

        /// <summary>
        /// The flag and the release password and reason are separate properties; this class does
        /// not check them against each other.
        /// </summary>
        public bool ObrigatorioInformarMotivoLiberacaoPendencias { get; set; }

        public string SenhaLiberacaoPendencia { get; set; }

        public string MotivoLiberacaoPendencia { get; set; }
    }
}
