/*
 * Carries one competitor's integer code and name to service callers.
 */
using GalraRo.Core;

namespace GalraRo.Empresa.Contratos
{
    public class ConcorrenteContract : ContractBase
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }
    }
}
