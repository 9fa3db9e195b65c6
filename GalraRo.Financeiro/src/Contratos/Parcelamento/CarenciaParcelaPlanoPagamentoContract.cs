/*
 * Data contract pairing a numeric Codigo with a whole number of Dias, built on ContractBase.
 */
using GalraRo.Core;

namespace GalraRo.Financeiro.Contratos.Parcelamento
{
    public class CarenciaParcelaPlanoPagamentoContract : ContractBase
    {
        public int Codigo { get; set; }

        public int Dias { get; set; }
    }
}
