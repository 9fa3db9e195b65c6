/*
 * Carries only the identifier to give the new copy when a quote is duplicated.
 */
using GalraRo.Core;
using System;

namespace GalraRo.Venda.Contratos.Orcamento
{
    public class DuplicarOrcamentoContract : ContractBase
    {
        public String IdentificadorNovoOrcamento { get; set; }
    }
}
