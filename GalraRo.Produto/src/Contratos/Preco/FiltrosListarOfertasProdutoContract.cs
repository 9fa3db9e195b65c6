/*
 * Search filter for a product's offers by branch and product code, plus a list of sale-area codes.
 */
using GalraRo.Comum.Contratos;
using System.Collections.Generic;

namespace GalraRo.Produto.Contratos.Preco
{
  public class FiltrosListarOfertasProdutoContract : PesquisaPadraoContract
  {
    public string CodigoFilial { get; set; }

    public string CodigoProduto { get; set; }
    public IList<int> CodigosAreaVenda { get; set; }
  }
}
