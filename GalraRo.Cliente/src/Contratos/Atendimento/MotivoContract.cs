/*
 * Reason lookup item with a string code and a display name.
 */
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos.Atendimento
{
    public class MotivoContract : ContractBase
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
    }
}
