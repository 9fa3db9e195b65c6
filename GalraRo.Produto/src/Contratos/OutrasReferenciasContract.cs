/*
 * Extra reference and EAN barcode for a product; CodigoProduto is tagged with the source path
 * Produto.Codigo.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Produto.Contratos
{
  public class OutrasReferenciasContract : ContractBase
  {
    [Map("Produto.Codigo")]
    public string CodigoProduto { get; set; }

    public  string Referencia { get; set; }

    public  string CodigoBarraEAN  { get; set; }
  }
}
