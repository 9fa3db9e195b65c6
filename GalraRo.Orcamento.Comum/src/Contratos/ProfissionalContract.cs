/*
 * Holds int Codigo and Identificador, a Nome, and the Externo and selecionado flags, both of which
 * are false by default.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ProfissionalContract : GalraRo.Core.ContractBase
    {
        public int Codigo { get; set; }
        public int Identificador { get; set; }
        public string Nome { get; set; }
        public bool Externo { get; set; }
        public bool selecionado { get; set; }
    }
}
