/*
 * Carries a request to release a quote's pending issues: the quote identifier, the inconsistency
 * types, the release reason and password, and the delivery dates. It also holds flags for errors,
 * pending items, questions and whether a release reason is mandatory.
 */
using GalraRo.Core;
using System;
using System.Collections.Generic;

namespace GalraRo.Venda.Contratos.Orcamento
{
    public class LiberarPendenciasOrcamentoContract : ContractBase
    {
        public DateTime? DataMarcadaEntrega { get; set; }
        public DateTime? DataPrevisaoEntrega { get; set; }
        public String IdentificadorOrcamento { get; set; }
        public IList<TipoInconsistenciaContract> Inconsistencias { get; set; }
        public String MotivoLiberacaoPendencia { get; set; }
        public bool ObrigatorioInformarMotivoLiberacaoPendencias { get; set; }
        public bool PossuiErros { get; set; }
        public bool PossuiPendencias { get; set; }
        public bool PossuiPerguntas { get; set; }
        public String SenhaLiberacaoPendencia { get; set; }
    }
}
