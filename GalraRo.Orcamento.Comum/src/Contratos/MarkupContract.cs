/*
 * Pairs a list of ProdutoMarkupContract rows with one ValoresMarkupContract held in Valores.
 */
using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class MarkupContract : Core.ContractBase
    {
        public IList<ProdutoMarkupContract> Produtos { get; set; }
        public ValoresMarkupContract Valores { get; set; }
    }
}
