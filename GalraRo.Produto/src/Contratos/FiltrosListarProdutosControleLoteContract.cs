/*
 * Search filter narrowed to one budget by IdentificadorOrcamento.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Produto.Contratos
{
  public class FiltrosListarProdutosControleLoteContract : PesquisaPadraoContract
  {
    public string IdentificadorOrcamento { get; set; }
  }
}
