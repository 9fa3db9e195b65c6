/*
 * Wraps a list of professionals in a type derived from ContractBase.
 */
using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class RemoverProfissionaisContract : ContractBase
    {
        public IList<ProfissionalContract> Profissionais { get; set; }
    }
}
