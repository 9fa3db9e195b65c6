/*
 * Color entry for a product, with three code variants and two bool flags; PesquisarCorContract
 * returns pages of it.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos
{
  public class CorProdutoContract : ContractBase
  {
    public string Codigo { get; set; }

    public string CodigoExterno { get; set; }

    public string CodigoExterno2 { get; set; }

    public bool ExigeFundoLoc { get; set; }

    public bool Inativo { get; set; }

    public string Nome { get; set; }
    public bool selecionado { get; set; }
  }
}
