/*
 * Wraps a list of addresses, using EnderecoContract from GalraRo.Comum, in a ContractBase-derived
 * type.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class SalvarEnderecoOrcamentoContract : ContractBase
    {
        public IList<EnderecoContract> Enderecos { get; set; }
    }
}
