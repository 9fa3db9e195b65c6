/*
 * Sends IdentificadorOrcamento with two nullable dates, a TipoInconsistenciaContract list, four
 * flags, SenhaLiberacaoPendencia and MotivoLiberacaoPendencia.
 */
using GalraRo.Core;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using System;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class LiberarPendenciasOrcamentoContract : Core.ContractBase
    {
        public string IdentificadorOrcamento { get; set; }
        public Nullable<System.DateTime> DataPrevisaoEntrega { get; set; }
        public Nullable<System.DateTime> DataMarcadaEntrega { get; set; }
        public IList<TipoInconsistenciaContract> Inconsistencias { get; set; }
        /// <summary>
        /// PossuiErros, PossuiPendencias and PossuiPerguntas are separate fields, not derived from
        /// Inconsistencias; nothing here keeps them in step with that list.
        /// </summary>
        public bool PossuiErros { get; set; }
        public bool PossuiPendencias { get; set; }
        public bool PossuiPerguntas { get; set; }
        public bool ObrigatorioInformarMotivoLiberacaoPendencias { get; set; }
        public string SenhaLiberacaoPendencia { get; set; }
        public string MotivoLiberacaoPendencia { get; set; }
    }
}
