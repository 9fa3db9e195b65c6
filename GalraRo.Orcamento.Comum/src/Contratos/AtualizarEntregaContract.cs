/*
 * Carries an IdentificadorOrcamento, two nullable dates, an optional TurnosEntrega value and the
 * EntregaPosterior flag.
 */
using GalraRo.Comum.Enum;
using GalraRo.Core;
using System;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class AtualizarEntregaContract : Core.ContractBase
    {
        public string IdentificadorOrcamento { get; set; }
        public Nullable<DateTime> DataPrevisaoEntrega { get; set; }
        public Nullable<DateTime> DataMarcadaEntrega { get; set; }
        /// <summary>
        /// Nullable enum, so null means no TurnosEntrega was set, which is distinct from the enum's
        /// default value.
        /// </summary>
        public Nullable<TurnosEntrega> TurnoEntrega { get; set; }
        public bool EntregaPosterior { get; set; }
    }
}
