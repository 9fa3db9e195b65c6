/*
 * Current credit limit of a client, from ConsultarLimiteCredito; Limite is a double and
 * LimiteMensal a decimal.
 */
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos
{
    public class LimiteCreditoContract : ContractBase
    {
        public double Limite { get; set; }
        public decimal LimiteMensal { get; set; }
        public string TipoCredito { get; set; }
    }
}
