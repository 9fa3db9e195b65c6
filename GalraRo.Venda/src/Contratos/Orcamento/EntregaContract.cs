using GalraRo.Comum;
using GalraRo.Core;
using System;

namespace GalraRo.Venda.Contratos.Orcamento
{
    /// <summary>
    /// The delivery data of a quote, transformed from the Orcamento entity.
    /// </summary>
    public class EntregaContract : ContractBase
    {
        public string IdentificadorOrcamento { get; set; }
        public DateTime? DataMarcadaEntrega { get; set; }
        public DateTime? DataPrevisaoEntrega { get; set; }
        public bool EntregaPosterior { get; set; }
        public TurnosEntrega? TurnoEntrega { get; set; }
        public string TipoFrete { get; set; }
        public double ValorFrete { get; set; }
    }
}
