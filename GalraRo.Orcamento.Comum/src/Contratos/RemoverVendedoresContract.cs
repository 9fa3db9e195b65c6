/*
 * Wraps a list of sellers, using VendedorContract from GalraRo.Comum, in a ContractBase-derived
 * type.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class RemoverVendedoresContract : ContractBase
    {
        public IList<VendedorContract> Vendedores { get; set; }
    }
}
