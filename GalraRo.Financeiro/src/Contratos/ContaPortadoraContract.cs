/*
 * Data contract pairing a numeric Codigo with a Nome, built on ContractBase.
 */
using GalraRo.Core;

namespace GalraRo.Financeiro.Contratos
{
    public class ContaPortadoraContract : ContractBase
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }
    }
}
