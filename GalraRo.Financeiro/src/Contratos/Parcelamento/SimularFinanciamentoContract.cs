/*
 * Serves as both the request and the result of IPlanoPagamentoService.SimularFinanciamento,
 * carrying the chosen plan, parcel and carencia codes together with the amounts.
 */
using GalraRo.Core;

namespace GalraRo.Financeiro.Contratos.Parcelamento
{
    public class SimularFinanciamentoContract : ContractBase
    {
        public int CodigoCarencia { get; set; }

        public int CodigoParcela { get; set; }

        public int CodigoPlanoPagamento { get; set; }

        public double ValorEntrada { get; set; }

        public double ValorFinanciado { get; set; }

        public double ValorParcela { get; set; }
    }
}
