using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Venda.Contratos.CotacoesPerdidas
{
    /// <summary>
    /// Filters of the lost-quote search: a quote in memory, or order, client and products.
    /// </summary>
    public class FiltrosCotacaoPerdidaContract : ContractBase
    {
        public string IdentificadorOrcamento { get; set; }
        public int? NumeroPedido { get; set; }
        public int? CodigoCliente { get; set; }
        public IList<string> CodigosProdutos { get; set; }
        public int NumeroPagina { get; set; }
        public int TamanhoPagina { get; set; }
    }
}
