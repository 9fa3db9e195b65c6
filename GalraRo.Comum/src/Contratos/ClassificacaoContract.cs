/*
 * Plain code-and-name classification contract with no mapping attributes.
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class ClassificacaoContract : ContractBase
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
    }
}
