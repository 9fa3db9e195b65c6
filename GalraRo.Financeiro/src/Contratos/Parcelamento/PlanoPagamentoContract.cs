/*
 * Data contract for a payment plan, whose Codigo is held as a string.
 */
using GalraRo.Core;

namespace GalraRo.Financeiro.Contratos.Parcelamento
{
    public class PlanoPagamentoContract : ContractBase
    {
        public string Codigo { get; set; }

        public string Nome { get; set; }
    }
}
