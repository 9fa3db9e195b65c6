/*
 * Integer Codigo and Descricao pair derived from ContractBase.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos
{
  public class SistemaTintometricoContract : ContractBase
  {
    public int Codigo { get; set; }

    public string Descricao { get; set; }
  }
}
