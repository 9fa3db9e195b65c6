/*
 * Wraps a list of VendedorContract entries in a ContractBase subclass; the list stays null until
 * assigned.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class AdicionarVendedoresContract : ContractBase
    {
        public IList<VendedorContract> Vendedores { get; set; }
    }
}
