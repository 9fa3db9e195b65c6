/*
 * Product image reference, with a path in Caminho and a Nome.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos
{
  public class ImagemProdutoContract : ContractBase
  {
    public string Caminho { get; set; }

    public string Nome { get; set; }
  }
}
