/*
 * Data contract for one recorded lost quote item, with no [Map] attributes: date, quantity, reason
 * code, competitor, both prices, note and order number are all plain values.
 */
using GalraRo.Core;
using System;

namespace GalraRo.Venda.Contratos.Orcamento.PerdaCotacao
{
    /// <summary>
    /// A lost quote item, transformed from the PerdaCotacao entity.
    /// </summary>
    public class PerdaCotacaoContract : ContractBase
    {
        public int Codigo { get; set; }
        public DateTime DataMovimentacao { get; set; }
        public double Quantidade { get; set; }
        public string CodigoMotivo { get; set; }
        public string NomeConcorrente { get; set; }
        public double PrecoConcorrente { get; set; }
        public double PrecoVenda { get; set; }
        public string Observacao { get; set; }
        public int NumeroPedido { get; set; }
    }
}
