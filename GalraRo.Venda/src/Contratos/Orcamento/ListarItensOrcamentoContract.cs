using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Venda.Contratos.Orcamento
{
    /// <summary>
    /// The quote's items with their total weight and the number of distinct products.
    /// </summary>
    public class ListarItensOrcamentoContract : ContractBase
    {
        public IList<ItemOrcamentoContract> Itens { get; set; }
        public double PesoTotal { get; set; }
        public int QuantidadeItens { get; set; }
    }
}
