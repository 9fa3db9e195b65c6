/*
 * Search filter for classes by code or description, on top of PesquisaPadraoContract.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Produto.Contratos
{
  public class FiltrosListarClassesContract : PesquisaPadraoContract
  {
    public string Codigo { get; set; }

    public string Descricao { get; set; }
  }
}
