/*
 * Carries a named group of quote items for printing, on top of the shared ContractBase.
 */
using System.Collections.Generic;
using GalraRo.Venda.Contratos.Orcamento.Produto;

namespace GalraRo.Venda.Contratos.Orcamento
{
    public class AmbienteImpressaoContract : GalraRo.Core.ContractBase
    {
        public string Nome { get; set; }
        public List<ItemOrcamentoContract> Itens { get; set; }
    }
}
