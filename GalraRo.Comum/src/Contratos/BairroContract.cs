/*
 * Carries a neighbourhood's integer code and name, on ContractBase.
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class BairroContract : ContractBase
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }
    }
}
