/*
 * Carries IdentificadorOrcamento as a string, an int Identificador and a double Preco.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DefinirPrecoTintaContract : Core.ContractBase
    {
        public string IdentificadorOrcamento { get; set; }
        public int Identificador { get; set; }
        public double Preco { get; set; }
    }
}
