/*
 * Wraps a list of ProfissionalContract entries in a ContractBase-derived object.
 */
using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class AdicionarProfissionaisContract : ContractBase
    {
        public IList<ProfissionalContract> Profissionais { get; set; }
    }
}
