/*
 * A ContractBase subclass that holds only an int Codigo and a Nome.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ContaPortadoraContract : GalraRo.Core.ContractBase
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
    }
}
