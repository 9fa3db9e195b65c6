/*
 * Product status with code, description, type and a commission percentage stored as a double.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos
{
  public class StatusProdutoContract : ContractBase
  {
    public string Codigo { get; set; }

    public string Descricao { get; set; }

    public string Tipo { get; set; }

    public double PercentualComissao { get; set; }
  }
}
