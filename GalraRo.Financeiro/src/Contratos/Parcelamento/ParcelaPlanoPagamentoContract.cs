/*
 * Data contract pairing a Codigo with a Quantidade, the item type returned by
 * IPlanoPagamentoService.ListarParcelasPlanoPagamento.
 */
using GalraRo.Core;

namespace GalraRo.Financeiro.Contratos.Parcelamento
{
    public class ParcelaPlanoPagamentoContract : ContractBase
    {
        public int Codigo { get; set; }

        public int Quantidade { get; set; }
    }
}
